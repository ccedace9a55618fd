/*
 * Base for game-world objects that the console's click raycast notifies through OnGameClick.
 */
using UnityEngine;

public class GameClickable : MonoBehaviour
{
    public virtual void OnGameClick()
    {
        
    }
}
