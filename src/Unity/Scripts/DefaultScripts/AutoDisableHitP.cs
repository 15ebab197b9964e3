/*
 * Returns this hit effect object to HitsPooling when called.
 */
using UnityEngine;

public class AutoDisableHitP : MonoBehaviour
{
    public void AutoDisableHitPFun()
    {
        HitsPooling.instance.DestroyEnemyHitPToPooled(gameObject);
    }
}
