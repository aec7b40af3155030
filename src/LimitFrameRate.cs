/*
 * Caps the application's target frame rate at 60 when this component starts.
 */
using UnityEngine;

public class LimitFrameRate : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }
}
