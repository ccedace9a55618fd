/*
 * Adds the streaming action link and an overridable activation hook for the walls that derive from
 * it.
 */
using UnityEngine;

public abstract class WallSetup : Setup
{
    public ActionReceiver Streaming;

    public void SendToStreaming(Action action)
    {
        Send(Streaming, action);
    }

    public virtual void StateChange(bool newState) { }
}
