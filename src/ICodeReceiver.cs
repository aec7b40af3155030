/*
 * Contract for an object that takes single character codes through receive.
 */
using UnityEngine;

public interface ICodeReceiver
{
    void receive(char code);
}
