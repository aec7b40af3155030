using UnityEngine;

public class MorseCodeEmiter : MonoBehaviour
{
    public ICodeReceiver receiver;

    [SerializeField]
    private float shortTime = 0.2f;

    [SerializeField]
    private float longTime = 1f;

    [SerializeField]
    private float sleepTime = 3f;

    [SerializeField]
    private string code = "";

    [SerializeField]
    private float nextEmitTime;

    [SerializeField]
    private int currentIndex;

    void Start()
    {
        // Unity does not serialize interface fields, so unless it is set from code this uses the
        // ICodeReceiver on this GameObject.
        if (receiver == null) {
            receiver = GetComponent<ICodeReceiver>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ShouldEmit()) {
            receiver.receive(GetCode());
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
        // An empty code throws here, since there is no padding as in LightControl.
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
        // Reads the character about to be emitted, so each character sets its own hold. With "-."
        // the long mark lasts longTime, the dot shortTime, and any other character sleepTime.
        char code = this.GetCode();

        if (code == '.') {
            return shortTime;
        }

        if (code == '-') {
            return longTime;
        }

        return sleepTime;
    }


    private void MoveCode()
    {
        currentIndex++;
    }
}
