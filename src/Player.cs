/*
 * Base ball: each physics step it pushes its Rigidbody along direction scaled by moveForce, and it
 * can turn to face a direction. Subclasses override OnCollisionEnter.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Vector3 direction;
    public float moveForce = 15;
    public float hitPower = 10;
    public ParticleSystem _particleSystem;
    public Player lastBeenHitBy;
    public float canDropTimer;

    protected Rigidbody _rigidbody;

    void Start()
    {
        init();
    }

    protected void init()
    {
        // FixedUpdate relies on this cached Rigidbody, so the object must carry one.
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        _rigidbody.AddForce(direction * moveForce);
    }

    public void SetRotation(Vector3 directionValue)
    {
        // A zero direction keeps the current rotation, since there is nothing to face.
        if (directionValue != Vector3.zero)
        {
            Quaternion rotation = Quaternion.identity;
            // The ball faces +Z.
            rotation.SetFromToRotation(Vector3.forward, directionValue);
            transform.rotation = rotation;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
    }
}
