/*
 * Base for wall components that push values to receivers held in serializable containers, along
 * with the concrete container types used by inspector fields.
 */
using UnityEngine;

public abstract class Setup : MonoBehaviour
{
    /// <summary>
    /// When the container is missing or holds no receiver, the value is dropped and only a log
    /// message is written.
    /// </summary>
    protected void Send<T>(InterfaceContainer<IReceiver<T>> container, T value)
    {
        if(container != null)
        {
            var receiver = container.Interface;
            if(receiver != null)
                receiver.Receive(value);
            else
                Debug.LogError("This should not happen. Check " + name);
        }
        else
            Debug.Log("Event not sent because the container is not setup");
    }
}

/// <summary>
/// Non-generic subclasses so Unity can serialize each kind of receiver field.
/// </summary>
[System.Serializable]
public class ActionReceiver : InterfaceContainer<IReceiver<Action>> { }

[System.Serializable]
public class ItemReceiver : InterfaceContainer<IReceiver<Item>> { }

[System.Serializable]
public class PersonneReceiver : InterfaceContainer<IReceiver<Personne>> { }

[System.Serializable]
public class TransactionReceiver : InterfaceContainer<IReceiver<Transaction>> { }

[System.Serializable]
public class MoneyStorage : InterfaceContainer<Money> { }
