/*
 * A tarot card that shows its face or back sprite. Every click plays sound 1, but only after
 * TarotGame has set isClickable does a click reveal the face and report it to the game.
 */
using DG.Tweening;
using UnityEngine;

public class HV_tarot_card : GameClickable
{
    public SpriteRenderer rend;
    public Sprite back;

    public Sprite face;

    public bool isClickable;

    public TarotGame game;

    public void Flip(bool faceIfTrue)
    {
        if (faceIfTrue)
        {
            rend.sprite = face;
        }
        else
        {
            rend.sprite = back;
        }
    }

    public override void OnGameClick()
    {
        base.OnGameClick();

        HyperVisionCore.HVCore.PlayFX(1);
        
        if (isClickable)
        {
            Flip(true);
            Debug.Log(face.name);
            game.EndGame(face);
        }
    }
}
