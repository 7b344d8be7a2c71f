/*
 * MonoBehaviour that forwards each OnCollisionEnter to an assignable delegate and does nothing
 * when none is set.
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour
{
    [HideInInspector]
    public System.Action<Collision> handler;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        if (handler != null)
        {   
            handler(collision);
        }
    }
}
