/*
 * Swings each child up to 60 degrees about its local z axis, with a phase set by the object's x
 * and z position and offset per child, so the swing only changes while it moves.
 */
using UnityEngine;

public class AnimationDeMarcheur : MonoBehaviour
{
    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 pos = transform.position;
            float rot = (Mathf.Abs(pos.x) + Mathf.Abs(pos.z)) * 0.8f + i * 80.2f;

            transform.GetChild(i).localRotation =
                Quaternion.Euler(new Vector3(0, 0, Mathf.Sin(rot) * 60));
        }
    }
}
