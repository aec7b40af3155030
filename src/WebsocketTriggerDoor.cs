/*
 * Opens a door when something enters the trigger while the WebsocketManager is connected. If not
 * connected, it starts a connection attempt, checks again after waitingTime seconds and blocks new
 * attempts for retryTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebsocketTriggerDoor : MonoBehaviour
{
    [SerializeField]float waitingTime = 1;
    [SerializeField]float retryTime = 5;
    /// <summary>
    /// -1 means no countdown is running, and Update stops counting once the value drops below zero.
    /// </summary>
    float retryCountdown = -1;
    WebsocketManager websocketManager;

    [SerializeField] SimpleSlideDoor door;
    void Start()
    {
        websocketManager = GameObject.FindObjectOfType<WebsocketManager>();
    }

    void Update()
    {
        if(retryCountdown < 0) return;

        retryCountdown -= Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        // Checks first, so an already connected manager opens the door at once.
        CheckConnection();
        // With retryTime 5, an entry 2 s after an attempt finds 3 s left and returns without
        // reconnecting.
        if(retryCountdown > 0 || websocketManager.IsConnected) return;

        retryCountdown = retryTime;
        websocketManager.Connect();
        StartCoroutine(WaitBeforeCheckConnection());
    }

    void CheckConnection()
    {
        if(websocketManager.IsConnected)
            door.Open();
    }
    
    IEnumerator WaitBeforeCheckConnection(){
        yield return new WaitForSeconds(waitingTime);
        // The door opens only if the connection is up by now; otherwise a later trigger entry has
        // to try again.
        CheckConnection();
    }
    
}
