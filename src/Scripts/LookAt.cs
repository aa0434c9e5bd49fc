using UnityEngine;

public class LookAt : MonoBehaviour
{
    Transform Traget;
    void Start()
    {
        Traget = TrainController.instance.Scon.engineRb.transform;
    }

    void Update()
    {
        if (Traget)
        {
            transform.LookAt(Traget);
        }
        else
        {
            Traget = TrainController.instance.Scon.engineRb.transform;
        }
    }
}
