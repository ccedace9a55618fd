/*
 * Turns the camera rig (this object's parent) 90 degrees left or right when the mouse rests in a
 * screen-edge band long enough, and switches which WallSetup is active. Update finds the edge zone
 * each frame and adds up dwell time while the zone stays the same. It tints the matching indicator
 * from Default toward FullSelected, then starts TurnTo once the dwell passes SideTimeBefordeTurn.
 * TurnTo disables the current setup, interpolates the rotation over RotationTime, then steps
 * CurrentSetup and enables the new setup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraTurner : MonoBehaviour {
    enum Zone
    {
        Left,
        Right,
    }

    public int SideTurnZoneWidth = 100;
    public float SideTimeBefordeTurn = .5f;
    public float RotationTime = .5f;
    public WallSetup[] WallSetups;

    /// <summary>
    /// Index into WallSetups; TurnTo wraps it modulo 4, so it stays in 0..3 and WallSetups needs at
    /// least four entries.
    /// </summary>
    int CurrentSetup = 0;

    public Image Gauche;
    public Image Droite;
    public Color Default;
    public Color FullSelected;


    Zone? lastZone;
    float startTime;
    
	void Update () {
        Zone? currentZone = GetCurrentZone();
        if (currentZone == lastZone && currentZone != null)
        {
            startTime += Time.deltaTime;
            if (startTime > SideTimeBefordeTurn)
            {
                // StartCoroutine runs TurnTo up to its first yield at once, and TurnTo clears
                // lastZone every frame while rotating, so each following Update resets startTime
                // and no second turn starts mid-rotation.
                StartCoroutine(TurnTo(currentZone.Value));
            }
            else
            {
                (currentZone == Zone.Left ? Gauche : Droite).color
                    = Color.Lerp(Default, FullSelected, startTime / SideTimeBefordeTurn);
            }
        }
        else
        {
            startTime = 0;
            lastZone = currentZone;
            Gauche.color = Default;
            Droite.color = Default;
        }
    }

    IEnumerator TurnTo(Zone side)
    {
        DisableCurrentView();

        (side == Zone.Left ? Gauche : Droite).color = Default;

        Transform camera = transform.parent;
        Quaternion initialRotation = camera.rotation;
        Quaternion finalRotation = initialRotation * Quaternion.Euler(0, side == Zone.Left ? -90 : 90, 0);

        float lerpIndex = 0;
        while (lerpIndex < 1)
        {
            lastZone = null;
            camera.rotation = Quaternion.Lerp(initialRotation, finalRotation, lerpIndex);
            yield return null;
            lerpIndex += Time.deltaTime / RotationTime;
        }

        camera.rotation = finalRotation;

        // The +4 keeps the left operand non-negative, because C# % keeps the dividend's sign: from
        // 0 turning left gives (0 - 1 + 4) % 4 = 3, and from 3 turning right gives 7 % 4 = 0.
        CurrentSetup = (CurrentSetup + (side == Zone.Left ? -1 : 1) + 4) % 4;

        EnableCurrentView();
    }

    void EnableCurrentView()
    {
        WallSetups[CurrentSetup].StateChange(true);
    }

    void DisableCurrentView()
    {
        WallSetups[CurrentSetup].StateChange(false);
    }

    Zone? GetCurrentZone()
    {
        float x = Input.mousePosition.x;

        if (x >= 0 && x <= SideTurnZoneWidth) return Zone.Left;
        // With Screen.width 1920 and a band width of 100, x from 1820 to 1920 counts as Right; x
        // from 0 to 100 counts as Left.
        if (x >= Screen.width - SideTurnZoneWidth && x <= Screen.width) return Zone.Right;
        
        return null;
    }
}
