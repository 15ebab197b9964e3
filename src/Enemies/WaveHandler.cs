/*
 * Steps a level through its waves. Each UpdateCurrentWaveStats call returns while the current wave
 * child still holds an EnemyNew or BigEnemy; once it is empty, it switches on the next child and
 * shows its number.
 */
using UnityEngine;

public class WaveHandler : MonoBehaviour
{
    public static WaveHandler instance;

    // Children of this level are its waves, in order; only the first is active at the start.
    int CurrentWave;

    void Awake()
    {
        instance = this;
    }

    public void UpdateCurrentWaveStats()
    {
        Transform wave = transform.GetChild(CurrentWave);
        if (wave.GetComponentsInChildren<EnemyNew>().Length > 0 || wave.GetComponentsInChildren<BigEnemy>().Length > 0)
        {
            return;
        }
        if (CurrentWave + 1 < transform.childCount)
        {
            CurrentWave++;
            transform.GetChild(CurrentWave).gameObject.SetActive(true);
            PlayUIManager.instance.WaveStatsText.gameObject.SetActive(true);
            // The count is one-based, so CurrentWave 1 reads "Wave 2". WaveTextFun is invoked two
            // seconds later.
            PlayUIManager.instance.WaveStatsText.text = "Wave " + (CurrentWave + 1).ToString();
            PlayUIManager.instance.Invoke("WaveTextFun", 2f);
        }
    }
}
