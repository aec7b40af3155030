/*
 * A Panel variant whose password arrives as WebsocketManager messages instead of through the
 * on-screen form. Messages are checked only while the local player stands in this object's
 * trigger. Looking at it shows the message text, and interacting does nothing. On success it also
 * passes itself to OnCorrectWithRef. In bypass mode, SetPassword can replace the expected
 * password.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class WebSocketForm : Panel
{
    bool _isInTriggerZone;
    bool _isCorrect;
    [SerializeField]private bool isBypass;

    [HideInInspector]
    public System.Action<WebSocketForm> OnCorrectWithRef;
    
    private void Start() {
        // The handler joins a static event in Start and leaves it in OnDestroy. Without the
        // removal, the event would keep calling into a destroyed object.
        WebsocketManager.OnMessage += ReceiveMessage;
    }

    private void OnDestroy() {
        WebsocketManager.OnMessage -= ReceiveMessage;
    }

    #region Check player is touching
    private void OnTriggerEnter(Collider other)
    {
        // Only the local player's avatar counts, so other players entering the zone are ignored.
        if (!other.CompareTag("Player") || !IsLocalPlayer(other)) return;
        _isInTriggerZone = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player") || !IsLocalPlayer(other)) return;
        _isInTriggerZone = false;
    }

    private bool IsLocalPlayer(Collider other)
    {
        var playerNetwork = other.GetComponent<PlayerUI>();
        return playerNetwork != null && playerNetwork.isLocalPlayer;
    }
    #endregion

    #region Args from Websocket
    private void ReceiveMessage(string password)
    {
        // Messages arriving while the player is outside the zone are dropped, not queued.
        if (!_isInTriggerZone) return;
        Verify(password);
    }
    #endregion

    /// <summary>
    /// Uses the same tag lookup as Panel's private SetMessage, which this class cannot call.
    /// </summary>
    void SetMessage(string message)
    {
        var player = GameObject.FindWithTag("PlayerMessageUI");
        messageText = player.GetComponent<TMPro.TMP_Text>();
        if (messageText == null) return;

        messageText.text = message;
    }

    public override void PreInteract()
    {
        SetMessage(message);
    }

    public override void Interact()
    {
    }

    public override void StopInteract()
    {
        SetMessage("");
    }

    public override void Verify(string password)
    {
        // A null password throws here. In bypass mode, the next line recomputes the result through
        // PasswordVerifier.verify.
        _isCorrect = password.Equals(passwordHash);
        if (isBypass) _isCorrect = PasswordVerifier.verify(passwordHash, password);
        if (!_isCorrect)
        {
            OnWrong?.Invoke();
        }
        else
        {
            AudioManager.instance.Play("Correct");
            OnCorrect?.Invoke();
            // Fires after the UnityEvent and passes this instance, so a listener can tell which
            // form succeeded.
            OnCorrectWithRef?.Invoke(this);
        }
    }

    public void SetPassword(string newPassword){
        // Outside bypass mode, the password is fixed and calls are ignored.
        if(!isBypass) return;
        passwordHash = newPassword;
    }
}
