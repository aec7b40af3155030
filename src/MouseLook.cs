/*
 * Turns the latest look input into rotation every frame. Pitch is applied to this transform and
 * clamped to plus or minus 90 degrees, and yaw turns playerBody around the up axis. The mouse and
 * keyboard callbacks store the raw input scaled by their own sensitivity, and the most recent
 * callback replaces the stored values.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 50f;

    public float keyboardSensitivity = 50f;

    public Transform playerBody;

    float xRotation = 0f;

    private float mouseX;

    private float mouseY;

    void Update()
    {
        // Scaling by frame time makes the stored values act as rates per second rather than per
        // frame.
        float mouseX = this.mouseX * Time.deltaTime;
        float mouseY = this.mouseY * Time.deltaTime;

        // Subtracting makes upward input tilt the view up, because a positive X rotation tilts it
        // down.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerBody.Rotate(Vector3.up * mouseX);
    }

    public void OnMouseChange(InputAction.CallbackContext context)
    {
        var value = context.ReadValue<Vector2>();

        this.mouseX = value.x * this.mouseSensitivity;
        this.mouseY = value.y * this.mouseSensitivity;
    }


    public void OnKeyboardChange(InputAction.CallbackContext context)
    {
        var value = context.ReadValue<Vector2>();

        this.mouseX = value.x * this.keyboardSensitivity;
        this.mouseY = value.y * this.keyboardSensitivity;
    }

}
