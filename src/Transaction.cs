/*
 * Carries one integer amount between walls as a transaction.
 */
using UnityEngine;

public class Transaction
{
    public int Valeur;
}
