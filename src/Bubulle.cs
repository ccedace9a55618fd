/*
 * Bubble behaviour. Awake picks a random size and lifetime, adds a sphere primitive as a visual
 * child, and gives the Rigidbody a random initial velocity kick. FixedUpdate applies an upward
 * push each physics step plus sideways pushes that follow sine waves with independent phases,
 * producing a wobbling rise. Update shrinks the sphere linearly and destroys the bubble when it
 * gets tiny, rises past yMax, or outlives its lifetime.
 */
using System;
using UnityEngine;

public class Bubulle : MonoBehaviour
{
    private float tailleMinimum = 0.1f;
    private float tailleMaximum = 0.2f;
    public float lifeTimeMin = 10.0f;
    public float lifeTimeMax = 20.0f;

    private float taille;
    private float yMax = 7.8f;

    private Rigidbody rb;
    public float xPos;
    public float xSpeed;

    public float zPos;
    public float zSpeed;

    private float lifeTime;
    private float lifeStart;
    private float shrink;

    private Transform tr;

    void Awake()
    {
        this.taille = UnityEngine.Random.Range(this.tailleMinimum, this.tailleMaximum);
        this.lifeTime = UnityEngine.Random.Range(this.lifeTimeMin, this.lifeTimeMax);
        this.lifeStart = Time.time;
        // The shrink rate would reach zero size exactly at the end of the lifetime. With size 0.15
        // and life 15 s the rate is 0.01 per second, so the 0.01 size cutoff is reached at 14 s,
        // before the time limit.
        this.shrink = this.taille / this.lifeTime;

        GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Sphere);

        this.tr = obj.transform;
        this.tr.SetParent(this.transform, false);
        this.tr.localScale = new Vector3(this.taille, this.taille, this.taille);

        this.rb = GetComponent<Rigidbody>();
        // ForceMode.VelocityChange applies a mass-independent change of velocity in one step.
        this.rb.AddForce(UnityEngine.Random.Range(-15, 15), UnityEngine.Random.Range(-20, -30), UnityEngine.Random.Range(-15, 15), ForceMode.VelocityChange);

        // The integer overload of Random.Range gives a whole-number starting phase from -10 to 9.
        this.xPos = UnityEngine.Random.Range(-10, 10);
        this.xSpeed = UnityEngine.Random.Range(0.03f, 0.06f);

        // The integer Random.Range(0, 2) yields 0 or 1, so about half the bubbles sway in the
        // opposite direction.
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
        this.taille -= this.shrink * Time.deltaTime;

        if (this.taille < 0.01 || this.transform.position.y >= this.yMax || Time.time - this.lifeStart >= this.lifeTime)
        {
            GameObject.Destroy(this.gameObject);

            return;
        }

        // Only the child sphere is scaled; the root object holding the Rigidbody keeps its own
        // scale.
        this.tr.localScale = new Vector3(this.taille, this.taille, this.taille);
    }

    void FixedUpdate()
    {
        this.xPos += this.xSpeed;
        this.zPos += this.zSpeed;

        // With a phase step of 0.03 to 0.06 radians per physics step, one full sway cycle takes
        // roughly 105 to 210 steps.
        this.rb.AddForce(UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.xPos), UnityEngine.Random.Range(0.5f, 0.75f), UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.zPos), ForceMode.VelocityChange);
    }
}
