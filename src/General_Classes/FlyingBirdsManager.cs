/*
 * Spawns a Bird prefab from Resources 0.1 s after start, then every InstentiateBirdAfter seconds.
 */
using UnityEngine;

public class FlyingBirdsManager : MonoBehaviour
{

    public float InstentiateBirdAfter = 5f;

    void Start()
    {
        InvokeRepeating("InsBird", 0.1f , InstentiateBirdAfter);    
    }

    void InsBird()
    {
        Instantiate( Resources.Load("Bird"));
    }
}
