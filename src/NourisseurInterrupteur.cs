/*
 * Runs a feeder holding up to bouffeMax portions, shown as two stacked pieces: the first child
 * (pilonVide) for the empty part and the second (pilonPlein) for the full part, whose heights
 * share scaleMax in proportion. A press on an idle, non-empty feeder starts a descent lasting
 * tempsDescendre. When the descent ends, one portion is used, the pieces are resized, a random
 * batch of food drops, and a rise lasting tempsMonter returns the feeder to idle. AjouterBouffe
 * adds a portion from outside. Update animates both pieces and places the empty piece above the
 * full one.
 */
using System;
using UnityEngine;


public class NourisseurInterrupteur : MonoBehaviour
{
    [SerializeField]
    private GameObject nourriture;
    [SerializeField]
    private GameObject endroit;
    [SerializeField]
    private GameObject entrepôt;
    [SerializeField]
    private Material materiel;

    /// <summary>
    /// Random.Range with ints excludes the upper bound.
    /// </summary>
    [SerializeField]
    private int générerMin = 20;
    [SerializeField]
    private int générerMax = 30;
    [SerializeField]
    private float générerRayon = 0.5f;

    [SerializeField]
    private float tempsDescendre = 1.0f;
    [SerializeField]
    private float tempsMonter = 3.0f;
    [SerializeField]
    private float yMin = 4.0f;
    [SerializeField]
    private float yMax = 4.5f;

    [SerializeField]
    private float scaleMax = 0.3f;

    [SerializeField]
    private int bouffeMax = 5;
    private int bouffe;

    private Transform pilonVide;
    private Transform pilonPlein;

    private enum États
    {
        prêt,
        descendant,
        montant
    }

    private États état;
    private float étatDébut;
    private float étatFin;

    void Start()
    {
        // The feeder starts full. recalculerBouffe is not called here, so the initial piece scales
        // come from the scene; only the empty piece is hidden.
        this.bouffe = this.bouffeMax;

        this.pilonVide = this.transform.GetChild(0);
        this.pilonPlein = this.transform.GetChild(1);

        this.pilonVide.gameObject.SetActive(false);
    }

    public void PitonPesé()
    {
        // The stream message is sent on every press, even one ignored below.
        FluiditéSetup.Stream("Feeding");

        // Presses during an animation or with no portions left do nothing else.
        if (this.état == États.prêt && this.bouffe > 0)
        {
            this.état = États.descendant;

            this.étatDébut = Time.time;
            this.étatFin = this.étatDébut + this.tempsDescendre;
        }
    }

    public void AjouterBouffe()
    {
        // A refill while full is ignored.
        if (this.bouffe < this.bouffeMax)
        {
            this.bouffe += 1;

            recalculerBouffe();

            // Pieces are snapped to rest height only when idle; during an animation Update
            // repositions them every frame.
            if (this.état == États.prêt)
            {
                Vector3 posVide = this.pilonVide.localPosition;
                Vector3 posPlein = this.pilonPlein.localPosition;

                posPlein.y = this.yMax + this.pilonPlein.localScale.y;
                this.pilonPlein.localPosition = posPlein;

                // The empty piece's height is derived from the full piece's position plus both
                // scales, keeping it above the full piece.
                posVide.y = this.pilonPlein.localPosition.y + this.pilonVide.localScale.y + this.pilonPlein.localScale.y;
                this.pilonVide.localPosition = posVide;
            }
        }
    }

    private void recalculerBouffe()
    {
        // Three cases keep the two heights summing to scaleMax. For example, with bouffeMax 5,
        // bouffe 2 and scaleMax 0.3, the empty piece gets 0.3 × 3/5 = 0.18 and the full piece
        // 0.12.
        if (this.bouffe == 0)
        {
            this.pilonVide.gameObject.SetActive(true);

            Vector3 scale = this.pilonVide.localScale;

            scale.y = this.scaleMax;
            this.pilonVide.localScale = scale;

            this.pilonPlein.gameObject.SetActive(false);

            scale = this.pilonPlein.localScale;

            scale.y = 0;
            this.pilonPlein.localScale = scale;
        }
        else if (this.bouffe == this.bouffeMax)
        {
            this.pilonVide.gameObject.SetActive(false);

            Vector3 scale = this.pilonVide.localScale;

            scale.y = 0;
            this.pilonVide.localScale = scale;

            this.pilonPlein.gameObject.SetActive(true);

            scale = this.pilonPlein.localScale;

            scale.y = this.scaleMax;
            this.pilonPlein.localScale = scale;
        }
        else
        {
            this.pilonVide.gameObject.SetActive(true);

            Vector3 scale = this.pilonVide.localScale;

            // The float cast avoids integer division, which would give 0 for any partial level.
            scale.y = this.scaleMax * ((float)(bouffeMax - bouffe) / bouffeMax);
            this.pilonVide.localScale = scale;

            this.pilonPlein.gameObject.SetActive(true);

            scale = this.pilonPlein.localScale;

            scale.y = this.scaleMax - this.pilonVide.localScale.y;
            this.pilonPlein.localScale = scale;
        }
    }

