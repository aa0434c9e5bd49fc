/*
 * Turns this object to face the train engine's rigidbody every frame, fetching the engine from
 * TrainController again whenever the reference is missing.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    Transform Target;
    void Start()
    {
        Target = TrainController.instance.Scon.engineRb.transform;
    }

    void Update()
    {
        if (Target)
        {
            transform.LookAt(Target);
        }
        else
        {
            Target = TrainController.instance.Scon.engineRb.transform;
        }
    }
}
