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
        // CreatePrimitive leaves a quad in the scene as well, and CreateObject then adds a copy to
        // the pool.
        cursor = HV.CreateObject(GameObject.CreatePrimitive(PrimitiveType.Quad), cursorPos);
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
