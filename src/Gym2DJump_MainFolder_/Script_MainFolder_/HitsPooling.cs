/*
 * Reuses hit-effect objects loaded from the "EnemyHitP" resource instead of creating one for each
 * hit. Awake builds the pool inactive. A request takes the first inactive object, places it beside
 * the hit, switches it on and schedules its AutoDisableHitP component to switch it off after one
 * second, which returns it to the pool. The static instance is overwritten by each Awake, so the
 * last pool to wake is the one reached through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitsPooling : MonoBehaviour
{
    public bool isPoolGrow;
    private List<GameObject> HitsPoolingList;
    private GameObject tempGameObject;
    public static HitsPooling instance;
    public int amount=30;
    public int maxGrowAmount=10;

    void Awake()
    {
        instance = this;
        HitsPoolingList = new List<GameObject>();
        for (int i = 0; i < amount; i++)
        {
            // With the default amount, 30 copies are made up front and kept inactive until they
            // are needed.
            tempGameObject = Instantiate(Resources.Load("EnemyHitP") as GameObject);
            tempGameObject.SetActive(false);
            HitsPoolingList.Add(tempGameObject);

        }
    }

    public void EnemyHitPToPooled(Transform hit)
    {
         GameObject normalHit = GetEnemyHitPToPooled(); 
         // A null result means every object is busy and the pool may not grow, so this hit shows
         // no effect.
         if (normalHit == null)
         {
             return;
         }
         // The effect is placed 0.5 units to the right of the hit point at the same height.
         normalHit.transform.position = new Vector2(hit.position.x + 0.5f, hit.position.y);
         normalHit.SetActive(true); 
         // The method is called by name through Invoke, so renaming AutoDisableHitPFun would
         // silently stop the effect from turning off.
         normalHit.GetComponent<AutoDisableHitP>().Invoke("AutoDisableHitPFun", 1f);
    }

    GameObject GetEnemyHitPToPooled()
    {
        // Linear scan that returns the first object that is not active in the hierarchy.
        for (int i = 0; i < HitsPoolingList.Count; i++)
        {
            if (!HitsPoolingList[i].activeInHierarchy)
            {	            
                return HitsPoolingList[i];
            }
        }
        // maxGrowAmount is compared with the total pool size, not with how many objects have been
        // added. With the defaults, 30 is not less than 10, so the pool does not grow. An object
        // created here is returned while still active.
        if (isPoolGrow && HitsPoolingList.Count < maxGrowAmount)
        {
            tempGameObject = Instantiate(Resources.Load("EnemyHitP") as GameObject);
            HitsPoolingList.Add(tempGameObject);
            return tempGameObject;
        }
        return null;
    }
    public void DestroyEnemyHitPToPooled(GameObject go)
    {
        // Deactivating the object is what makes it available to the pool scan again.
        go.SetActive(false);
    }
}
