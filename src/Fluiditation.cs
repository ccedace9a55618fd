/*
 * Turns left mouse clicks into switch presses. It casts a ray from the main camera through the
 * cursor, up to 50 units, against a single named layer, and dispatches on the hit object's name.
 * Clicking a switch calls its component directly. Clicking the device body reaches the switch
 * through the parent's first child's first child, so the scene hierarchy must match. Hits with
 * other names are ignored.
 */
using UnityEngine;

public class Fluiditation : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 50.0f, LayerMask.GetMask("IlVaEnAvoirDuPoissonCrevéDansCeJeuLà")))
            {
                switch (hit.transform.name)
                {
                    case "AérateurInterrupteur":
                        hit.transform.GetComponent<AérateurInterrupteur>().PitonPesé();
                        break;

                    case "Aérateur":
                        // Each switch rotates its own parent, so the switch sits one level below a
                        // pivot under the device's parent.
                        hit.transform.parent.GetChild(0).GetChild(0).GetComponent<AérateurInterrupteur>().PitonPesé();
                        break;

                    case "DiscoInterrupteur":
                        hit.transform.GetComponent<BouleDiscoInterrupteur>().PitonPesé();
                        break;

                    case "Disco":
                        hit.transform.parent.GetChild(0).GetChild(0).GetComponent<BouleDiscoInterrupteur>().PitonPesé();
                        break;

                    case "Nourisseur":
                        // The feeder component sits on the clicked object's parent rather than on
                        // a nested child.
                        hit.transform.parent.GetComponent<NourisseurInterrupteur>().PitonPesé();
                        break;

                    case "Toilette":
                        Debug.Log("Toilette cliquée!");
                        break;
                }
            }
        }
    }
}
