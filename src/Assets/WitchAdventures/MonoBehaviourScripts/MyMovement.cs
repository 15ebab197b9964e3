/*
 * Moves an enemy along a DOTween path and then either hovers it in place or sends it into a
 * repeating attack cycle. Start launches the path tween and caches the player's Transform. The
 * path's OnComplete runs Reached, which reports to the parent WaveIns. When IsFarwordAttack is
 * set, Attack, BackToOriginal, TowardsOriginal and ReachedAtOriginal then chain through tween
 * callbacks and Invoke timers without end.
 */
using DG.Tweening;
using UnityEngine;

public class MyMovement : MonoBehaviour {

    public bool IsInLoop;
    public bool IsFarwordAttack;

    public Transform[] WavePathPoints;
    public float[] WavePathPointsWait;

    public Vector3[] MyMovementPath;

    public Ease easetypePath, Easetypemove;
    public PathMode pathmode;
    public PathType pathtype;
    public float PathCompleteDuration = 5f;
    public float Duration = 1f;

    public float StayTimeWhenLoopCompleted = 5f;


    public bool IsPathLookAt = true;

    Transform player;

    // Start is called before the first frame update
    void Start() {
        if(IsPathLookAt) {
            // SetLookAt(0) turns the object along the path, so Reached later resets its rotation.
            transform.DOPath(MyMovementPath, PathCompleteDuration, pathtype, pathmode, 5, Color.white).SetLookAt(0).OnComplete(Reached).SetEase(easetypePath);
        } else {
            transform.DOPath(MyMovementPath, PathCompleteDuration, pathtype, pathmode, 5, Color.white).OnComplete(Reached).SetEase(easetypePath);
        }
        PlayerController playerController = (PlayerController) FindObjectOfType(typeof(PlayerController));
        player = playerController.transform;
    }

    void Reached() {
        if(GetComponent<SpriteRenderer>()!=null) {
            GetComponent<SpriteRenderer>().flipX = false;
        }

        // Clears any rotation left by the look-at path before hovering or attacking.
        transform.rotation = Quaternion.Euler(0, 0, 0);

        GetComponentInParent<WaveIns>().Reach();
        if(IsFarwordAttack==false) {
            // An infinite yoyo hover of 0.2 units with a one-second leg; no attack is ever
            // scheduled in this branch.
            transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.2f, 0f), 1).SetLoops(-1, LoopType.Yoyo).SetEase(Easetypemove);
        } else {
            // Invoke looks methods up by string, so renaming Attack or the other cycle methods
            // silently stops the cycle.
            Invoke("Attack", Random.Range(4f, 10f));
        }
    }

    void Attack() {
        // The target is the player's position when Attack runs, with up to 0.25 units of vertical
        // jitter and z forced to 0.
        Vector3 attackPosition = new Vector3(player.position.x, player.position.y + Random.Range(-0.25f,0.25f), 0);
        transform.DOMove(attackPosition, 5).SetEase(Ease.InBack).OnComplete(BackToOriginal);
    }
    void BackToOriginal() {
        Debug.Log("Attacked");
        // Two yoyo loops make one hop up and back down.
        transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.2f, 0f), 1).SetLoops(2, LoopType.Yoyo).SetEase(Easetypemove);
        Invoke("TowardsOriginal", Random.Range(2f, 4f));
    }
    void TowardsOriginal() {
        Debug.Log("Towards Original");
        // Returns to the last point of MyMovementPath, which is where the path tween ended.
        transform.DOMove(new Vector3(MyMovementPath[MyMovementPath.Length-1].x, MyMovementPath[MyMovementPath.Length - 1].y, 0), 4).OnComplete(ReachedAtOriginal).SetEase(Ease.OutBack);
    }
    void ReachedAtOriginal() {
        Debug.Log("Reached");
        transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.2f, 0f), 1).SetLoops(2, LoopType.Yoyo).SetEase(Easetypemove);
        // Closes the cycle: after 4 to 10 seconds Attack runs again.
        Invoke("Attack", Random.Range(4f, 10f));
    }
}
