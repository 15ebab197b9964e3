/*
 * Handles an enemy that can shoot back once its wave arrives and that takes damage from player
 * shots. On death it pays coins, may drop a pickup and tells WaveHandler to refresh its wave
 * stats. A player shot is disabled, counted and returned to FirePooling, which re-enables its
 * collider when the shot is reused. Touching the player ends the run through PlayUIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyNew : MonoBehaviour
{

    public enum GenerateOnKill{
        None = 0 ,
        Coin = 1,
        PickUp = 2
    }

    public GenerateOnKill generateOnKill;

    public bool CanFire;
    
    /// <summary>
    /// Set by other code; until it is true, the fire coroutine only idles in one-second steps.
    /// </summary>
    [HideInInspector]
    public bool IsWaveReached;
    public int MyKillCoins = 1;

    private string KillParticleName;

    
    [Range(3.0f,20.0f)]
    public float FireRate = 10f;
    public string MyFireName = "SimpleFireEnemy"; 

    public int KillMeAfterThisFire = 2;

    private int CurrentFireHitted;

    void Start()
    {
        // Picks one of two hit particle prefabs with even odds.
        if( Random.value <= 0.5f)
        {
            KillParticleName = "Hit2";
        }else
        {
            KillParticleName = "Hit1";
        }

        if( CanFire)
        {
            StartCoroutine("EnemyFireCo");
        }
    }


    IEnumerator EnemyFireCo()
    {
        while(true)
        {
            if( IsWaveReached)
            {
                // With FireRate 10 this waits 8–15 s before firing, and the wait after it adds 1
                // or 2 s (the integer Range excludes 3), so shots come 9–17 s apart.
                yield return new WaitForSeconds(Random.Range(FireRate-2f,FireRate+5f));
                Instantiate(Resources.Load(MyFireName) , transform.position , Quaternion.identity);
            }else
            {
                yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds( Random.Range(1,3));

        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if( col.CompareTag("Fire"))
        {
            // Turns off the shot's collider first so the same shot cannot hit again before it is
            // pooled.
            col.GetComponent<BoxCollider2D>().enabled = false;
            CurrentFireHitted += col.gameObject.GetComponent<Fire>().ThisFireDamageRate;

            FirePooling.instance.DestroyFireToPooled(col.gameObject);
            
            StopCoroutine("Shake");

            if( CurrentFireHitted >= KillMeAfterThisFire)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                Instantiate( Resources.Load(KillParticleName) , transform.position ,Quaternion.identity);

                PlayUIManager.instance.UpdateCoins(MyKillCoins);
                GameObject go = (GameObject)Instantiate( Resources.Load("CoinsOnKill") , transform.position ,Quaternion.identity);
                go.GetComponentInChildren<Text>().text = MyKillCoins.ToString() + "x";

                if( generateOnKill == GenerateOnKill.Coin)
                {
                    Instantiate( Resources.Load("CoinPickUp") , transform.position ,Quaternion.identity);
                }else if( generateOnKill == GenerateOnKill.PickUp)
                {
                    Instantiate( Resources.Load("FirePickUp") , transform.position ,Quaternion.Euler(0,0,90));
                }

                // Cancelling and rescheduling makes several kills within a second collapse into
                // one UpdateCurrentWaveStats call, one second after the last kill.
                if( WaveHandler.instance.IsInvoking("UpdateCurrentWaveStats"))
                {
                    WaveHandler.instance.CancelInvoke("UpdateCurrentWaveStats");
                    WaveHandler.instance.Invoke("UpdateCurrentWaveStats" , 1f);
                }else
                {
                     WaveHandler.instance.Invoke("UpdateCurrentWaveStats" , 1f);
                }
                
                Destroy(gameObject);
            }
            else
            {
                // A hit that does not kill hands the shot's transform to HitsPooling instead of
                // spawning the kill effects.
                HitsPooling.instance.EnemyHitPToPooled(col.transform);
            }
        }else if( col.CompareTag("Player"))
        {
            col.gameObject.SetActive(false);
            Instantiate( Resources.Load( "PlayerDeathSkulls") , col.transform.position , Quaternion.identity);
            // Unlike a kill, player death updates the wave stats at once, without the one-second
            // delay.
            WaveHandler.instance.UpdateCurrentWaveStats();

            FirePooling.instance.CancelInvoke("Firing");

            PlayUIManager.instance.PlayPanel.SetActive(false);
            // Started on PlayUIManager, so the coroutine keeps running after this enemy is
            // destroyed.
            PlayUIManager.instance.StartCoroutine("OnGameOver");
            Destroy(gameObject);
        }
    }

	IEnumerator Shake()
    {
	
		Vector2 temppos = transform.position;
	
		for (int i = 0; i <= 2; i++)
		{
            transform.position = new Vector2(Random.Range(transform.position.x,transform.position.x+Random.Range(-0.1f,0.1f)),Random.Range(transform.position.y,transform.position.y+Random.Range(-0.5f,0.5f)));
			
			yield return new WaitForSeconds(.05f);
            transform.position = temppos;
		
		}
	}
}
