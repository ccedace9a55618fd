/*
 * A placing game: a building follows the mouse as a cursor, and a left or right click drops a
 * building or a tree under it with sound 1.
 */
using UnityEngine;

public class CityGame : HVGame
{
    public GameObject building;

    public GameObject tree;

    private GameObject cursor;

    public override void StartGame()
    {
        base.StartGame();

        Vector2 cursorPos = new Vector2(0, 0);
        cursor = HV.CreateObject(building, cursorPos);
    }

    public override void GameUpdate()
    {
        base.GameUpdate();

        cursor.transform.position = new Vector3(HV.MousePos.x, HV.MousePos.y, 0);

        if (Input.GetMouseButtonDown(0))
        {
            GameObject go;
            HV.PlayFX(1);
            Vector2 pos = new Vector2(HV.MousePos.x, (HV.MousePos.y));
            go = HV.CreateObject(building, pos);
            // The new object is snapped to the cursor's world position, which already holds the
            // converted mouse point, so it lands exactly under the cursor.
            go.transform.position = cursor.transform.position;
        }

        if (Input.GetMouseButtonDown(1))
        {
            GameObject go;

            HV.PlayFX(1);
            Vector2 pos = new Vector2(HV.MousePos.x, (HV.MousePos.y));
            go = HV.CreateObject(tree, pos);
            go.transform.position = cursor.transform.position;
        }
    }

    public override void CloseGame()
    {
        base.CloseGame();
    }
}
