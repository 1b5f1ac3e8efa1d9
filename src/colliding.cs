using UnityEngine;

public class colliding : MonoBehaviour {

void OnTriggerEnter(Collider other) 
{

    // Only the truck sets the shared flag; other colliders entering leave it as it is.
    if (other.tag=="truck")
    {
        truckAi.ReachedDestination = true;

    }
}

}
