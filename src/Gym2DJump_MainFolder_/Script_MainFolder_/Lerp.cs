using UnityEngine;

public class Lerp : MonoBehaviour
{
    public Vector2 EndPosition;

    private Vector2 StartPos;
    public float ReachInTime;

    private RectTransform rectTransform;
    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        StartPos = rectTransform.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // ReachInTime is a fraction per frame, not seconds. With 0.1 the gap shrinks by 10% each
        // frame, so the motion depends on frame rate and only approaches EndPosition.
        rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, EndPosition, ReachInTime);
    }
    private void OnDisable()
    {
        // Resets to the position captured in Start so that re-enabling replays the slide.
        rectTransform.anchoredPosition = StartPos;
    }
}
