/*
 * On its first collision it plays sound effect 0 and reboots the console; the flag keeps later
 * contacts from rebooting again.
 */
using UnityEngine;

public class AvoidPlayer : MonoBehaviour
{
    private bool isGameOver;
    private void OnCollisionEnter(Collision other)
    {
        if (!isGameOver)
        {
            HyperVisionCore.HVCore.PlayFX(0);
            HyperVisionCore.HVCore.Boot();
            isGameOver = true;
        }

    }
}
