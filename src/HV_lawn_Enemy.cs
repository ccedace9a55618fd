/*
 * An enemy that drifts and grows each frame and can be clicked away. At Start it picks a random
 * horizontal direction and a gray or white tint for each sprite. A click plays sound 0 and
 * destroys it, while sinking below texel height 250 reboots the console once.
 */
using System;
using UnityEngine;
public class HV_lawn_Enemy : GameClickable
{
    public float scaleSpeed;
    public float Speed;
    public float xMovement;

    private SpriteRenderer[] rends;
    
    private bool isGameOver;

    void Start()
    {
        xMovement *= UnityEngine.Random.value > 0.5f ? 1 : -1;

        rends = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < rends.Length; i++)
        {
            rends[i].color = UnityEngine.Random.value > 0.5f ? Color.gray : Color.white;
        }
    }

    void Update()
    {
        transform.Translate(xMovement / 100f * Time.deltaTime, Speed / 100 * Time.deltaTime, 0);
        Vector3 scale = transform.localScale;
        scale.x += scaleSpeed * Time.deltaTime;
        scale.y += scaleSpeed * Time.deltaTime;
        scale.z += scaleSpeed * Time.deltaTime;
        transform.localScale = scale;

        // The limit is texel (0, 250) converted into game-world space, so it follows the screen
        // texture rather than a fixed world y.
        if (transform.position.y < HyperVisionCore.HVCore.TexPointToGameWorldPoint(new Vector2(0, 250), HyperVisionCore.HVCore.Resolution).y && !isGameOver)
        {
            isGameOver = true;
            HyperVisionCore.HVCore.Boot();
        } 
    }

    public override void OnGameClick()
    {
        base.OnGameClick();

        HyperVisionCore.HVCore.PlayFX(0);

        Destroy(gameObject);
    }
}
