/*
 * On the server, a timer counts down by frame time and calls RunNumber every duration seconds. The
 * base RunNumber stores a random number in a SyncVar that Mirror copies to clients, and subclasses
 * override RunNumber and GetNumber to change what is drawn and where it goes. The timer starts at
 * zero, so the first draw happens on the first server frame.
 */
using UnityEngine;
using Mirror;

public class AutoRunNumber : NetworkBehaviour
{

    [SerializeField]
    private int minNumber;

    [SerializeField]
    private int maxNumber;

    [SerializeField]
    private float duration = 1.5f;

    private float timer;

    [SyncVar]
    protected int number;

    public int CurrentNumber
    {
        get
        {
            return number;
        }
    }



    [ServerCallback]
    private void Update()
    {

        if (!NetworkServer.active) {
            return;
        }

        timer -= Time.deltaTime;

        if (timer <= 0f) {
            timer = duration;
            this.RunNumber();
        }


    }

    protected virtual void RunNumber()
    {
        this.number = GetNumber();
    }

    protected virtual int GetNumber()
    {
        // Integer Random.Range excludes the upper bound, so minNumber 1 and maxNumber 10 yield 1
        // to 9.
        return Random.Range(minNumber, maxNumber);
    }

}
