using UnityEngine;

/// <summary>
/// Kind of visitor at the door.
/// </summary>
public enum PersonneAPorte
{
    ShlagDude,
    DeliveryBoy,
    Police
}
