/*
 * Passes once every one of its WebSocketForms has been answered correctly within a shared time
 * window, across a Mirror network. Each correct answer marks its form correct for timeout seconds,
 * and Update counts those marks down. A client records the answer locally and sends it to the
 * server by command. The server, including a host, checks whether every form is currently marked
 * and, if so, plays the pass on all clients through an RPC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.Events;

public class WebsocketMultipleForm : NetworkBehaviour
{
    [Serializable]
    public class FormAnswerMeta
    {
        public string FormName;
        public float RemainingTime;
        public bool IsCorrect;
    }

    [SerializeField]
    private WebSocketForm[] forms;
    [SerializeField]
    private float timeout = 1f;

    /// <summary>
    /// Holds the same objects as the dictionary values, so the inspector list shows the live state.
    /// </summary>
    [SerializeField]
    private List<FormAnswerMeta> debugMetas;

    private Dictionary<string, FormAnswerMeta> formsAnswerMeta = new();

    public UnityEvent OnPass;

    private void Start()
    {
        foreach (var form in forms)
        {
            form.OnCorrectWithRef += OnCorrect;
            // Keyed by GameObject name, so form names must be unique or Add throws.
            formsAnswerMeta.Add(form.name, new FormAnswerMeta
            {
                FormName = form.name,
                RemainingTime = -1,
                IsCorrect = false
            });
        }
        debugMetas = formsAnswerMeta.Values.ToList();
    }

    private void OnDestroy()
    {
        foreach (var form in forms)
        {
            form.OnCorrectWithRef -= OnCorrect;
            formsAnswerMeta.Remove(form.name);
        }
    }

    private void Update()
    {
        UpdateAnswerMeta();
    }

    private void OnCorrect(WebSocketForm form)
    {
        var answerMeta = formsAnswerMeta[form.name];
        answerMeta.RemainingTime = timeout;
        answerMeta.IsCorrect = true;
        // A client forwards the answer, and the server's copy then marks the form there and runs
        // the check.
        if (!isServer)
        {
            CMDOnCorrect(form.name);
        }

        //And Host side server
        if (!isServer)
        {
            return;
        }

        // Example with timeout 1: form A correct at t=0 and form B at t=0.6 passes, but B at t=1.2
        // does not, since A's mark has expired by then.
        if (!CheckAllAnswerPass())
        {
            return;
        }
        Pass();
    }

    /// <summary>
    /// Called on the server, this runs on every client, the host included.
    /// </summary>
    [ClientRpc]
    private void Pass()
    {
        AudioManager.instance.Play("Correct");
        OnPass?.Invoke();
    }

    //On multiplayer, client force answer
    [Command(requiresAuthority = false)]
    private void CMDOnCorrect(string formName)
    {
        foreach (var form in forms)
        {
            if (form.name == formName)
            {
                OnCorrect(form);
                return;
            }
        }
    }

    private void UpdateAnswerMeta()
    {
        foreach (var item in formsAnswerMeta)
        {
            var answerMeta = item.Value;
            if (!answerMeta.IsCorrect)
            {
                continue;
            }

            answerMeta.RemainingTime -= Time.deltaTime;
            // Once the window runs out, the form must be answered again before it counts.
            if (answerMeta.RemainingTime <= 0)
            {
                answerMeta.IsCorrect = false;
            }
        }
    }

    private bool CheckAllAnswerPass()
    {
        // True only when every form is marked at this moment; with no forms it stays true.
        bool result = true;
        foreach (var item in formsAnswerMeta)
        {
            var answerMeta = item.Value;
            result = result && answerMeta.IsCorrect;
        }
        return result;

    }

}
