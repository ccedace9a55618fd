/*
 * Drives an aerator switch with four states that advance on each press. Each press rotates the
 * switch's parent, reports on or off through FluiditéSetup.Stream, and picks a bubble-rate range
 * for the new state. Start delays the first press by one frame, so the aerator begins in the slow
 * state rather than off. Update adds a random per-frame rate into position and emits one bubble
 * for each whole unit crossed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AérateurInterrupteur : MonoBehaviour
{
    [SerializeField]
    private GameObject bubulle;
    [SerializeField]
    private GameObject bubulles;
    [SerializeField]
    private GameObject bulleur;
    [SerializeField]
    private Material bubulleMateriel;

    private enum États
    {
        éteint,
        lent,
        moyen,
        vite
    }

    /// <summary>
    /// speedsMin, speedsMax and anglesInterrupteur are indexed by the state's integer value, so
    /// each needs at least four entries.
    /// </summary>
    [SerializeField]
    private float[] speedsMin = new float[4] { 0.0f, 1.0f, 2.0f, 3.0f };
    [SerializeField]
    private float[] speedsMax = new float[4] { 0.0f, 2.0f, 4.0f, 6.0f };
    private float[] anglesInterrupteur = new float[4] { -45.0f, -15.0f, 15.0f, 45.0f };

    private États état = 0;

    private float speedMin;
    private float speedMax;
    private float position;

    void Start()
    {
        StartCoroutine(VaPeserPiton());
    }

    IEnumerator VaPeserPiton()
    {
        // By the time the coroutine resumes, Start has run on the other scene objects, including
        // FluiditéSetup, which sets the static instance that Stream dereferences.
        yield return null;

        this.PitonPesé();       
    }

    public void PitonPesé()
    {
        // vite wraps back to éteint; every other state advances by one.
        if (this.état == États.vite)
        {
            this.état = 0;
        }
        else
        {
            this.état++;
        }

        FluiditéSetup.Stream(this.état != 0 ? "Breathing" : "Asphyxia");
        this.transform.parent.localRotation = Quaternion.Euler(0.0f, 0.0f, this.anglesInterrupteur[(int)this.état]);

        this.speedMin = this.speedsMin[(int)this.état];
        this.speedMax = this.speedsMax[(int)this.état];
    }

    void Update()
    {
        if (this.état != 0)
        {
            // For example, in state moyen with rates 2 to 4, position grows by about 3 per second,
            // so about three bubbles appear each second.
            this.position += UnityEngine.Random.Range(this.speedMin, this.speedMax) * Time.deltaTime;

            // A loop rather than an if: a long frame can cross several whole units and spawn
            // several bubbles, and the fractional remainder carries over.
            while (this.position >= 1.0f)
            {
                this.position -= 1.0f;

                GameObject obj = GameObject.Instantiate(this.bubulle, this.bubulles.transform);
                Transform tr = obj.transform;

                tr.position = this.bulleur.transform.position;

                // The spawned object's first child must carry a MeshRenderer; all bubbles share
                // this one material.
                tr.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial = this.bubulleMateriel;
            }
        }
    }
}
