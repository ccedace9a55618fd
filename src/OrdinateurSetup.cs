/*
 * Abstract computer wall that only accepts items.
 */
using UnityEngine;

public abstract class OrdinateurSetup : WallSetup, IReceiver<Item>
{
    public abstract void Receive(Item element);
}
