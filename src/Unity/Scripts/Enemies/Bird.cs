using UnityEngine;

public class Bird : MonoBehaviour
{
    public bool isstartingbird;
    float Speed=1;
    // Start is called before the first frame update
    void Start()
    {
        // The int Random.Range excludes its maximum, so Speed is 4 or 5.
        Speed = Random.Range(4, 6);
        if (!isstartingbird)
        {
            // Spawns off-screen to the right at x 14–16 and y 1–5.
            transform.position = new Vector2(Random.Range(14, 17), Random.Range(1, 6));
        }
        float scale = Random.Range(0.2f, 0.4f);
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * Speed);
        if (transform.position.x <-20){

            Destroy(gameObject);
        }
    }
}
