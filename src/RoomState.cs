/*
 * Names a room from a parent object's name with ignoringName removed and shows it on a banner. It
 * reports that name to the scene's VisitRoomOrder whenever any collider enters the trigger.
 */
using UnityEngine;
using TMPro;

public class RoomState : MonoBehaviour
{
    [SerializeField]private GameObject parentForGetName;
    public string ignoringName = "";
    public string roomName = "";

    public TMP_Text roomNameBanner;

    private void Awake(){
        // Every occurrence is removed. For example, a parent named "Room_Kitchen" with
        // ignoringName "Room_" gives "Kitchen".
        roomName = parentForGetName.name.Replace(ignoringName, "");
        roomNameBanner.text = roomName;
    }

    void OnTriggerEnter(Collider other)
    {
        var visitRoomOrder = GameObject.FindObjectOfType<VisitRoomOrder>();
        // Any collider counts, and nothing happens if the scene has no VisitRoomOrder.
        if(visitRoomOrder)
            visitRoomOrder.Add(roomName);
    }
}
