/*
 * Drives a disco-ball switch whose four states advance on each press. Each press rotates the
 * switch's parent, reports on or off through FluiditéSetup.Stream, turns every assigned light on
 * or off, and sets a target spin speed. Update then ramps the actual speed toward that target at
 * vitesseAccélération degrees per second each second and spins the ball about its local Y axis.
 * Speed changes are therefore gradual, including when the ball is switched off.
 */
using UnityEngine;

public class BouleDiscoInterrupteur : MonoBehaviour
{
    [SerializeField]
    private Light[] lights = new Light[6];
    [SerializeField]
    private GameObject boule;

    [SerializeField]
    private float vitesseAccélération = 30.0f;
    [SerializeField]
    private float[] vitessesRotation = new float[4] { 0.0f, 30.0f, 60.0f, 120.0f };
    private float[] anglesInterrupteur = new float[4] { 225.0f, 195.0f, 165.0f, 135.0f };

    private enum États
    {
        éteint,
        lent,
        vite,
        tropVite
    }

    private États état;
    private float vitesseRotation;
    private float vitesseRotationCible;

    void Start()
    {
        // The lights start off to match the initial state éteint; every array entry must be
        // assigned.
        for (int i = 0; i < this.lights.Length; i++)
        {
            this.lights[i].enabled = false;
        }
    }

    public void PitonPesé()
    {
        if (this.état == États.tropVite)
        {
            this.état = 0;
        }
        else
        {
            this.état++;
        }

        FluiditéSetup.Stream(this.état != 0 ? "Disco" : "Boring");
        this.vitesseRotationCible = this.vitessesRotation[(int)this.état];

        bool enabled = this.état != 0;

        for (int i = 0; i < this.lights.Length; i++)
        {
            this.lights[i].enabled = enabled;
        }

        this.transform.parent.localRotation = Quaternion.Euler(0.0f, 0.0f, this.anglesInterrupteur[(int)this.état]);
    }

    void Update()
    {
        if (this.vitesseRotation != this.vitesseRotationCible)
        {
            float écart = Mathf.Abs(this.vitesseRotation - this.vitesseRotationCible);
            float accélération = Time.deltaTime * this.vitesseAccélération;

            // Clamping the step to the remaining gap makes the speed land exactly on the target,
            // so the inequality test above stops firing. With a target of 30, an acceleration of
            // 30 and 60 frames per second, each step is 0.5 and the ramp takes one second.
            if (accélération > écart)
            {
                accélération = écart;
            }

            if (this.vitesseRotation < this.vitesseRotationCible)
            {
                this.vitesseRotation += accélération;
            }
            else
            {
                this.vitesseRotation -= accélération;
            }
        }

        if (this.vitesseRotation != 0)
        {
            // The code reads back the current Y Euler angle and adds speed times deltaTime. For
            // example, 60 degrees per second over 0.02 s adds 1.2 degrees. X and Z are forced to
            // zero.
            this.boule.transform.localRotation = Quaternion.Euler(0, this.boule.transform.localRotation.eulerAngles.y + (vitesseRotation * Time.deltaTime), 0);
        }
    }
}
