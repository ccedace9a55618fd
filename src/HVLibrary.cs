/*
 * A library of owned games, shown as entry buttons under this transform. Start deals startingGames
 * random games from allGames, and each drawn game is removed from allGames so it is not dealt
 * twice. Unloaded games come back through AddGame(HVGame).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HVLibrary : MonoBehaviour
{
    public static HVLibrary TheOneAndOnly;

    public HVGameEntry entryTemplate;
    public List<HVGame> allGames;

    public List<HVGame> ownedGames;

    public int startingGames = 1;

    private void Awake()
    {
        // A static handle, used by the core when a game is unloaded.
        TheOneAndOnly = this;
    }
    void Start()
    {
        for (int i = 0; i < startingGames; i++)
        {
            AddGame();
        }
    }

    public void AddGame(HVGame gameToAdd)
    {
        HVGameEntry gm = Instantiate(entryTemplate, transform.position, Quaternion.identity, transform);
        
        gm.Setup(gameToAdd);
        
        ownedGames.Add(gameToAdd);
    }

    public void AddGame()
    {
        if (allGames.Count <= 0)
        {
            Debug.Log("All games are owned!");
            return;
        }
        
        int rnd = UnityEngine.Random.Range(0, allGames.Count);
        AddGame(allGames[rnd]);
        // With 5 games in allGames and startingGames at 1, one random entry appears and 4 games
        // remain to be drawn.
        allGames.Remove(allGames[rnd]);
    }
}
