/*
 * Spins the rigidbody in a random direction at a speed drawn between tumbleMin and tumbleMax.
 */
using UnityEngine;

public class RollEffect : MonoBehaviour
{
    public float tumbleMin, tumbleMax;

    void Start()
    {
        float aVelocity = Random.Range(tumbleMin, tumbleMax);
        rigidbody.angularVelocity = Random.insideUnitSphere * aVelocity;
    }
}
