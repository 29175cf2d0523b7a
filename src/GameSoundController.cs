/*
 * Plays game sound effects through one AudioSource on this object, reached via a static share
 * instance. Muting is done by volume rather than by stopping: Start reads the saved audio
 * preference and sets the volume to 0 or 1. Each Play method fires a one-shot clip, which overlaps
 * any clip already sounding.
 */
using UnityEngine;
using DG.Tweening;

public class GameSoundController : MonoBehaviour
{
    public static GameSoundController share;

    private AudioSource thisAudio;

    public AudioClip[] ballImpactFloor;
    public AudioClip[] ballImpactNet;
    public AudioClip[] ballImpactRing;
    public AudioClip[] ballImpactHoop;
    public AudioClip[] cheers;
    public AudioClip[] finding;
    public AudioClip[] jump;

    public AudioClip button;
    public AudioClip countDown;
    public AudioClip victory;
    public AudioClip defeat;
    public AudioClip fightBegin;
    public AudioClip timeOut;
    public AudioClip hoopBonus;
    public AudioClip shootBall;
    public AudioClip comboFire;
    public AudioClip getCoin;
    public AudioClip rest;
    public AudioClip slide;
    public AudioClip timeAlert;

    void Awake()
    {
        // share is assigned in Awake so other scripts can reach it from their Start; the last
        // instance to wake overwrites it.
        share = this;
        thisAudio = GetComponent<AudioSource>();
    }

	void Start()
    {
        // Relies on GlobalData.share having been assigned, which happens in GlobalData's Awake.
        if(GlobalData.share.IsAudioOn())
            Resume();
        else
            Pause();
    }

    public void Stop()
    {
        // Clip and loop are reset only if the source is playing; an idle source keeps its
        // settings.
        if (thisAudio.isPlaying)
        {
            thisAudio.Stop();
            thisAudio.clip = null;
            thisAudio.loop = false;
        }
    }

    public void Pause()
    {
        // Volume 0 also silences one-shots, since PlayOneShot output is scaled by the source
        // volume; the clips keep running silently.
        thisAudio.volume = 0f;
    }

    public void Resume()
    {
        thisAudio.volume = 1f;
    }

    public void CheckAudioStatus()
    {
    }

    public void PlayButton()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(button);
    }

    public void PlayCountDown()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(countDown);
    }

    public void PlayBegin()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(fightBegin);
    }

    public void PlayEnd()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(timeOut);
    }

    public void PlayShootBall()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(shootBall);
    }

    public void PlayVictory()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(victory);
    }

    public void PlayDefeat()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(defeat);
    }

    public void PlayRest()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(rest);
    }

    public void PlayCheers(int i)
    {
        CheckAudioStatus();
        // The index must fall within the cheers array or an IndexOutOfRangeException is thrown;
        // the same holds for PlayFinding and PlayJump.
        thisAudio.PlayOneShot(cheers[i]);
    }

    public void PlayFinding(int i)
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(finding[i]);
    }

    public void PlayComboFire()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(comboFire);
    }

    public void PlayJump(int index)
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(jump[index]);
    }

    public void PlaySlide()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(slide);
    }

    public void PlayGetCoins()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(getCoin);
    }

    public void HoopBonusShow()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(hoopBonus);
    }

    public void PlayTimeAlert()
    {
        CheckAudioStatus();
        thisAudio.PlayOneShot(timeAlert);
    }
}
