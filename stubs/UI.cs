// Stand-in for Unity's UI, TextMeshPro, the Input System, the audio mixer and UnityWebRequest.
// Widgets hold their values and fire their events; nothing is drawn. UnityWebRequest hands a real
// HTTP GET on to System.Net.Http.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float sliderValue;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => sliderValue;
            set
            {
                // The value is not clamped here, whereas Unity's Slider keeps it within its
                // minimum and maximum; as in Unity, setting an unchanged value fires no event.
                if (sliderValue == value) {
                    return;
                }
                sliderValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";

        public void Select()
        {
        }

        public void ActivateInputField()
        {
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// This is a plain field here, so setting it neither clamps it to the options nor raises a
        /// change event, as TextMeshPro's dropdown does.
        /// </summary>
        public int value;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(text => new OptionData { text = text }));

        public void RefreshShownValue()
        {
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        public string name;
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            private readonly object value;

            /// <summary>The host's part: what the Input System would hand to a callback.</summary>
            public CallbackContext(bool started, object value = null)
            {
                this.started = started;
                this.value = value;
            }

            public bool started { get; }
            public T ReadValue<T>() => value == null ? default : (T)value;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        public InputActionMap currentActionMap { get; private set; }

        public void SwitchCurrentActionMap(string mapNameOrId) => currentActionMap = new InputActionMap { name = mapNameOrId };
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        private readonly AudioMixerGroup[] groups;
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>The host's part: the mixer asset's group names.</summary>
        public AudioMixer(params string[] groupNames)
        {
            groups = groupNames.Select(groupName => new AudioMixerGroup { name = groupName }).ToArray();
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.Where(g => g.name.Contains(subPath)).ToArray();

        /// <summary>
        /// Any name is accepted and true is returned, whereas Unity returns false for a parameter
        /// the mixer does not expose; GetFloat here is false until a name has been set.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;

        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
        private HttpRequestMessage request;

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { request = new HttpRequestMessage(HttpMethod.Get, uri) };

        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Send() };

        private async Task Send()
        {
            try {
                using (var response = await client.SendAsync(request)) {
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    error = response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                }
            } catch (HttpRequestException e) {
                result = Result.ConnectionError;
                error = e.GetBaseException().Message;
            }
        }

        public void Dispose() => request.Dispose();
    }
}
