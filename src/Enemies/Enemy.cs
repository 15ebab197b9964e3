/*
 * Moves an enemy left at a fixed speed and counts damage from player shots until it dies, shaking
 * on each hit; touching the player shakes the player and removes the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public string KillParticleName;

    public int MyDamageToPlayerValue = 5;

    public float speed = 5f;


    public int KillMeAfterThisFire = 2;

    private int CurrentFireHitted;

    private Rigidbody2D rb;


    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Velocity is overwritten every physics step, so any other change to it lasts at most one
        // step.
        rb.velocity = Vector2.left * speed;

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if( col.CompareTag("Fire"))
        {
            CurrentFireHitted += col.gameObject.GetComponent<Fire>().ThisFireDamageRate;

            FirePooling.instance.DestroyFireToPooled(col.gameObject);
            
            // Stopping the running shake first keeps two Shake coroutines from moving and
            // restoring the position at once.
            StopCoroutine("Shake");

            if( CurrentFireHitted >= KillMeAfterThisFire)
            {
                // Disabling the collider stops further triggers before Destroy takes effect at the
                // end of the frame.
                GetComponent<BoxCollider2D>().enabled = false;
                Instantiate( Resources.Load(KillParticleName) , transform.position ,Quaternion.identity);
                Destroy(gameObject);
            }
            StartCoroutine("Shake");
        }else if( col.CompareTag("Player"))
        {
            col.gameObject.GetComponent<PlayerController>().Shake();
            Instantiate( Resources.Load(KillParticleName) , transform.position ,Quaternion.identity);
            Destroy(gameObject);
        }
    }

	IEnumerator Shake()
    {
	
		Vector2 temppos = transform.position;
	
		// Three jitters of up to 0.1 units, each held 0.05 s and then reset to the saved position.
		for (int i = 0; i <= 2; i++)
		{
            transform.position = new Vector2(Random.Range(transform.position.x,transform.position.x+Random.Range(-0.1f,0.1f)),Random.Range(transform.position.y,transform.position.y+Random.Range(-0.1f,0.1f)));
			
			yield return new WaitForSeconds(.05f);
            transform.position = temppos;
		
		}
	}
}
