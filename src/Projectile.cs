/*
 * Flies at Speed units a second, facing the point ShootTowards gives, and destroys itself on
 * reaching it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float Speed = 50;

    private Vector3 destination;

    public void ShootTowards(Vector3 destination)
    {
        this.destination = destination;
        transform.LookAt(destination);
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, destination, Speed * Time.deltaTime);
        // MoveTowards lands exactly on the destination once within a step, so this equality ends
        // the flight.
        if (transform.position == destination)
        {
            Destroy(gameObject);
        }
    }
}
