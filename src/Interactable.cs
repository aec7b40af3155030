using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    public abstract void Interact();

    public abstract void PreInteract();

    public abstract void StopInteract();
}
