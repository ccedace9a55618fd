/*
 * Every 0.3 seconds, for as long as the object lives, it picks a random entry of action, wraps it
 * in an Action and passes it to the StreamingSetup on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateActoin : MonoBehaviour
{
    public string[] action;
    // Start is called before the first frame update
    void Start()
    {
        StreamingSetup stream = GetComponent<StreamingSetup>();
        StartCoroutine(GenerateAction(stream));
    }

    IEnumerator GenerateAction(StreamingSetup stream)
    {
        while (true)
        {
            // The array must not be empty: Range(0, 0) gives 0, and action[0] then throws.
            int rnd = UnityEngine.Random.Range(0, action.Length);
            string act = action[rnd];
            Action receivedAction = new Action(new string[] { act });
            stream.Receive(receivedAction); 
            yield return new WaitForSeconds(0.3f);
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
