/*
 * Food pellet behaviour. Awake picks a random size and lifetime, adds a cube primitive as a visual
 * child, and gives the Rigidbody a random velocity kick. FixedUpdate pushes the pellet sideways
 * along sine waves with random phases and adds a small downward push each physics step, so pellets
 * wobble as they sink. Update destroys the pellet once its lifetime has passed. Unlike Bubulle, a
 * pellet keeps its size.
 */
using System;
using UnityEngine;

public class Nourriture : MonoBehaviour
{
    private float tailleMinimum = 0.1f;
    private float tailleMaximum = 0.2f;
    public float lifeTimeMin = 20.0f;
    public float lifeTimeMax = 30.0f;

    private float taille;
    private Transform tr;

    private Rigidbody rb;
    public float xPos;
    public float xSpeed;

    public float zPos;
    public float zSpeed;

    private float lifeTime;
    private float lifeStart;

    void Awake()
    {
        this.taille = UnityEngine.Random.Range(this.tailleMinimum, this.tailleMaximum);
        this.lifeTime = UnityEngine.Random.Range(this.lifeTimeMin, this.lifeTimeMax);
        // Awake runs during instantiation, so the lifetime is counted from the moment the pellet
        // spawns.
        this.lifeStart = Time.time;

        GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Cube);

        this.tr = obj.transform;
        this.tr.SetParent(this.transform, false);
        this.tr.localScale = new Vector3(this.taille, this.taille, this.taille);

        this.rb = GetComponent<Rigidbody>();
        // VelocityChange makes the kick independent of the Rigidbody's mass.
        this.rb.AddForce(UnityEngine.Random.Range(-15, 15), UnityEngine.Random.Range(-5, -10), UnityEngine.Random.Range(-15, 15), ForceMode.VelocityChange);

        // The integer Random.Range gives a whole-number phase from -10 to 9.
        this.xPos = UnityEngine.Random.Range(-10, 10);
        this.xSpeed = UnityEngine.Random.Range(0.03f, 0.06f);

        // About half the pellets sway in the opposite direction on each axis.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            this.xSpeed = -this.xSpeed;
        }

        this.zPos = UnityEngine.Random.Range(-10, 10);
        this.zSpeed = UnityEngine.Random.Range(0.03f, 0.06f);

        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            this.zSpeed = -this.zSpeed;
        }
    }

    void Update()
    {
        // A pellet lives 20 to 30 seconds by default; these public limits are read in Awake.
        if (Time.time - this.lifeStart >= this.lifeTime)
        {
            GameObject.Destroy(this.gameObject);

            return;
        }

    }

    void FixedUpdate()
    {
        this.xPos += this.xSpeed;
        this.zPos += this.zSpeed;

        // The sideways push follows sin of the advancing phase, scaled by a random 0.5 to 1 each
        // step. The Y term is always a small negative value, so pellets keep sinking.
        this.rb.AddForce(UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.xPos), UnityEngine.Random.Range(-0.1f, -0.2f), UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.zPos), ForceMode.VelocityChange);
    }
}
