using UnityEngine;

public class CloudsManager : MonoBehaviour
{
    public float InstentiateCloudAfter=7;
    // Start is called before the first frame update
    void Start()
    {
        // The first cloud comes after 0.1 s, then one every InstentiateCloudAfter seconds.
        InvokeRepeating("InsClouds", 0.1f, InstentiateCloudAfter);
    }
    void InsClouds() {

        Instantiate(Resources.Load("Cloud"));
        
    }
}
