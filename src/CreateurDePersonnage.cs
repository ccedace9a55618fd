/*
 * Spawns random walker prefabs at the start of the road at random intervals while the tracked
 * count is below a cap, and removes walkers on request. Spawned objects are parented here and
 * renamed to the prefab name, which ShooterSetup uses as the person type and in action tags.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateurDePersonnage : MonoBehaviour
{
    public static CreateurDePersonnage TheOne;
    public GameObject[] prefab;
    public Vector2 spawnTime;
    public List<Marcheur> marcheurs;
    public int nombreMaxDeDude;

    float timer;

    void Awake() { if (TheOne == null) TheOne = this; }

    void Start()
    {
        // spawnTime.x and spawnTime.y are the minimum and maximum delay in seconds.
        timer = Random.Range(spawnTime.x, spawnTime.y);
    }

    void Update()
    {
        // At the cap the timer is frozen, so if it had already run out, a spawn follows on the
        // first frame after a walker leaves the list.
        if (marcheurs.Count >= nombreMaxDeDude)
            return;
        if (timer > 0)
            timer -= Time.deltaTime;
        else
        {
            int rando = Random.Range(0, prefab.Length);
            InstantiateMarcheur(prefab[rando], true);
            timer = Random.Range(spawnTime.x, spawnTime.y);
        }
    }

    public void InstantiateMarcheur(GameObject prefab, bool addToList = false)
    {
        GameObject marcheur = Instantiate(prefab, transform);
        marcheur.name = prefab.name;
        marcheur.transform.position = LaRoute.TheOne.DonneMoiLeBoutDeLaRoute(true);
        // Only timed spawns are tracked; police spawns pass false and do not count toward
        // nombreMaxDeDude.
        if (addToList)
            marcheurs.Add(marcheur.GetComponent<Marcheur>());
    }
    /// <summary>
    /// Also used for untracked walkers, since List.Remove of a missing item just returns false
    /// before the object is destroyed.
    /// </summary>
    public void RemoveMarcheur(Marcheur objToRemove)
    {
        marcheurs.Remove(objToRemove);
        Destroy(objToRemove.gameObject);
    }
}
