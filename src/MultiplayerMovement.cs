/*
 * Moves a networked player's Rigidbody from 2D move input relative to the player's facing, and
 * feeds that input to the animator. Input is read only for the local player. FixedUpdate runs on
 * every copy, but the other copies keep their input at zero.
 */
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(Rigidbody))]
public class MultiplayerMovement : NetworkBehaviour
{
    private Vector2 inputVector;
    public Rigidbody body;

    public float speed = 12f;

    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// Hashes computed once, so SetFloat avoids string lookups on each call.
    /// </summary>
    private static readonly int animatorX = Animator.StringToHash("X");
    private static readonly int animatorY = Animator.StringToHash("Y");

    private void FixedUpdate()
    {
        Vector3 vector = (transform.right * inputVector.x +
                         transform.forward * inputVector.y) * speed;
        // Vertical velocity is kept so gravity and falling are unaffected. Example: input (0, 1)
        // at speed 12 gives 12 units per second along transform.forward.
        body.velocity = new Vector3(vector.x, body.velocity.y, vector.z);
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        if (!isLocalPlayer)
        {
            return;
        }
        inputVector = context.ReadValue<Vector2>();
        _animator.SetFloat(animatorX, inputVector.x);
        _animator.SetFloat(animatorY, inputVector.y);
    }
}
