/*
 * Polls the local clock every refreshTime seconds. It fires onTrigger when the 12-hour "hh:mm tt"
 * time equals specificTime and onEndEvent when it equals endTime.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class TimeTrigger : MonoBehaviour
{
    [SerializeField] float refreshTime = 1;
    [SerializeField] string specificTime = "12:15 AM";
    [SerializeField] string endTime = "12:30 AM";
    [SerializeField] float nextActionTime;
    [SerializeField] bool isDebug;

    public UnityEvent onTrigger;
    public UnityEvent onEndEvent;
    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextActionTime ) {
            // nextActionTime advances by refreshTime instead of jumping to Time.time. With
            // refreshTime 1, a matching minute is checked about 60 times, so each event fires
            // about 60 times in that minute.
            nextActionTime += refreshTime;
            CheckCondition();
        }
    }

    void CheckCondition(){
        // Matching is exact text. "09:05 PM" matches but "9:05 PM" does not, and the AM/PM
        // designator follows the current culture.
        string timeNow = DateTime.Now.ToString("hh:mm tt");
        if(isDebug){
            Debug.Log(timeNow 
                + ":" + specificTime 
                + ":" + timeNow.Equals(specificTime)
            );
        }
        if(timeNow.Equals(specificTime))
            onTrigger?.Invoke();
        if(timeNow.Equals(endTime))
            onEndEvent?.Invoke();
    }

    
}
