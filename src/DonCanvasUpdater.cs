/*
 * Shows queued donation messages one at a time on a UI panel. AddAction appends a message, and
 * when queue is null, meaning no ShowStuff is running, it creates the queue and starts ShowStuff.
 * ShowStuff waits BaseSwitchDuration, then shows the oldest message with a random sprite for
 * BaseDonDuration and hides the panel. It repeats until the queue is empty, then nulls it so the
 * next AddAction starts a fresh run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class DonCanvasUpdater : MonoBehaviour {
    public float BaseDonDuration = .8f;
    public float BaseSwitchDuration = .2f;

    public Image image;

    public Text text;

    public GameObject Activate;
    public Sprite[] Images;
    
    List<string> queue;

    public void AddAction(string action)
    {
        if (queue == null)
        {
            queue = new List<string>();
            queue.Add(action);
            StartCoroutine(ShowStuff());
        }
        else
        {
            queue.Add(action);
        }
    }

    IEnumerator ShowStuff()
    {
        while (queue.Count != 0)
        {
            yield return new WaitForSeconds(BaseSwitchDuration);

            string action = queue[0];
            queue.RemoveAt(0);

            image.sprite = Images[Random.Range(0, Images.Length)];
            text.text = action;
            Activate.SetActive(true);

            yield return new WaitForSeconds(BaseDonDuration);

            Activate.SetActive(false);
        }

        Activate.SetActive(false);
        queue = null;
    }
}
