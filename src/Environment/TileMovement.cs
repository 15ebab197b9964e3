/*
 * Scrolls a tile left at Speed units per second. Once it is a full tile width, 19.15, left of
 * zero, it asks the EnvManager found at Start to rearrange the tiles.
 */
using UnityEngine;

public class TileMovement : MonoBehaviour
{
    public float Speed = 3f;
    public const float TileWidth = 19.15f;

    EnvManager envManager;

    void Start()
    {
        envManager = (EnvManager)FindObjectOfType(typeof(EnvManager));
    }

    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * Speed);
        if (transform.position.x <= -TileWidth)
        {
            envManager.RearrangeTiles();
        }
    }

    // Turns one of this tile's variants on, at random, and the others off.
    public void OnVariantOffOther()
    {
        // The maximum is exclusive, so three children give a variant from 0 to 2.
        int variant = Random.Range(0, transform.childCount);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == variant);
        }
    }
}
