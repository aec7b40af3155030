/*
 * Keeps a rolling string of recently visited room names and fires OnSuccess whenever it equals
 * hashOrder.
 */
using UnityEngine;
using UnityEngine.Events;

public class VisitRoomOrder : MonoBehaviour
{
    [SerializeField]string order = "";
    [SerializeField]private string hashOrder;
    [SerializeField]int maxSequence = 1;
    public UnityEvent OnSuccess;

    public void Add(string room){
        order += room;
        if(order.Length > maxSequence)
            order = order.Substring(1);
        if(PasswordVerifier.verify(hashOrder, order))
            OnSuccess.Invoke();
    }
}
