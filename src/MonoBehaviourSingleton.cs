/*
 * Gives each subclass a static Instance. The first instance to wake keeps it and survives scene
 * loads, and any later copy destroys its whole GameObject. Overrides of Awake must call
 * base.Awake.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : Component
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = this as T;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
