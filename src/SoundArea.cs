/*
 * Plays the named sound through AudioManager while an object tagged "Player" is inside this
 * trigger, and stops it on exit.
 */
using UnityEngine;

public class SoundArea : MonoBehaviour
{
    public string sound;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player"))
            AudioManager.instance.Play(sound);
    }
    void OnTriggerExit(Collider other)
    {
        if(other.tag.Equals("Player"))
            AudioManager.instance.Stop(sound);
    }
}
