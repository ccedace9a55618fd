/*
 * A dodge game: a player object follows the game-space mouse each frame while two repeating
 * invokes drop bursts of obstacles from the top edge of the screen texture, and CloseGame cancels
 * both.
 */
using UnityEngine;

public class AvoidGame : HVGame
{
    public GameObject obstacle;
    public GameObject playerPrefab;

    private GameObject player;
    public override void StartGame()
    {
        base.StartGame();

        Vector2 playerPos = new Vector2(0, 0);
        player = HV.CreateObject(playerPrefab, playerPos);

        // Each repeat interval is drawn once here, between 0.4 and 2 seconds, and then stays
        // fixed; this invoke waits 2 seconds, the next starts at once.
        InvokeRepeating("SpawnObstacle", 2f, UnityEngine.Random.Range(0.4f,2f));
        InvokeRepeating("SpawnObstacle", 0f, UnityEngine.Random.Range(0.4f,2f));
    }

    void SpawnObstacle()
    {
        // Int Range excludes its top, so a burst holds 6 to 23 obstacles, each at a random x with
        // y at the texture height.
        int ri = UnityEngine.Random.Range(6, 24);
        for (int i = 0; i < ri; i++)
        {
            Vector2 pos = new Vector2(UnityEngine.Random.Range(0, HV.Resolution.x), 
                                    HV.Resolution.y);
            HV.CreateObject(obstacle, pos);
        }
    }

    public override void GameUpdate()
    {
        base.GameUpdate();

        player.transform.position = new Vector3(HV.MousePos.x, HV.MousePos.y, 0);
    }

    public override void CloseGame()
    {
        base.CloseGame();
        CancelInvoke();
    }
}
