/*
 * Plays one-shot sound effects through a single AudioSource, following an on/off setting stored in
 * PlayerPrefs. Each Sound counts its own copies currently playing. A coroutine raises that count,
 * plays the clip with the volume shared among copies, and lowers the count after the clip length,
 * so no more than maxSimultaneousPlayCount copies of one sound overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    //音效数据
    [System.Serializable]
    public class Sound
    {
        public AudioClip audio;
        /// <summary>
        /// Raised and lowered only by CRPlaySound.
        /// </summary>
        [HideInInspector] public int simultaneousPlayCount = 0;
    }

    [Header("game sound")]
    public Sound btnSound;
    public Sound hitSound;
    public Sound propSound;
    public Sound failSound;
    public Sound successSound;

    [Space]
    [Header("max simultaneous count")]
    public int maxSimultaneousPlayCount;


    public const int SOUND_OFF = 0;
    public const int SOUND_ON = 1;

    AudioSource audioSource;
    public AudioSource AudioSource
    {
        get
        {
            // Fetched from this GameObject on first use and cached.
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
            return audioSource;
        }
    }

    int soundState = SOUND_ON;

    //单例
    public static SoundManager Instance { get; private set; }
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        ReadData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ReadData()
    {
        // Defaults to SOUND_ON when nothing is saved.
        soundState = PlayerPrefs.GetInt("save_sound_state", SOUND_ON);
    }

    void SaveData()
    {
        PlayerPrefs.SetInt("save_sound_state", soundState);
        PlayerPrefs.Save();
    }

    public void SetSoundState(int state)
    {
        // Saved only on a real change; IsSoundOn treats any value other than SOUND_ON as off.
        if (state != soundState)
        {
            soundState = state;

            //保存修改后的数据
            SaveData();
        }
    }

    public bool IsSoundOn()
    {
        return soundState == SOUND_ON;
    }

    //播放音效
    public void PlaySound(Sound sound, bool autoScaleVol = true, float maxVol = 1.0f)
    {
        if (!IsSoundOn())
        {
            return;
        }

        StartCoroutine(CRPlaySound(sound, autoScaleVol, maxVol));
    }

    //协成播放音效，按clip的时间解除限制，但同时存在的相同音效最大不超过maxSimultaneousPlayCount
    public IEnumerator CRPlaySound(Sound sound, bool autoScaleVol, float maxVol)
    {
        // At the limit the request is dropped, not queued.
        if (sound.simultaneousPlayCount >= maxSimultaneousPlayCount)
        {
            yield break;
        }

        sound.simultaneousPlayCount++;

        float vol = maxVol;
        // With autoScaleVol, the nth overlapping copy plays at maxVol / n; for example, the third
        // copy at maxVol 1 plays at about 0.33.
        if (autoScaleVol && sound.simultaneousPlayCount > 1)
        {
            vol /= sound.simultaneousPlayCount;
        }

        AudioSource.PlayOneShot(sound.audio, vol);

        float delay = sound.audio.length * 1.0f;
        // WaitForSeconds uses scaled time, so while timeScale is 0 the count is not released.
        yield return new WaitForSeconds(delay);

        //播放完毕
        sound.simultaneousPlayCount--;

    }

}
