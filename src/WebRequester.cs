/*
 * When a collider tagged "Player" enters the trigger, sends an HTTP GET to the configured url with
 * a fixed "password" header. The request runs as a coroutine and its outcome is logged, prefixed
 * with the last segment of the url after splitting on '/'.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

public class WebRequester : MonoBehaviour
{
    [SerializeField]
    private string url = "http://example.com";

    void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player"))
        {
            // A new header dictionary is built for each entry, so every request carries the same
            // single header.
            Dictionary<string, string> customHeaders = new Dictionary<string, string>();
            customHeaders.Add("password", "this is password but in Hex format, group of 4 bytes, and the last 3 groups is password with no space.");
            SendRequest(url, customHeaders);
        }
    }

    public void SendRequest(string url, Dictionary<string, string> customHeaders)
    {
        // The coroutine belongs to this MonoBehaviour, so deactivating or destroying the object
        // stops the request.
        StartCoroutine(GetRequest(url, customHeaders));
    }

    IEnumerator GetRequest(string uri, Dictionary<string, string> customHeaders)
    {
        // The using block disposes the request after the result has been logged.
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            foreach (KeyValuePair<string, string> entry in customHeaders)
            {
                webRequest.SetRequestHeader(entry.Key, entry.Value);
            }
            
            // Suspends the coroutine until the request completes, without blocking frames.
            yield return webRequest.SendWebRequest();

            // For a url whose path ends in "/status", the log prefix is "status".
            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            switch (webRequest.result)
            {
                // Connection and data-processing failures share one message, and HTTP status
                // errors get their own.
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                    Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.ProtocolError:
                    Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.Success:
                    // The response body is logged only on success.
                    Debug.Log(pages[page] + ":\nReceived: " + webRequest.downloadHandler.text);
                    break;
            }
        }
    }
}
