/*
 * Every received item, whatever its name, calls AddGame on HVLibrary.TheOneAndOnly.
 */
using UnityEngine;

public class GameTimeMaster : OrdinateurSetup
{
    public override void Receive(Item element)
    {
        HVLibrary.TheOneAndOnly.AddGame();
    }
}
