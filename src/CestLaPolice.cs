/*
 * Tracks a wanted level from 0 to 5, shown as star images, and spawns waves of police walkers.
 * Update counts a cooldown down; once it runs out with a level above zero, it starts a wave and
 * resets the cooldown. Each wave lowers the level by one when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CestLaPolice : MonoBehaviour
{
    public static CestLaPolice TheOne;
    public GameObject[] Cops;
    public float PoliceAssaultCoolDown;
    public int CopsLevel;
    public GameObject starRoot;
    public Sprite empty;
    public Sprite full;
    Image[] stars;
    float timer;
    void Awake() { if (TheOne == null) TheOne = this; }
    void Start()
    {
        stars = starRoot.GetComponentsInChildren<Image>();
    }
    void Update ()
    {
        if (timer > 0)
            timer -= Time.deltaTime;
        else
        {
            // At level 0 the timer is not reset and stays at or below zero, so a wave starts on
            // the first frame after the level rises.
            if (CopsLevel > 0)
            {
                StartCoroutine(FaireApparaitreLaPolice());
                timer = PoliceAssaultCoolDown;
            }
        }
    }

    public void AddCopsLevel(int value)
    {
        // Clamped to 0 to 5, so level 4 plus 3 gives 5; stars at an index at or past the level
        // show the empty sprite.
        CopsLevel = Mathf.Clamp(CopsLevel + value, 0, 5);
        for (int i = 0; i < stars.Length; i++)
            stars[i].sprite = i < CopsLevel ? full : empty;
    }

    public IEnumerator FaireApparaitreLaPolice()
    {
        // Level 5 spawns two of Cops[0], two of Cops[1] and one of Cops[2], one per second; these
        // are not added to the spawner's list and do not count toward its cap.
        for(int i = 0; i < CopsLevel; i++)
        {
            if(i < 2)
                CreateurDePersonnage.TheOne.InstantiateMarcheur(Cops[0]);
            else if (i < 4)
                CreateurDePersonnage.TheOne.InstantiateMarcheur(Cops[1]);
            else
                CreateurDePersonnage.TheOne.InstantiateMarcheur(Cops[2]);
            yield return new WaitForSeconds(1);
        }
        // The level drops only after the whole wave has spawned, so a wave of 5 takes 5 seconds
        // before the level goes to 4.
        AddCopsLevel(-1);
    }
}
