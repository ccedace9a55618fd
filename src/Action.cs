/*
 * Holds one performed action as string tags, such as "kill " plus an object name.
 */
using UnityEngine;

public class Action
{
    public string[] tags { get; private set; }

    public Action(params string[] tags)
    {
        this.tags = tags;
    }
}
