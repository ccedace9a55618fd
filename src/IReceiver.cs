using UnityEngine;

/// <summary>
/// A wall that takes elements of type T sent through Setup.Send.
/// </summary>
public interface IReceiver<T>
{
    void Receive(T element);
}
