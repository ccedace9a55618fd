/*
 * Keyboard test hook. P and B build items named Fish and Food and pass them to the FluiditéSetup
 * on the same object, exercising Receive directly.
 */
using UnityEngine;

public class Testateur : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Item item = new Item
            {
                Name = "Fish"
            };

            this.GetComponent<FluiditéSetup>().Receive(item);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            Item item = new Item
            {
                Name = "Food"
            };

            this.GetComponent<FluiditéSetup>().Receive(item);
        }
    }
}
