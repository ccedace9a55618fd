/*
 * One dialogue line: ID, text, clip, duration, follow-up IDs for yes, no or auto, and an end flag.
 */
using UnityEngine;

[System.Serializable]
public class TalkLine {
    public string name;
    public int iD;
    public string text;
    public float duration;
    public AudioClip clip;
    public int YesiD;
    public int NoiD;
    public int AutoiD;
    public bool closingLine;
}
