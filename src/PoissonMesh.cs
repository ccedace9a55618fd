using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoissonMesh : MonoBehaviour
{
    [SerializeField] États état;

    private void Start()
    {
        StartCoroutine(LateStart());
    }


    IEnumerator LateStart()
    {
        // On attends la fin de la frame actuelle, pour être sûr que les valeurs de poissonnerie sont bonnes
        yield return null;

        // Récuperation du script Poissonnerie dans les scripts parents.
        // Si on avait fait un Getcomponent, on serait pas allé chercher le script de la bonne poissonnerie dans les 
        // time attack
        Poissonnerie poissonMèreTest;
        Transform parentPoissonMère = transform;
        // Starts at the parent, so a Poissonnerie on this object is never picked, and the nearest
        // ancestor wins. Some ancestor must carry one, or the walk reaches a null parent.
        do
        {
            parentPoissonMère = parentPoissonMère.parent;
            poissonMèreTest = parentPoissonMère.GetComponent<Poissonnerie>();
        }
        while (poissonMèreTest == null);

        // This object needs a MeshFilter.
        MeshFilter filter = GetComponent<MeshFilter>();

        //Peut être un peu violent d'obliger à avoir tous les états pour le poissonOuvert
        switch (état)
        {
            case États.Fermé:
                // sharedMesh uses the shop's mesh asset rather than a per-fish copy.
                filter.sharedMesh = poissonMèreTest.poissonFermé;
                break;
            case États.Milieu:
                filter.sharedMesh = poissonMèreTest.poissonMilieu;
                break;
            case États.Ouvert:
                filter.sharedMesh = poissonMèreTest.poissonOuvert;
                break;
        }
    }

    enum États
    {
        Fermé,
        Milieu,
        Ouvert,
    }
}
