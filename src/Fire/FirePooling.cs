/*
 * Pools the player's shots and fires them in repeated volleys. Awake reads the shot prefab name
 * from PlayerPrefs and preallocates inactive copies. StartFiring and OnUp start and stop a
 * repeating Firing call, which places one shot at each bullet point of the current spread level,
 * taken from PlayerController. Shots return to the pool by being deactivated, which is all
 * GetFireToPooled checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirePooling : MonoBehaviour
{
    public int FireAmount;
    public bool isPoolGrow;
    public int maxGrowAmount;

    private List<GameObject> FireToPooledsList;
    private GameObject tempGameObject;

    public static FirePooling instance;
    private PlayerController pc;
    /// <summary>
    /// Read once in Awake; names both the shot prefab and the sound effect played with each volley.
    /// </summary>
    private string firename;

    public float FireDelay = 0.1f;

    /// <summary>
    /// Only FireCombo writes this; once it is false, Firing spawns nothing and plays no sound.
    /// </summary>
    private bool IsFiring = true;

    /// <summary>
    /// Spread level from 1 to 7 that picks which bullet point set Firing uses; IncreaseFire raises
    /// it and clamps it at 7.
    /// </summary>
    private int CurrentTotalFiring = 1;

    void Awake()
    {
        instance=this;
        pc = (PlayerController)FindObjectOfType(typeof(PlayerController));

        firename = PlayerPrefs.GetString("CurrentWitchFire");

        FireToPooledsList = new List<GameObject>();
        for( int i = 0 ; i < FireAmount ; i++)
        {
            tempGameObject = (GameObject)Instantiate( Resources.Load(firename));
            tempGameObject.SetActive(false);
            FireToPooledsList.Add(tempGameObject);
        }
    }

    public void FireCombo()
    {
        IsFiring = false;
    }

     public void StartFiring()
    {
       // Restores the normal time that OnUp slowed or paused; the repeating invoke runs on scaled
       // time.
       Time.timeScale = 1;
       InvokeRepeating("Firing",FireDelay,FireDelay);
    }

    void InsFire( Vector3 pos , Quaternion q)
    {
        GameObject fire= GetFireToPooled();
        if( fire == null)
        {
            return;
        }
        fire.transform.position = pos;
        fire.transform.rotation = q;
        // Re-enables the collider that EnemyNew disables on a hit.
        fire.GetComponent<BoxCollider2D>().enabled = true;
        fire.SetActive(true);
    }
    
    public void Firing(){
        if( IsFiring)
        {
            if( CurrentTotalFiring == 1)
            {
                InsFire( pc._1BulletPoint.position , pc._1BulletPoint.rotation);
            }else if( CurrentTotalFiring == 2)
            {
                for( int i=0;i<pc._2BulletPoint.Length;i++)
                {
                    InsFire( pc._2BulletPoint[i].position , pc._2BulletPoint[i].rotation);
                }
            }else if( CurrentTotalFiring == 3)
            {
                for( int i=0;i<pc._3BulletPoint.Length;i++)
                {
                    InsFire( pc._3BulletPoint[i].position , pc._3BulletPoint[i].rotation);
                }
            }else if( CurrentTotalFiring == 4)
            {
                for( int i=0;i<pc._4BulletPoint.Length;i++)
                {
                    InsFire( pc._4BulletPoint[i].position , pc._4BulletPoint[i].rotation);
                }
            }else if( CurrentTotalFiring == 5)
            {
                for( int i=0;i<pc._5BulletPoint.Length;i++)
                {
                    InsFire( pc._5BulletPoint[i].position , pc._5BulletPoint[i].rotation);
                }
            }else if( CurrentTotalFiring == 6)
            {
                for( int i=0;i<pc._6BulletPoint.Length;i++)
                {
                    InsFire( pc._6BulletPoint[i].position , pc._6BulletPoint[i].rotation);
                }
            }else if( CurrentTotalFiring == 7)
            {
                for( int i=0;i<pc._7BulletPoint.Length;i++)
                {
                    InsFire( pc._7BulletPoint[i].position , pc._7BulletPoint[i].rotation);
                }
            }
            // Plays once per volley, even when the pool was empty and no shot appeared.
            SoundManager.Instance.PlaySfx(firename);
        } 
    }

    public void OnUp()
    {
        if( PlayUIManager.instance.PlayPanel.activeInHierarchy)
        {
            // Half speed while the play panel is shown, full pause otherwise.
            Time.timeScale = 0.5f;
        }else
        {
            Time.timeScale = 0;
        }
        
        CancelInvoke("Firing");
    }


    GameObject GetFireToPooled()
    {
        for( int i = 0 ; i < FireToPooledsList.Count ; i++)
        {
            if( !FireToPooledsList[i].activeInHierarchy)
            {
                return FireToPooledsList[i];
            }
        }

        // maxGrowAmount caps the total pool size, not the growth: FireAmount 20 and maxGrowAmount
        // 30 allow 10 extra shots, and a cap at or below FireAmount never grows the pool.
        if( isPoolGrow)
        {
            if( FireToPooledsList.Count < maxGrowAmount)
            {

                tempGameObject = (GameObject)Instantiate( Resources.Load(firename));
                FireToPooledsList.Add(tempGameObject);
                // The new shot is returned without SetActive(false); InsFire positions and
                // activates it.
                return tempGameObject;
            }
           
        }
        return null;
    }

    public void DestroyFireToPooled(GameObject go)
    {
        go.SetActive(false);
    }

    public void IncreaseFire()
    {
        CurrentTotalFiring++;
        if( CurrentTotalFiring > 7)
        {
            CurrentTotalFiring = 7;
        }
    }
}
