/*
 * Base for behaviours that an HVGame steps through HVUpdate instead of through Unity's Update.
 */
using UnityEngine;

public class HV_Behaviour : MonoBehaviour
{
    public virtual void HVUpdate()
    {
        
    }
}
