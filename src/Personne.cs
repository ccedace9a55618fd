/*
 * Pairs a person's type string with its scene object.
 */
using UnityEngine;

public class Personne
{
    public string Type;
    public GameObject obj;
}
