/*
 * Moves a background cloud left every frame and destroys it once it passes x -20. Clouds not
 * marked as starting get a speed of 1 or 2 and an integer spawn point with x from 14 to 16 and y
 * from 3 to 5. Every cloud is mirrored on x about half the time.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public bool isstartingcloud;
    float Speed = 1;
    // Start is called before the first frame update
    void Start()
    {
        if (!isstartingcloud)
        {
            Speed = Random.Range(1, 3);
            transform.position = new Vector2(Random.Range(14, 17), Random.Range(3, 6));
        }

        if (Random.value <= 0.5f)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }


    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * Speed);
        if (transform.position.x < -20)
        {

            Destroy(gameObject);
        }
    }
}
