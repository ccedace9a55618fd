using UnityEngine;

/// <summary>
/// Only shows a quad that follows the cursor.
/// </summary>
public class CursorGame : HVGame
{
    private GameObject cursor;
    public override void StartGame()
    {
        base.StartGame();

        Vector2 cursorPos = new Vector2(0, 0);
        // CreateObject adds a copy of the quad to the pool, so the quad made here goes.
        GameObject quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        cursor = HV.CreateObject(quad, cursorPos);
        Destroy(quad);
    }

    public override void GameUpdate()
    {
        base.GameUpdate();

        cursor.transform.position = new Vector3(HV.MousePos.x, HV.MousePos.y, 0);
    }


    public override void CloseGame()
    {
        base.CloseGame();
    }
}
