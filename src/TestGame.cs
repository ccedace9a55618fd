/*
 * A test game that makes a primitive quad and has the core copy it into the pool at texel (100,
 * 100). It destroys the original and slides the copy along x at speed hundredths of a unit per
 * second.
 */
using UnityEngine;

public class TestGame : HVGame
{
    private GameObject testQuad;
    public float speed;
    
    public override void StartGame()
    {
        base.StartGame();

        Vector2 quadPosition = new Vector2(100, 100);
        GameObject quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        testQuad = HV.CreateObject(quad, quadPosition);
        Destroy(quad);
    }

    public override void GameUpdate()
    {
        base.GameUpdate();

        testQuad.transform.Translate(speed/100*Time.deltaTime, 0, 0);
    }

    public override void CloseGame()
    {
        base.CloseGame();
    }
}
