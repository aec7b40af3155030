/*
 * Invokes events whenever a collider whose tag appears in tagName enters this trigger; an empty
 * tagName array never fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerEventSender : MonoBehaviour
{
    public string[] tagName;
    public UnityEvent events;
    void OnTriggerEnter(Collider other)
    {
        if(IsTargetTriggered(other))
            events.Invoke();
    }

    bool IsTargetTriggered(Collider other){
        foreach(string tag in tagName){
            // The tag comparison is exact and case-sensitive.
            if(tag.Equals(other.tag))
                return true;
        }
        return false;
    }
}
