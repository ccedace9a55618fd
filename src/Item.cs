/*
 * Carries an item by name only, such as a delivery name like "Gun" or "Fish".
 */
using UnityEngine;

public class Item
{
    public string Name;
}
