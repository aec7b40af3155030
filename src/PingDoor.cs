/*
 * Moves a door between its closed and open points in fixed steps. FixedUpdate calls Close on every
 * physics step, so the door drifts shut unless Open is called on each step to keep it moving open.
 * PingClose pushes it toward closed at wrongSpeed without touching the flags, and ImmediatelyClose
 * snaps it there.
 */
using UnityEngine;

public class PingDoor : MonoBehaviour
{
    public bool currectStateIsOpen;
    public bool isOpen;
    public Transform openPosition;
    public Transform closePosition;
    public float openSpeed;
    public float closeSpeed;
    public float wrongSpeed;
    public float minMoveDistance;

    private void FixedUpdate() {
        Close();
    }

    public void SetOpen(bool isOpen)
    {
        this.isOpen = isOpen;
    }

    public void Open(){
        SetOpen(true);
        // The door is marked as open at once, before it reaches openPosition.
        currectStateIsOpen = true;
        MoveDoor(openPosition.position, openSpeed);
    }
    
    public void Close(){
        // Returns only when the door is fully closed and both flags are false. After Open, both
        // flags are true, so the next step clears isOpen and starts moving back.
        // currectStateIsOpen stays true until MoveDoor arrives and sets it false, and from then on
        // this check stops further moves.
        if(currectStateIsOpen == isOpen && !isOpen)
            return;
        SetOpen(false);
        MoveDoor(closePosition.position, closeSpeed);
    }

    public void PingClose(){
        MoveDoor(closePosition.position, wrongSpeed);
    }

    public void ImmediatelyClose(){
        transform.position = closePosition.position;
    }

    void MoveDoor(Vector3 destination, float speed){
        // With speed 2 and a 0.02 s fixed step, each call moves 0.04 units along the straight line
        // to the destination, and the door snaps once it lands within minMoveDistance.
        Vector3 direction = (destination - transform.position).normalized;
        transform.position += direction * (speed * Time.fixedDeltaTime);
        if(Vector3.Distance(transform.position, destination) < minMoveDistance){
            transform.position = destination;
            currectStateIsOpen = isOpen;
        }
    }
}
