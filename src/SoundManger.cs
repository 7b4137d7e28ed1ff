/*
 * Keeps one instance that plays the game's audio through four sources: sourcePlaying for music
 * tracks, tempSoundPlay for short effects, BreathingSource for breathing, and handsUpsoundSource
 * for its fixed clip. Other scripts reach it through Instance. Update stops the breathing once the
 * global game-over flag is set. soundCount is shared by InCarSound and MusicChange to cycle
 * through S_InCar.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    public AudioClip S_mainMenu, S_Gameplay, RaceModeSoundBg;
    public AudioClip[] S_InCar;
    public AudioClip S_OnBike, S_peopleCryOnShoot, S_playerHitSound;

    public AudioClip S_btnclick, S_btnclickMode, S_breathSound, s_HandsUpSound, s_WomenHitedSound, S_GameOver;
    public AudioSource tempSoundPlay, sourcePlaying, BreathingSource, handsUpsoundSource;

    //ClubDanceSound
    public AudioClip S_ClubeDance;

    public static SoundManger Instance;
    [HideInInspector] public int soundCount;


    /// <summary>
    /// The first instance to wake claims Instance, and any later one destroys its whole GameObject.
    /// </summary>
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }


    // Use this for initialization
    void Start()
    {
        handsUpsoundSource.clip = s_HandsUpSound;
        // Clears the shared game-over flag at scene start, since Update reads it every frame.
        GlobalConstant.isGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalConstant.isGameOver)
        {
            BreathingSoundStop();

        }
    }


    public void GamePlay()
    {
        sourcePlaying.clip = S_Gameplay;
        sourcePlaying.Play();
        sourcePlaying.volume = 0.6f;
    }

    public void RaceModeSoundplay()
    {
        sourcePlaying.clip = RaceModeSoundBg;
        sourcePlaying.Play();
        sourcePlaying.volume = 0.6f;
    }


    public void ClubePlay()
    {
        sourcePlaying.clip = S_ClubeDance;
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
    }

    public void GameOverSoundPlay()
    {
        sourcePlaying.clip = S_GameOver;
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
    }

    public void OnBikeSound()
    {
        sourcePlaying.clip = S_OnBike;
        sourcePlaying.Play();
    }

    public void OnFireSoundPeople()
    {
        tempSoundPlay.clip = S_peopleCryOnShoot;
        tempSoundPlay.Play();
    }

    public void PlayerHitedSound()
    {
        // Skips the hit sound while tempSoundPlay is busy, so hits don't stack and a playing cry
        // from OnFireSoundPeople blocks it.
        if (!tempSoundPlay.isPlaying)
        {
            tempSoundPlay.PlayOneShot(S_playerHitSound, 1f);
        }
    }

    public void MainMenuSound()
    {
        sourcePlaying.clip = S_mainMenu;
        sourcePlaying.Play();
    }

    public void BtnClickSound()
    {
        tempSoundPlay.PlayOneShot(S_btnclick);
    }

    public void BtnModeClickSound()
    {
        tempSoundPlay.PlayOneShot(S_btnclickMode);
    }

    public void BreathingSoundPlay()
    {
        BreathingSource.clip = S_breathSound;
        BreathingSource.volume = 1f;
        BreathingSource.Play();
    }

    public void BreathingSoundStop()
    {
        BreathingSource.Stop();
    }

    public void HandsUpSoundPlay()
    {
        if (!handsUpsoundSource.isPlaying)
        {
            handsUpsoundSource.Play();
        }
    }

    public void HandsUpSoundStop()
    {
        if (handsUpsoundSource.isPlaying)
        {
            handsUpsoundSource.Stop();
        }
    }

    public void WomanHitedSoundPlay()
    {
        if (!tempSoundPlay.isPlaying)
        {
            tempSoundPlay.PlayOneShot(s_WomenHitedSound, 1f);
        }
    }

    /// <summary>
    /// soundCount is advanced before playing and wraps to 0 past the last index. With 3 clips,
    /// starting from 0 the calls play 1, 2, then 0. The index is also copied to GameUI.
    /// </summary>
    public void InCarSound()
    {
        soundCount++;

        if (soundCount > S_InCar.Length - 1)
        {
            soundCount = 0;
        }
        sourcePlaying.clip = S_InCar[soundCount];
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
        GameUI.Instance.temp = soundCount;



    }

    /// <summary>
    /// Cycles the in-car clips and then the gameplay track. With 2 clips, 0→1 plays clip 1, then
    /// 1→2 plays S_Gameplay and stores -1, so the next call plays clip 0.
    /// </summary>
    public void MusicChange()
    {

        soundCount++;
        if (soundCount > S_InCar.Length - 1)
        {
            sourcePlaying.clip = S_Gameplay;
            sourcePlaying.Play();
            sourcePlaying.volume = 0.6f;
            soundCount = -1;
        }
        else
        {
            InCarSoundChange(soundCount);
        }

    }

    void InCarSoundChange(int soundCount)
    {
        sourcePlaying.clip = S_InCar[soundCount];
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
    }
}
