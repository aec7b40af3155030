/*
 * Owns one WebSocketSharp connection to the configured URI and hands incoming text to the main
 * thread. The socket's message handler, which may run on another thread, appends each message to a
 * locked queue. Update empties that queue and raises the static OnMessage event in arrival order.
 * The connection state follows the open and close events. Connect only works after Start, because
 * Start creates the socket.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using WebSocketSharp;

public class WebsocketManager : MonoBehaviourSingleton<WebsocketManager>
{

    public static event Action<string> OnMessage;
    List<string> messageQueue = new List<string>();

    [SerializeField]
    private string uri;

    [SerializeField]
    private bool isDebug;

    private WebSocket socket;

    [SerializeField]
    private bool isConnect;

    public bool IsConnected
    {
        get
        {
            return isConnect;
        }
    }

    private void Start()
    {
        socket = new WebSocket(this.uri);
        socket.OnOpen += Connected;
        socket.OnClose += Disconnected;
        socket.OnMessage += (object sender, MessageEventArgs e) => {

            if (isDebug) {
                Debug.Log("message :" + e.Data);
            }

            lock (messageQueue) {
                messageQueue.Add(e.Data);
            }

        };
    }

    private void Update()
    {
        // Only the messages counted here are delivered this frame. Any message added before the
        // lock is taken waits for the next Update.
        int length = messageQueue.Count;

        if (length < 1) {
            return;
        }

        lock (messageQueue) {
            for (int i = 0; i < length; i++) {
                OnMessage?.Invoke(messageQueue[0]);
                messageQueue.RemoveAt(0);
            }
        }

    }

    /// <summary>
    /// Create a websocket connection
    /// </summary>
    public void Connect()
    {
        this.socket.ConnectAsync();
    }

    public void Disconnect()
    {
        this.socket?.CloseAsync();
    }


    private void Connected(object sender, EventArgs e)
    {
        this.isConnect = true;
    }

    private void Disconnected(object sender, EventArgs e)
    {
        this.isConnect = false;
    }

    private void OnDestroy()
    {
        // Closing the socket when the component is destroyed ends the connection together with it.
        this.Disconnect();
    }
}
