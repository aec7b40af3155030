/*
 * Slides a door toward its open or closed point at a set speed, one step per physics update, until
 * it arrives. isOpen is the target and currectStateIsOpen is the state reached. Through
 * ISavingDoor, the saved value is the target flag, and restoring it starts the slide.
 */
using UnityEngine;

public class SimpleSlideDoor : MonoBehaviour, ISavingDoor
{
    public bool currectStateIsOpen;
    public bool isOpen;
    public Transform openPosition;
    public Transform closePosition;
    public float speed;
    public float minMoveDistance;

    private void FixedUpdate() {
        // Returns without work once the door has reached its target.
        if(currectStateIsOpen == isOpen)
            return;
        Vector3 destination;
        if(isOpen){
            destination = openPosition.position;
        }else{
            destination = closePosition.position;
        }
        Vector3 direction = (destination - transform.position).normalized;
        transform.position += direction * (speed * Time.fixedDeltaTime);
        if(Vector3.Distance(transform.position, destination) < minMoveDistance){
            transform.position = destination;
            currectStateIsOpen = isOpen;
        }
    }

    public void SetOpen(bool isOpen)
    {
        this.isOpen = isOpen;
        // SetOpen runs one movement step at once. Open, Close and SetSavingDoorInfo each call
        // FixedUpdate again, so such a call can move the door two steps immediately, for example
        // 0.04 units with speed 1 and a 0.02 s step, on top of the regular physics steps.
        FixedUpdate();
    }

    public void Open(){
        SetOpen(true);
        FixedUpdate();
    }
    
    public void Close(){
        SetOpen(false);
        FixedUpdate();
    }
    
    #region ISavingDoor
    public bool GetSavingDoorInfo()
    {
        // Returns the target rather than the reached state, so a door saved mid-slide is restored
        // heading the same way.
        return isOpen;
    }

    public void SetSavingDoorInfo(bool info)
    {
        SetOpen(info);
        FixedUpdate();
    }
    #endregion
}
