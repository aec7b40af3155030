using UnityEngine;
using UnityEngine.InputSystem;

public class Interactor : MonoBehaviour
{
    // The interactable the player is in front of
    private Interactable focus;

    private void OnTriggerEnter(Collider other)
    {
        Interactable interactable = other.GetComponent<Interactable>();

        if (interactable == null) {
            return;
        }

        if (this.focus != null) {
            this.focus.StopInteract();
        }

        this.focus = interactable;
        this.focus.PreInteract();
    }

    private void OnTriggerExit(Collider other)
    {
        if (this.focus == null || other.GetComponent<Interactable>() != this.focus) {
            return;
        }

        this.focus.StopInteract();
        this.focus = null;
    }

    /// <summary>
    /// When on interact input, this method will be run
    /// if context state is start.
    /// </summary>
    /// <param name="context"></param>
    public void OnInteract(InputAction.CallbackContext context)
    {
        if (!context.started || this.focus == null) {
            return;
        }

        this.focus.Interact();
    }
}
