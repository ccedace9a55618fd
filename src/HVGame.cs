/*
 * Base class for console games: StartGame binds HV to the core and opens a fresh behaviour list,
 * GameUpdate calls HVUpdate on each listed behaviour only while running, and CloseGame stops the
 * game and destroys the listed behaviours.
 */
using System.Collections.Generic;
using UnityEngine;

public class HVGame : MonoBehaviour
{
    public HyperVisionCore HV;
    public string GameName = "IsAGame";
    public Sprite GameCover;
    public AudioClip GameMusic;

    private bool isRunning;



    protected List<HV_Behaviour> HVGameBehaviours;

    /// <summary>
    /// Subclasses call base.StartGame first, because HV stays null until this runs.
    /// </summary>
    public virtual void StartGame()
    {
        HV = HyperVisionCore.HVCore;
        HVGameBehaviours = new List<HV_Behaviour>();

        isRunning = true;
    }

    public virtual void GameUpdate()
    {                      
        // GameUpdate before StartGame, or after CloseGame, does nothing.
        if (!isRunning) return;
        
        if (HVGameBehaviours.Count > 0)
        {
            foreach(HV_Behaviour behaviour in HVGameBehaviours)
            {
                behaviour.HVUpdate();
            }
        }
    }

    public virtual void CloseGame()
    {
        isRunning = false;

        for (int i = HVGameBehaviours.Count-1; i >= 0; i--)
        {
            Destroy(HVGameBehaviours[i]);
        }

        HVGameBehaviours = new List<HV_Behaviour>();
    }

    public virtual void HVCoroutine()
    {
        
    }
}
