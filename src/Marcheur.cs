/*
 * Drives one pedestrian through a state machine: wandering the road, approaching the window, going
 * to the door, fleeing, dying, leaving and queueing. On each frame Update moves toward
 * laOuJmenViens through JmenViens at a speed set by the state; on arrival it picks the next target
 * and state, rolling the 0 to 1 traits for chance outcomes. Shots and threats come in through
 * OnMeTireOstie and OnMeMenaceCalice, which raise the police level or report to the shooter wall.
 * Walkers are removed through CreateurDePersonnage.RemoveMarcheur.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public enum EtatDuMarcheur
{
    MegaChillance,
    JaiMal,
    JarriveMonChum,
    JmenVientParLaPorte,
    DekrissEnOstie,
    JsuiTaner,
    JfaiLaQueue
}
public class Marcheur : MonoBehaviour
{
    /// <summary>
    /// Speeds in units per second: wandering and leaving, approaching the window, and fleeing or
    /// going to the door.
    /// </summary>
    public float gottaGoNoSoFast = 5;
    public float gottaGoFast = 2;
    public float gottaGoRlyFast = 20;
    /// <summary>
    /// Chance, rolled on each wander arrival, that the walker heads for the window.
    /// </summary>
    [Range(0, 1)] public float relouness = .2f;
    /// <summary>
    /// A second roll at or above this value makes the walker leave the road, so a higher value
    /// means it keeps wandering more often.
    /// </summary>
    [Range(0, 1)] public float JsuiTuPatient = .2f;
    /// <summary>
    /// Chance that a threat is refused, which shows the nope object instead of fleeing.
    /// </summary>
    [Range(0, 1)] public float JsuiTuCourageux = .2f;

    /// <summary>
    /// Only starsForIllegalKill gets the initializer 1; starsForLegitKill is 0 unless set in the
    /// inspector.
    /// </summary>
    public int starsForLegitKill, starsForIllegalKill = 1;
    public bool isCop;

    /// <summary>
    /// type goes to PorteSystems through FileDattente; delivery is set by ShooterSetup and read by
    /// DeliveryManager from the front of the line.
    /// </summary>
    public PersonneAPorte type;
    public string delivery;
    public GameObject nopePrefab;
    GameObject nopeobj;

    AudioSource source;

    /// <summary>
    /// nopeobj must exist before reset or threats; source may be missing, hence the null checks
    /// wherever it plays or stops.
    /// </summary>
    void Start()
    {
        // The nope marker is a hidden child at the walker's origin, shown for two seconds when a
        // threat is refused.
        nopeobj = Instantiate(nopePrefab, transform);
        nopeobj.transform.localPosition = Vector3.zero;
        nopeobj.transform.localRotation = Quaternion.identity;
        nopeobj.SetActive(false);
        source = GetComponent<AudioSource>();
        reset();
    }
    /// <summary>
    /// Also called by ShooterSetup to reuse a walker sent back to the road: it clears the dead flag
    /// and resumes wandering toward a new random point.
    /// </summary>
    public void reset()
    {
        if(source != null)
            source.Stop();
        jsuiTuMort = false;
        commentCaVa = EtatDuMarcheur.MegaChillance;
        laOuJmenViens = LaRoute.TheOne.DonneMoiUnPointRandomSurLaRoute();
    }

    EtatDuMarcheur commentCaVa = EtatDuMarcheur.MegaChillance;
    bool jsuiTuMort = false;
    /// <summary>
    /// Current target; FileDattente also writes it while the walker is in line.
    /// </summary>
    internal Vector3 laOuJmenViens;
    void Update()
    {
        // Space forces this walker, and so every walker, into the dying state.
        if (Input.GetKeyDown(KeyCode.Space))
            commentCaVa = EtatDuMarcheur.JaiMal;
        switch (commentCaVa)
        {
            default:
                break;
            case EtatDuMarcheur.MegaChillance:
                if(JmenViens(gottaGoNoSoFast))
                {
                    // With relouness and JsuiTuPatient both at 0.2, an arrival goes to the window
                    // 20% of the time, leaves 80% × 80% = 64% of the time, and picks a new random
                    // point the other 16%.
                    if(Random.value < relouness)
                    {
                        laOuJmenViens = LaRoute.TheOne.DonneMoiLaPositionDevantLaFenetre(transform.position);
                        if(source != null)
                            source.Play();
                        commentCaVa = EtatDuMarcheur.JarriveMonChum;
                    }
                    else if(Random.value >= JsuiTuPatient)
                    {
                        laOuJmenViens = LaRoute.TheOne.DonneMoiLeBoutDeLaRoute(false);
                        commentCaVa = EtatDuMarcheur.JsuiTaner;
                    }
                    else
                    {
                        laOuJmenViens = LaRoute.TheOne.DonneMoiUnPointRandomSurLaRoute();
                    }
                }
                break;
            case EtatDuMarcheur.DekrissEnOstie:
                // After fleeing, cops leave the road; other walkers go back to wandering.
                if (JmenViens(gottaGoRlyFast))
                {
                    if (isCop)
                    {
                        laOuJmenViens = LaRoute.TheOne.DonneMoiLeBoutDeLaRoute(false);
                        commentCaVa = EtatDuMarcheur.JsuiTaner;
                    }
                    else
                    {
                        laOuJmenViens = LaRoute.TheOne.DonneMoiUnPointRandomSurLaRoute();
                        commentCaVa = EtatDuMarcheur.MegaChillance;
                    }
                }
                break;
            case EtatDuMarcheur.JarriveMonChum:
                if(JmenViens(gottaGoFast))
                {
                    laOuJmenViens = LaRoute.TheOne.DonneMoiLaDirectionDeLaPorte();
                    commentCaVa = EtatDuMarcheur.JmenVientParLaPorte;
                }
                break;
            case EtatDuMarcheur.JaiMal:
                // jsuiTuMort makes the death tween start only once: tip over 80 degrees in 0.25 s,
                // wait 5 s, sink to y = -10 in 1 s, then remove the walker.
                if (!jsuiTuMort)
                {
                    Sequence mySequence = DOTween.Sequence();
                    mySequence.Append(transform.DOLocalRotate(Vector3.right * 80, 0.25f));
                    mySequence.AppendInterval(5);
                    mySequence.Append(transform.DOMoveY(-10, 1));
                    mySequence.onComplete += OmgImmaDyin;
                    jsuiTuMort = true;
                }
                break;
            case EtatDuMarcheur.JsuiTaner:
                if (JmenViens(gottaGoNoSoFast))
                    CreateurDePersonnage.TheOne.RemoveMarcheur(this);
                break;
            case EtatDuMarcheur.JmenVientParLaPorte:
                if(JmenViens(gottaGoRlyFast))
                {
                    if(source != null)
                        source.Stop();
                    // Hands the walker to the shooter wall's line and drops it from the spawner's
                    // tracked list, which frees room for a new spawn; the object is not destroyed.
                    ShooterSetup.TheOne.UnDudeArriveOstie(gameObject);
                    CreateurDePersonnage.TheOne.marcheurs.Remove(this);
                    commentCaVa = EtatDuMarcheur.JfaiLaQueue;
                }
                break;
            // Nothing happens here; FileDattente moves walkers that are in line.
            case EtatDuMarcheur.JfaiLaQueue:
                break;
        }
    }

    /// <summary>
    /// Moves at most speed × deltaTime toward the target and returns true, without moving, once the
    /// target is within that step; at speed 5 and 0.02 s it stops when 0.1 units or less away.
    /// </summary>
    public bool JmenViens(float isItFast)
    {
        Vector3 mouvement = (laOuJmenViens - transform.position).normalized;
        float distanceFrameMouvement = isItFast * Time.deltaTime;
        bool monObjetEstCheckPoste = Vector3.Distance(transform.position, laOuJmenViens) <= distanceFrameMouvement;
        if (!monObjetEstCheckPoste)
            transform.position += mouvement * distanceFrameMouvement;
        return monObjetEstCheckPoste;
    }

    void OmgImmaDyin() => CreateurDePersonnage.TheOne.RemoveMarcheur(this);

    public void OnMeTireOstie()
    {
        // Shooting a walker on its way to the window costs starsForLegitKill stars, and any other
        // state costs starsForIllegalKill, including a walker that is already dying.
        CestLaPolice.TheOne.AddCopsLevel(commentCaVa == EtatDuMarcheur.JarriveMonChum ? starsForLegitKill : starsForIllegalKill);
        ShooterSetup.TheOne.UnDudeCefaitActioner("kill ", gameObject);
        commentCaVa = EtatDuMarcheur.JaiMal;
        if(source != null)
            source.Stop();

    }
    public void OnMeMenaceCalice()
    {
        // Flees with a probability of 1 − JsuiTuCourageux; fleeing reports a threaten action and
        // stops the walker's sound.
        if (Random.value >= JsuiTuCourageux)
        {
            laOuJmenViens = LaRoute.TheOne.DonneMoiUnPointRandomSurLaRoute();
            ShooterSetup.TheOne.UnDudeCefaitActioner("threaten ", gameObject);
            commentCaVa = EtatDuMarcheur.DekrissEnOstie;
            if(source != null)
                source.Stop();
        }
        else
        {
            // A refusal keeps the current state and target.
            StartCoroutine(nope());
        }
    }

    IEnumerator nope()
    {
        nopeobj.SetActive(true);
        yield return new WaitForSeconds(2);
        nopeobj.SetActive(false);
    }
}
