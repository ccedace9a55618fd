/*
 * A button for one game in the library, or for the console's loaded-game slot when isConsole is
 * set. Setup finds the components lazily and fills the label and cover. Clicking a library entry
 * loads its game into the core and removes the button, while clicking the console slot unloads the
 * current game.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HVGameEntry : MonoBehaviour
{
    public HVGame HVGame;
    private TextMeshProUGUI Label;
    private Image sideCover;
    private Button Button;
    public bool isConsole;
    private bool isInit;

    public void Init()
    {
        Label = GetComponentInChildren<TextMeshProUGUI>();
        // Takes the first Image on this object or its children, so the button's own Image is used
        // if it has one.
        sideCover = GetComponentInChildren<Image>();
        Button = GetComponent<Button>();

        Button.onClick.AddListener(EntryAction);

        isInit = true;
    }
    public void Setup(HVGame game)
    {
        if (!isInit) Init();

        HVGame = game;

        Label.text = HVGame.GameName;

        if (HVGame.GameCover != null)
        {
            sideCover.sprite = HVGame.GameCover;
        }
        else
        {
            // Without a cover, library entries get a random colour and the console slot stays
            // gray.
            if (!isConsole)
                sideCover.color = UnityEngine.Random.ColorHSV();
            else
                sideCover.color = Color.gray;
        }
    }

    public void MakeInvisible()
    {
        if (!isInit) Init();

        Label.text = "";
        sideCover.color = Color.clear;
    }

    public void EntryAction()
    {
        // The console slot acts only while a game is loaded.
        if (isConsole && HyperVisionCore.HVCore.loadedGame != null)
        {
            HyperVisionCore.HVCore.UnloadGame();
        }
        else if (!isConsole)
        {
            HyperVisionCore.HVCore.LoadGame(HVGame);
            Destroy(gameObject);
        }
    }
}
