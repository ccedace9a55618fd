/*
 * A three-card shuffle game. StartGame clears the card list and starts NewGameSequence on the
 * core, which deals three cards with distinct faces, shows one, swaps cards a few times and makes
 * them clickable. A clicked card calls EndGame, whose sequence shows a win or a loss and then
 * reboots the console for another round.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TarotGame : HVGame
{
    public GameObject cursorTemplate;
    private GameObject cursor;

    public Sprite[] cardFaces;

    public Sprite winningFace;

    public GameObject template;

    public List<HV_tarot_card> CardsShuffling;

    public Vector2[] cardPos;

    public bool isShuffling;
    /// <summary>
    /// isShuffling stays true from the start of this sequence until the cards become clickable.
    /// </summary>
    IEnumerator NewGameSequence()
    {
        isShuffling = true;
        yield return new WaitForSeconds(0.5f);

        // Cards sit at a quarter, a half and three quarters of the texture width, at half height;
        // with an 800-pixel width that is x 200, 400 and 600.
        cardPos = new Vector2[]
        {
            new Vector2(HV.Resolution.x / 2f / 2f, HV.Resolution.y / 2f),
            new Vector2(HV.Resolution.x / 2f, HV.Resolution.y / 2f),
            new Vector2( HV.Resolution.x/2f + HV.Resolution.x/4f, HV.Resolution.y / 2f),
        };
        
        for (int i = 0; i < 3; i++)
        {
            // Cards come from the core's pool, so a shutdown or reboot destroys them; one appears
            // every half second.
            GameObject go = HV.CreateObject(template, cardPos[i]);
            HV_tarot_card card = go.GetComponent<HV_tarot_card>();
            CardsShuffling.Add(card);
            card.game = this;
            yield return new WaitForSeconds(0.5f);
        }
        
        //shuffle faces
        for (int i = 0; i < CardsShuffling.Count; i++)
        {
            // Draws again until the face is not used by an earlier card, so cardFaces needs at
            // least three distinct sprites or this loop never ends.
            int rnd = 0;
            bool isUnique = false;
            do
            {
                isUnique = true;
                rnd = UnityEngine.Random.Range(0, cardFaces.Length);
                for (int j = 0; j < i; j++)
                {
                    if (CardsShuffling[j].face == cardFaces[rnd])
                    {
                        isUnique = false;
                    }
                }
            } while (!isUnique);

            CardsShuffling[i].face = cardFaces[rnd];
        }

        yield return new WaitForSeconds(1f);
        
        // One card is shown for 2.5 seconds, and its face is kept as winningFace for EndSequence.
        int r = UnityEngine.Random.Range(0, 3);
        CardsShuffling[r].Flip(true);
        winningFace = CardsShuffling[r].face;

        Debug.Log(winningFace + " should be " + CardsShuffling[r].face.name);
        
        yield return new WaitForSeconds(2.5f);
        
        CardsShuffling[r].Flip(false);
        
        // Int Range excludes its top, so there are 3 or 4 swaps, each waiting 1.5 seconds, the
        // length of the swap tweens.
        int swaps = UnityEngine.Random.Range(3, 5);
        for (int i = 0; i < swaps; i++)
        {
            SwapCards();
            yield return new WaitForSeconds(1.5f);
        }

        for (int i = 0; i < CardsShuffling.Count; i++)
        {
            CardsShuffling[i].isClickable = true;
        }

        isShuffling = false;
    }

    void SwapCards()
    {
        // Redraws the second index until it differs from the first, which picks one of the three
        // pairs.
        int first = UnityEngine.Random.Range(0, 3);
        int second = 0;
        bool isUnique = false;
        do
        {
            isUnique = true;
            second = UnityEngine.Random.Range(0, 3);
            if (first == second)
            {
                isUnique = false;
            }
        } while (!isUnique);
        
        // Both targets are read before either tween has moved, so the two cards trade their
        // current places.
        CardsShuffling[first].transform.DOMove(CardsShuffling[second].transform.position, 1.5f);
        CardsShuffling[second].transform.DOMove(CardsShuffling[first].transform.position, 1.5f);
    }

    public void EndGame(Sprite face)
    {
        // The sequence runs on the core rather than on this component, so the core's
        // StopAllCoroutines during shutdown ends it too.
        HV.StartHVCoroutine(EndSequence(face));
    }
    
    public IEnumerator EndSequence(Sprite face)
    {
        yield return new WaitForSeconds(0.5f);

        // Sprite references are compared, and since faces are distinct only the winning card
        // matches.
        bool isWon = face == winningFace;

        Debug.Log(winningFace.name + "et la carte est " + face.name + " donc " + isWon);

        if (isWon)
        {
            for (int i = 0; i < CardsShuffling.Count; i++)
            {
                if (CardsShuffling[i].face == winningFace)
                {
                   // On a win the winning card moves to the middle slot and grows to 1.75 times
                   // its size; the others then move to world point (0, 1, 0).
                   Transform tc = CardsShuffling[i].transform;
                   tc.DOMove(HV.TexPointToGameWorldPoint(
                       cardPos[1], HV.Resolution), 1.5f);
                   tc.DOScale(tc.transform.localScale*1.75f, 0.5f);
                }
            }
        
            yield return new WaitForSeconds(1.5f);

            for (int i = 0; i < CardsShuffling.Count; i++)
            {
                if (CardsShuffling[i].face != winningFace)
                {
                    CardsShuffling[i].transform.DOMove(Vector3.up, 1.5f);
                }
            }
        }
        else
        {
            // On a loss every card is turned face up, one each half second, with sound 0.
            for (int i = 0; i < CardsShuffling.Count; i++)
            {
                HV.PlayFX(0);
                CardsShuffling[i].Flip(true);
                yield return new WaitForSeconds(0.5f);
            }
        }
        
        yield return new WaitForSeconds(1.5f);
        // Rebooting shuts this game down and, with the game still loaded, starts a new round.
        HV.Boot();
    }

    public override void StartGame()
    {
        base.StartGame();

        Vector2 cursorPos = new Vector2(0, 0);
        cursor = HV.CreateObject(cursorTemplate, cursorPos);

        for (int i = CardsShuffling.Count - 1; i >= 0; i--)
        {
            Destroy(CardsShuffling[i]);
        }

        CardsShuffling = new List<HV_tarot_card>();
        HV.StartHVCoroutine(NewGameSequence());
    }

    public override void GameUpdate()
    {
        base.GameUpdate();

        cursor.transform.position = new Vector3(HV.MousePos.x, HV.MousePos.y, 0);
    }


    public override void CloseGame()
    {
        base.CloseGame();
        // Stops every coroutine on the core, including the deal and end sequences started there.
        HV.StopAllCoroutines();
    }
}
