/*
 * Forces the main camera to the design aspect and a half-height of gameHeight/(2·pixelsPerUnit):
 * 1920×1280 at 100 gives aspect 1.5 and size 6.4.
 */
using UnityEngine;

public class FitRes : MonoBehaviour
{
    public float gameWidth = 1920f;
    public float gameHeight = 1280f;
    public float pixelsPerUnit = 100f;//100px is 1 unit

    void Start()
    {
        CalculateSize();
    }

    public void CalculateSize()
    {
        Camera.main.aspect = gameWidth / gameHeight;
        Camera.main.orthographicSize = gameWidth / ((gameWidth / gameHeight) * (2 * pixelsPerUnit)); 
    }
}
