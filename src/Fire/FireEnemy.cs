/*
 * Moves an enemy shot along its local left at speed and destroys it past x -14. On hitting the
 * player it deactivates them, stops player firing and starts the game-over sequence, without
 * touching wave stats.
 */
using UnityEngine;

public class FireEnemy : MonoBehaviour
{
    public float speed = 3;
    void Update()
    {
        transform.Translate(Vector3.right*Time.deltaTime * -speed);

        if( transform.position.x < -14)
        {
           Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if( col.CompareTag("Player"))
        {
            col.gameObject.SetActive(false);
            Instantiate( Resources.Load( "PlayerDeathSkulls") , col.transform.position , Quaternion.identity);
            FirePooling.instance.CancelInvoke("Firing");
            
            PlayUIManager.instance.PlayPanel.SetActive(false);
            PlayUIManager.instance.StartCoroutine("OnGameOver");
            Destroy(gameObject);
        }
    }
}
