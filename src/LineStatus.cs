using UnityEngine;

/// <summary>
/// State of the phone line.
/// </summary>
public enum LineStatus
{
    Closed,
    Intro,
    Dialing,
    Busy,
    Idle,
    Talking,
    RaccrocheAuNezBatard
}
