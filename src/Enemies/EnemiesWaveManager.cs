/*
 * Holds stage and level counters with empty Awake and Start, and does nothing at runtime.
 */
using UnityEngine;

public class EnemiesWaveManager : MonoBehaviour
{
    int StageNumber;
    int StageLevelNumber;
    

    void Awake()
    {
        
    }
    void Start()
    {
    }
}
