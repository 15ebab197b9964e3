/*
 * Keeps a single object that lasts across scene loads and opens this app's store page: Instance
 * creates it on first use, and Awake destroys any later copy.
 */
using UnityEngine;

public class RateUsAndMoreGames : MonoBehaviour
{
    private static RateUsAndMoreGames instance;

    public static RateUsAndMoreGames Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("RateUsAndMoreGames").AddComponent<RateUsAndMoreGames>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void OpenRateUs()
    {
        // The market: link carries this app's own identifier, so one line serves any build.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
