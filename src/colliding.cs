using UnityEngine;

public class colliding : MonoBehaviour {

void OnTriggerEnter(Collider other) 
{

    // Any collider entering clears the shared flag, so the flag reflects only the latest entrant.
    if (other.tag=="truck")
    {
        truckAi.ReachedDestination = true;

    }
    else
    {
        truckAi.ReachedDestination = false;
    }
}

}
