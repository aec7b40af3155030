using UnityEngine;

public class LightControl : MonoBehaviour, ICodeReceiver
{

    public Light light;

    public float fullSignal = 2f;
    public float halfSignal = 1f;

    [SerializeField]
    private float shortSleepTime = 0.5f;

    [SerializeField]
    private float sleepTime = 3f;

    [SerializeField]
    private string code = "";

    [SerializeField]
    private float nextEmitTime;

    [SerializeField]
    private int currentIndex;

    // Start is called before the first frame update
    void Start()
    {
        // offset the code so that it will stop to blink on finish
        code = " " + code;
    }

    // Update is called once per frame
    void Update()
    {
        // nextEmitTime starts at zero, so the first character is emitted on the first frame.
        if (ShouldEmit()) {
            this.receive(GetCode());
            MoveCode();
        }
    }

    /// <summary>
    /// check if there is need to emit signal
    /// </summary>
    /// <returns></returns>
    private bool ShouldEmit()
    {
        nextEmitTime -= Time.deltaTime;

        if (nextEmitTime <= 0f) {
            nextEmitTime = this.GetNextEmitTime();
            return true;
        }

        return false;
    }

    private char GetCode()
    {
        // Wraps to the leading space added in Start, which turns the light off.
        if (currentIndex >= code.Length) {
            currentIndex = 0;
        }

        return code[currentIndex];
    }

    /// <summary>
    /// Get the sleep time need to sleep until the next char is emit
    /// </summary>
    /// <returns></returns>
    private float GetNextEmitTime()
    {
        // If it reached the end of the code cycle then we use long cooldown time to separate the cycle.
        if (currentIndex >= code.Length) {
            // currentIndex equals code.Length only right before the wrap. The padding space then
            // holds the light off for sleepTime. With "-." every mark lasts shortSleepTime,
            // followed by a sleepTime dark gap.
            return sleepTime;
        }

        return shortSleepTime;

    }

    private void MoveCode()
    {
        currentIndex++;
    }

    /// <summary>
    /// Execute the signal base on the morse code provided
    /// - . expect to be a half signal
    /// - - expect to be a full signal
    /// </summary>
    /// <param name="code"></param>
    public void receive(char code)
    {
        // Any character other than '.' or '-', including the padding space, switches the light
        // off.
        float intensity = 0f;

        if (code == '.') {
            intensity = halfSignal;
        } else if (code == '-') {
            intensity = fullSignal;
        }

        light.intensity = intensity;
    }

    public void TurnOff()
    {
        light.intensity = 0f;
    }
}
