using UnityEngine;

/// <summary>
/// The answer a bubble gives.
/// </summary>
public enum TalkValue
{
    Positive,
    Negative
}