    private void générerBouffe()
    {
        for (int i = 0; i < UnityEngine.Random.Range(this.générerMin, this.générerMax); i++)
        {
            GameObject obj = GameObject.Instantiate(this.nourriture, this.entrepôt.transform);
            Transform tr = obj.transform;
            Vector3 offset = this.endroit.transform.position;

            // Food is scattered within générerRayon horizontally and only downward from endroit,
            // by up to générerRayon.
            offset.x += UnityEngine.Random.Range(-this.générerRayon, this.générerRayon);
            offset.y += UnityEngine.Random.Range(-this.générerRayon, 0.0f);
            offset.z += UnityEngine.Random.Range(-this.générerRayon, this.générerRayon);

            tr.position = offset;

            // The first child of each food object must have a MeshRenderer; all pieces share one
            // material.
            tr.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial = this.materiel;
        }
    }

    void Update()
    {
        switch (this.état)
        {
            case États.descendant:
                if (Time.time >= this.étatFin)
                {
                    this.état = États.montant;
                    // The rise starts from the scheduled end of the descent, not from Time.time,
                    // so frame timing does not stretch the total cycle.
                    this.étatDébut = this.étatFin;
                    this.étatFin += this.tempsMonter;
                    this.bouffe -= 1;

                    this.recalculerBouffe();
                    this.générerBouffe();

                    // Jumping into the rising case positions the pieces for the rise on the same
                    // frame the descent ends.
                    goto case États.montant;
                }

                float passé = Time.time - this.étatDébut;
                Vector3 posPlein = this.pilonPlein.localPosition;
                Vector3 posVide = this.pilonVide.localPosition;
                // passé/tempsDescendre runs from 0 to 1, lowering the full piece by yMax − yMin.
                // With yMin 4, yMax 4.5 and 0.5 s into a 1 s descent, it sits 0.25 below rest.
                posPlein.y = this.yMax + this.pilonPlein.localScale.y - passé / this.tempsDescendre * (this.yMax - this.yMin);
                this.pilonPlein.localPosition = posPlein;
                posVide.y = this.pilonPlein.localPosition.y + this.pilonVide.localScale.y + this.pilonPlein.localScale.y;
                this.pilonVide.localPosition = posVide;
                break;
            case États.montant:
                // At the end of the rise the pieces snap exactly to rest, so any overshoot from
                // the last frame is discarded.
                if (Time.time >= this.étatFin)
                {
                    this.état = États.prêt;

                    posPlein = this.pilonPlein.localPosition;
                    posVide = this.pilonVide.localPosition;
                    posPlein.y = this.yMax + this.pilonPlein.localScale.y;
                    this.pilonPlein.localPosition = posPlein;
                    posVide.y = this.pilonPlein.localPosition.y + this.pilonVide.localScale.y + this.pilonPlein.localScale.y;
                    this.pilonVide.localPosition = posVide;
                    break;
                }

                passé = Time.time - this.étatDébut;
                posPlein = this.pilonPlein.localPosition;
                posVide = this.pilonVide.localPosition;
                // The rise mirrors the descent, moving up from the lowest point over tempsMonter.
                posPlein.y = this.yMin + this.pilonPlein.localScale.y + passé / this.tempsMonter * (this.yMax - this.yMin);
                this.pilonPlein.localPosition = posPlein;
                posVide.y = this.pilonPlein.localPosition.y + this.pilonVide.localScale.y + this.pilonPlein.localScale.y;
                this.pilonVide.localPosition = posVide;
                break;
        }
    }
}
