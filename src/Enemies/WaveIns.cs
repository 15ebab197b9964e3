using UnityEngine;

public class WaveIns : MonoBehaviour
{
    int ReachedEnemies;

    // Called by each enemy of this wave when it reached its place.
    public void Reach()
    {
        ReachedEnemies++;
        if (ReachedEnemies >= GetComponentsInChildren<MyMovement>().Length)
        {
            foreach (EnemyNew enemy in GetComponentsInChildren<EnemyNew>())
            {
                enemy.IsWaveReached = true;
            }
        }
    }
}
