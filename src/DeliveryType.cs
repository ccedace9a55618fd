using UnityEngine;

/// <summary>
/// What a call orders; the names are the item names DeliveryManager.Taken matches.
/// </summary>
public enum DeliveryType
{
    Fish,
    Food,
    Game,
    Gun,
    Vodka,
    Cigar
}
