/*
 * Moves a player shot along its local right at Speed units per second and returns it to
 * FirePooling once x passes 14.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public int ThisFireDamageRate = 1;
    public float Speed = 15f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(Vector3.right*Time.deltaTime*Speed);

        if( transform.position.x > 14)
        {
            FirePooling.instance.DestroyFireToPooled(gameObject);
        }
    }
}
