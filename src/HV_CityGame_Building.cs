/*
 * Drifts the object each frame by xMovement and Speed, both in hundredths of a unit per second.
 */
using UnityEngine;

public class HV_CityGame_Building : MonoBehaviour
{
    public float Speed;
    public float xMovement;

    protected virtual void Update()
    {
        transform.Translate(xMovement / 100 * Time.deltaTime, Speed / 100 * Time.deltaTime, 0);
    }
}
