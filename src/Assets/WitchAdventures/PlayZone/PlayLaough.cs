/*
 * Plays a passed clip on this object's AudioSource.
 */
using UnityEngine;

public class PlayLaough : MonoBehaviour {
    public void PlaySound(AudioClip clip) {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
}
