/*
 * Fish behaviour. Start picks sine phases and speeds for X and Y wobble and schedules the first
 * mouth change. Update caps the local height at 7 and, whenever the current state's random 1 to 3
 * second duration runs out, steps the mouth through closed, middle and open, wrapping around, by
 * swapping in a shared mesh from its Poissonnerie. FixedUpdate turns the fish around beyond x = ±3
 * and pushes it with sine-based X and Y forces plus a random Z push whose sign depends on
 * direction.
 */
using System;
using UnityEngine;

public class Poisson : MonoBehaviour
{
    private enum États
    {
        Fermé,
        Milieu,
        Ouvert
    }

    private float étatDuréeMin = 1.0f;
    private float étatDuréeMax = 3.0f;

    private États état;

    /// <summary>
    /// Must be set before the first mouth change; Poissonnerie.Poissonner assigns it right after
    /// instantiation.
    /// </summary>
    public Poissonnerie poissonnerie;

    private Rigidbody rb;
    private float xPos;
    private float xSpeed;
    private float yPos;
    private float ySpeed;

    /// <summary>
    /// A value of 1 flips to -1 once local x passes 3, and -1 flips back to 1 below -3.
    /// </summary>
    public int direction = 1;

    private float étatTempsDébut;
    private float étatTempsFin;

    private MeshFilter meshFilter;

    void Start()
    {
        this.rb = GetComponent<Rigidbody>();

        this.xPos = UnityEngine.Random.Range(-10, 10);
        this.xSpeed = UnityEngine.Random.Range(0.03f, 0.06f);

        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            this.xSpeed = -this.xSpeed;
        }

        this.yPos = UnityEngine.Random.Range(-10, 10);
        this.ySpeed = UnityEngine.Random.Range(0.03f, 0.06f);

        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            this.ySpeed = -this.ySpeed;
        }

        this.étatTempsDébut = Time.time;
        this.étatTempsFin = this.étatTempsDébut + UnityEngine.Random.Range(this.étatDuréeMin, this.étatDuréeMax);

        this.meshFilter = GetComponent<MeshFilter>();
    }

    void Update()
    {
        Vector3 pos = transform.localPosition;

        // Only the top is clamped; nothing limits how low a fish can go.
        if (pos.y > 7)
        {
            pos.y = 7;
            transform.localPosition = pos;
        }

        if (Time.time > this.étatTempsFin)
        {
            // The next duration is chained from the previous end time, so state lengths do not
            // drift with frame timing.
            this.étatTempsDébut = this.étatTempsFin;
            this.étatTempsFin = this.étatTempsDébut + UnityEngine.Random.Range(this.étatDuréeMin, this.étatDuréeMax);

            if (this.état == États.Ouvert)
            {
                this.état = États.Fermé;
            }
            else
            {
                this.état++;
            }

            // All fish share the three meshes, so swapping only changes which one this filter
            // points at.
            switch (this.état)
            {
                case États.Fermé:
                    this.meshFilter.sharedMesh = this.poissonnerie.poissonFermé;
                    break;

                case États.Milieu:
                    this.meshFilter.sharedMesh = this.poissonnerie.poissonMilieu;
                    break;

                case États.Ouvert:
                    this.meshFilter.sharedMesh = this.poissonnerie.poissonOuvert;
                    break;
            }

            
        }
    }

    void FixedUpdate()
    {
        if (this.direction == 1 && this.transform.localPosition.x > 3.0f)
        {
            this.direction = -1;
            // A rotation of 0 pairs with direction -1, and 180 pairs with direction 1, matching
            // how Poissonnerie sets direction.
            this.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }

        if (this.direction == -1 && this.transform.localPosition.x < -3.0f)
        {
            this.direction = 1;
            this.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }

        this.xPos += this.xSpeed;
        this.yPos += this.ySpeed;

        // Random.Range(0, -direction) gives a Z push between 0 and -1 for direction 1, and between
        // 0 and 1 for direction -1.
        this.rb.AddForce(UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.xPos), UnityEngine.Random.Range(0.5f, 1.0f) * Mathf.Sin(this.yPos), UnityEngine.Random.Range(0.0f, -this.direction), ForceMode.VelocityChange);
    }
}
