/*
 * Sets up the player witch and reacts to what it touches. Start reads saved choices from
 * PlayerPrefs to pick speed, outfit pieces and broom. Trigger contacts with tagged pickups feed
 * FirePooling and PlayUIManager and then destroy the pickup. Shake briefly jitters the witch.
 * ResumeCo, started by PlayUIManager after a paid resume, ignores collisions between layers 8 and
 * 9 while a particle object flashes, then turns collisions back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Used only by ResumeCo, which switches it on, flashes it and switches it off.
    /// </summary>
    public GameObject ResumeParticlesObj;
    public GameObject FirePickUpP;
    public Transform _1BulletPoint;
    public Transform[] _2BulletPoint;
    public Transform[] _3BulletPoint;
    public Transform[] _4BulletPoint;
    public Transform[] _5BulletPoint;
    public Transform[] _6BulletPoint;
    public Transform[] _7BulletPoint;

    public GameObject[] WitchHats;
    public GameObject[] WitchClothes;
    public GameObject[] WitchStockings;
    public GameObject[] WitchShoes;
    public GameObject[] WitchBroom;

    Rigidbody2D rb;

    int speed = 5;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // Replaces the initial value of 5 with the saved speed.
        speed = PlayerPrefs.GetInt("CurrentWitchSpeed");

        // Saved indices are 1-based, so CurrentHat 1 selects WitchHats[0]. Start only activates
        // pieces and never deactivates the others.
        WitchHats[PlayerPrefs.GetInt("CurrentHat") - 1].SetActive(true);
        WitchClothes[PlayerPrefs.GetInt("CurrentClothes") - 1].SetActive(true);
        WitchStockings[PlayerPrefs.GetInt("CurrentStocking") - 1].SetActive(true);
        WitchShoes[PlayerPrefs.GetInt("CurrentShoe") - 1].SetActive(true);

        // The broom is chosen by its saved name. A name that matches none of the three activates
        // no broom.
        if(PlayerPrefs.GetString("CurrentBroom").Equals("BrownBroom")) {
            WitchBroom[0].SetActive(true);
        } else if(PlayerPrefs.GetString("CurrentBroom").Equals("SilverBroom")) {
            WitchBroom[1].SetActive(true);
        } else if(PlayerPrefs.GetString("CurrentBroom").Equals("GoldBroom")) {
            WitchBroom[2].SetActive(true);
        }
    }

    /// <summary>
    /// Both pickup kinds are destroyed after they are handled, so each one counts once. A coin adds
    /// exactly 1 to the level's coin count.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("PickUpFire")) {
            StartCoroutine("FirePickUpPicked");
            FirePooling.instance.IncreaseFire();
            Destroy(collision.gameObject);
        } else if(collision.CompareTag("PickUpCoin")) {
            PlayUIManager.instance.UpdateCoins(1);
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Shows the pickup effect for one scaled second. It is started by name, so it depends on this
    /// exact method name.
    /// </summary>
    IEnumerator FirePickUpPicked() {
        FirePickUpP.SetActive(true);
        yield return new WaitForSeconds(1f);
        FirePickUpP.SetActive(false);
    }

    public void Shake() {
        StartCoroutine("ShakeCo");
    }

    /// <summary>
    /// Makes three jitters of 0.05 seconds each and restores the position captured at the start
    /// after each one. The x offset stays within 0.05 units while y can move up to 0.5, so the
    /// shake is mostly vertical.
    /// </summary>
    IEnumerator ShakeCo() {
        Vector2 temppos = transform.position;
        for(int i = 0; i <= 2; i++) {
            transform.position = new Vector2(Random.Range(transform.position.x, transform.position.x + Random.Range(-0.05f, 0.05f)), Random.Range(transform.position.y, transform.position.y + Random.Range(-0.5f, 0.5f)));
            yield return new WaitForSeconds(0.05f);
            transform.position = temppos;
        }
    }

    /// <summary>
    /// Collisions are ignored from the first line, before any wait. When started while timeScale is
    /// 0, the scaled waits pause until time resumes. The total scaled length is 3 + 11×0.1 + 2 =
    /// 6.1 seconds.
    /// </summary>
    public IEnumerator ResumeCo() {
        Physics2D.IgnoreLayerCollision(8, 9, true);
        ResumeParticlesObj.SetActive(true);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y,0);
        yield return new WaitForSeconds(3f);

        // Swaps z between -100 and 0 every 0.1 seconds, six times each, so the particle object
        // flashes.
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, -100);
        yield return new WaitForSeconds(0.1f);
        ResumeParticlesObj.transform.position = new Vector3(ResumeParticlesObj.transform.position.x, ResumeParticlesObj.transform.position.y, 0);

        yield return new WaitForSeconds(2f);
        ResumeParticlesObj.SetActive(false);
        // Layer collisions come back only here, so the coroutine must run to its end for the
        // player to collide again.
        Physics2D.IgnoreLayerCollision(8, 9, false);
    }
}
