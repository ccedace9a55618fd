/*
 * A clicking game: a cursor tracks the mouse, LD is placed at the texture centre, and enemies
 * spawn at texel y 300 from one of two x positions until CloseGame cancels the invoke.
 */
using UnityEngine;

public class LawnInvaders : HVGame
{
    public GameObject LD;
    public GameObject Enemy;
    public GameObject cursorTemplate;

    private GameObject cursor;

    public override void StartGame()
    {
        base.StartGame();

        Vector2 cursorPos = new Vector2(0, 0);
        cursor = HV.CreateObject(cursorTemplate, cursorPos);

        HV.CreateObject(LD, new Vector2(HV.Resolution.x/2f, HV.Resolution.y / 2f));
        
        // Int Range excludes its top, so the interval is always 5 seconds.
        InvokeRepeating("SpawnEnemy", 0.5f, UnityEngine.Random.Range(5, 6));
    }

    public void SpawnEnemy()
    {
       HV.CreateObject(Enemy, new Vector2(UnityEngine.Random.value > 0.5f ? 380 : 420, 300));
    }
    
    public override void GameUpdate()
    {
        base.GameUpdate();

        cursor.transform.position = new Vector3(HV.MousePos.x, HV.MousePos.y, 0);

    }

    public override void CloseGame()
    {
        base.CloseGame();
        
        CancelInvoke();
    }
}
