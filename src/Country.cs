/*
 * Plain data record of a country's name, population and money, used as a viewer's nationality.
 */
using UnityEngine;

public class Country{
    public string Name;
    public int Population;
    public int Money;
}
