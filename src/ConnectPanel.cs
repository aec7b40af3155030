/*
 * Interactable panel that asks a WebsocketManager to connect and opens a door once the connection
 * is up. Interact starts a connect attempt and checks the connection again after waitingTime
 * seconds. retryTimer blocks further attempts until retryTime seconds have passed. PreInteract and
 * StopInteract show and clear the prompt in the UI text tagged PlayerMessageUI.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ConnectPanel : Interactable
{
    [SerializeField]
    private float retryTime = 5;
    [SerializeField]
    private float waitingTime = 1;
    public string message;
    protected TMP_Text messageText;
    private WebsocketManager websocket;
    [SerializeField]
    private SimpleSlideDoor door;

    /// <summary>
    /// Seconds left before another connect attempt is allowed; Update counts it down only while it
    /// is positive.
    /// </summary>
    private float retryTimer = 0;

    private void Start()
    {
        websocket = FindObjectOfType<WebsocketManager>();
    }

    private void Update()
    {
        if (retryTimer <= 0)
        {
            return;
        }

        retryTimer -= Time.deltaTime;
    }

    private void SetMessage(string message)
    {
        GameObject gameObject = GameObject.FindWithTag("PlayerMessageUI");
        messageText = gameObject.GetComponent<TMP_Text>();
        if (messageText == null)
        {
            return;
        }
        messageText.text = message;
    }

    private void CheckConnection()
    {
        if (websocket.IsConnected)
        {
            door.Open();
        }
    }

    private IEnumerator WaitBeforeCheckConnection()
    {
        yield return new WaitForSeconds(waitingTime);
        CheckConnection();
    }

    public override void Interact()
    {
        // Example with retryTime 5 and waitingTime 1: a press at t=0 starts connecting, the door
        // check runs at t=1, and presses before t=5 are ignored.
        if (retryTimer > 0)
        {
            return;
        }
        // Already connected: the door opens at once without reconnecting.
        if (websocket.IsConnected)
        {
            CheckConnection();
            return;
        }
        websocket.Connect();
        retryTimer = retryTime;
        StartCoroutine(WaitBeforeCheckConnection());
    }

    public override void PreInteract()
    {
        SetMessage(message);
    }

    public override void StopInteract()
    {
        SetMessage("");
    }

}
