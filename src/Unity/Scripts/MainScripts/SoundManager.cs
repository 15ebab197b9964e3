/*
 * Plays looping background music and named sound effects from one object that lasts across scene
 * loads, with both volumes saved in PlayerPrefs. Only the copy that survives Awake seeds missing
 * volumes, adds its two AudioSources and starts the music, and PlaySfx and MusicVolume rely on
 * those sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return instance;
        }
    }

    public AudioClip MusicClip;
    public AudioClip[] SfxClips = new AudioClip[0];

    private AudioSource MusicSource;
    private AudioSource SfxSource;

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

            // Defaults of 1 apply only when no value was ever saved, so earlier settings survive
            // restarts.
            if (!PlayerPrefs.HasKey("MusicVolume"))
            {
                PlayerPrefs.SetFloat("MusicVolume", 1f);
            }
            if (!PlayerPrefs.HasKey("SfxVolume"))
            {
                PlayerPrefs.SetFloat("SfxVolume", 1f);
            }

            MusicSource = gameObject.AddComponent<AudioSource>();
            SfxSource = gameObject.AddComponent<AudioSource>();
            MusicSource.clip = MusicClip;
            MusicSource.loop = true;
            MusicSource.volume = PlayerPrefs.GetFloat("MusicVolume");
            MusicSource.Play();
        }
    }

    public void PlaySfx(string sfxname)
    {
        // Plays the first clip whose name matches exactly, so an unknown name plays nothing.
        foreach (AudioClip clip in SfxClips)
        {
            if (clip.name.Equals(sfxname))
            {
                SfxSource.PlayOneShot(clip, PlayerPrefs.GetFloat("SfxVolume"));
                return;
            }
        }
    }

    public void MusicVolume(float val)
    {
        MusicSource.volume = val;
        PlayerPrefs.SetFloat("MusicVolume", val);
    }

    public void SfxVolume(float val)
    {
        // No source volume changes here, because PlaySfx reads this saved value each time it
        // plays.
        PlayerPrefs.SetFloat("SfxVolume", val);
    }
}
