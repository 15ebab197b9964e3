/*
 * Drives a boss enemy. It glides to its last waypoint, can then cycle through its waypoints with a
 * wait at each one, pauses every few seconds to spawn a random fire-wave prefab, and counts damage
 * from Fire hits on a child slider. Reaching the damage limit completes the stage through
 * PlayUIManager, and touching the player ends the game.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigEnemy : MonoBehaviour
{
    public Transform FirePoint;
    public int KillMeAfterThisFire=2;
    int CurrentFireHitted;
    public bool isSmallBigEnemy;
    Slider EnemyHealthSlider;
    public Ease EaseTypePath;
    public float MoveTime= 1f , StayTimeWhenLoopCompleted=5f;
    public bool IsInLoop;
    public Vector3[] WavePathPoints;
    public float[] WavePathPointsWait;
    public string[] FireWavesName;
    /// <summary>
    /// current is a 1-based waypoint index; MoveToNext and the wait lookup both read element
    /// current-1.
    /// </summary>
    int current = 1, CurrentFireWave;
    public float WaitForNewFireWave = 5f;
    void Awake()
    {
        EnemyHealthSlider = GetComponentInChildren<Slider>();
        EnemyHealthSlider.maxValue = KillMeAfterThisFire;
        EnemyHealthSlider.value = KillMeAfterThisFire;
    }
    void Start()
    {
        // With 3 points, the entry move goes to point 2 and sets current to 3. Completed then
        // makes it 4, so the boss either stops or, when IsInLoop, waits StayTimeWhenLoopCompleted
        // and moves to point 0, then to points 1 and 2 after waits 1 and 2. WavePathPointsWait
        // therefore needs one entry per point.
        transform.DOMove(WavePathPoints[WavePathPoints.Length-1], 4f)
            .OnComplete(Completed)
            .SetEase(Ease.OutSine);
            current = WavePathPoints.Length;

        // The first fire wave comes after 5 seconds and then every WaitForNewFireWave seconds,
        // separate from the movement timing.
        InvokeRepeating("InsFireWave", 5f, WaitForNewFireWave);
    }
    void Completed()
    {
        current++;
        if (current<=WavePathPoints.Length)
        {
            Invoke("MoveToNext", WavePathPointsWait[current-1]);
        }
        else if (IsInLoop)
        {
            current = 1;
            Invoke("MoveToNext", StayTimeWhenLoopCompleted);
        }

    }
    void MoveToNext()
    {
        transform.DOMove(WavePathPoints[current-1], MoveTime)
           .OnComplete(Completed)
           .SetEase(EaseTypePath);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Fire"))
        {
            // Damage adds up by each Fire's damage rate, and the fire is returned to its pool
            // before the health check.
            CurrentFireHitted += col.GetComponent<Fire>().ThisFireDamageRate;
            FirePooling.instance.DestroyFireToPooled(col.gameObject);
            StopCoroutine("Shake");
            // At or above KillMeAfterThisFire the collider is switched off so no further hits
            // count, a skull spawns at the hit point, player firing stops and the stage is
            // reported complete before the boss is destroyed.
            if (CurrentFireHitted >= KillMeAfterThisFire)
            {
                EnemyHealthSlider.value = 0;
                GetComponent<BoxCollider2D>().enabled = false;
                if (isSmallBigEnemy)
                {
                    Instantiate(Resources.Load("BigEnemyDeathSkull"), col.transform.position, Quaternion.identity);
                }
                else
                {
                    Instantiate(Resources.Load("BigEnemyDeathSkull"), col.transform.position, Quaternion.identity);
                }
                FirePooling.instance.CancelInvoke("Firing");
                PlayUIManager.instance.OnStageLevelComplete();
                Destroy(gameObject);
            }
            else
            {
                HitsPooling.instance.EnemyHitPToPooled(col.transform);
                // The slider drops by the same amount, so it stays at KillMeAfterThisFire minus
                // CurrentFireHitted.
                EnemyHealthSlider.value -= col.GetComponent<Fire>().ThisFireDamageRate;
            }


        }
        else if (col.CompareTag("Player"))
        {
            col.gameObject.SetActive(false);
            Instantiate(Resources.Load("PlayerDeathSkulls"), col.transform.position, Quaternion.identity);
            WaveHandler.instance.UpdateCurrentWaveStats();

            FirePooling.instance.CancelInvoke("Firing");
            PlayUIManager.instance.PlayPanel.SetActive(false);
            PlayUIManager.instance.StartCoroutine("OnGameOver");
        }

    }
    IEnumerator Shake()
    {
        Vector2 temppos = transform.position;

        // Three jitters of at most 0.02 units, each undone after 0.05 seconds, so the boss ends
        // where it started.
        for (int i = 0; i <= 2; i++)
        {
            transform.position = new Vector2(Random.Range(transform.position.x, transform.position.x + Random.Range(-0.02f, 0.02f)), Random.Range(transform.position.y, transform.position.y + Random.Range(-0.02f, 0.02f)));

            yield return new WaitForSeconds(0.05f);
            transform.position = temppos;
        }
    }
    void InsFireWave()
    {

        // DOPause halts the path tween while the wave spawns, and Resume restarts it with DOPlay
        // two seconds later.
        transform.DOPause();
        Instantiate(Resources.Load(FireWavesName[Random.Range(0, FireWavesName.Length)]), FirePoint.position, Quaternion.identity);
        Invoke("Resume", 2f);

    }
    void Resume()
    {
        transform.DOPlay();
    }

}
