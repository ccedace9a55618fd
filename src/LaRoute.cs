/*
 * Supplies world positions on the road and in front of the window for walkers to head to.
 */
using UnityEngine;

public class LaRoute : MonoBehaviour
{
    public static LaRoute TheOne;
    public float LaTailleDeLaRoute;
    public float LaTailleDeFenetre;
    float ratioFenetreRoute;

    void Awake() { if (TheOne == null) TheOne = this; }

    void Start()
    {
        // Maps road x to window x; Start must run before DonneMoiLaPositionDevantLaFenetre is
        // used.
        ratioFenetreRoute = LaTailleDeFenetre / LaTailleDeLaRoute;
    }

    public Vector3 DonneMoiUnPointRandomSurLaRoute()
    {
        // Uniform point within plus or minus LaTailleDeLaRoute of the centre along the right axis.
        return transform.position + transform.right * ((Random.value - .5f) * 2) * LaTailleDeLaRoute;
    }

    public Vector3 DonneMoiLaPositionDevantLaFenetre(Vector3 actualPos)
    {
        // Scales x only and sets z to 0; with a ratio of 0.5, x = 10 becomes x = 5, then 12 units
        // are added forward.
        return new Vector3(actualPos.x * ratioFenetreRoute, transform.position.y, 0) + transform.forward * 12;
    }

    public Vector3 DonneMoiLeBoutDeLaRoute(bool TuVeutTuLeDebutDeLaRoute)
    {
        // Ends are fixed at 35 units to the left (start) or right (end) of the centre, whatever
        // LaTailleDeLaRoute is.
        return transform.position + transform.right * 35 * (TuVeutTuLeDebutDeLaRoute ? -1 : 1);
    }

    public Vector3 DonneMoiLaDirectionDeLaPorte()
    {
        // Built from world x = 0 and z = 0, not from this object's own x and z.
        return new Vector3(0f, transform.position.y, 0f) + transform.forward * 12 + transform.right * -20;
    }
}
