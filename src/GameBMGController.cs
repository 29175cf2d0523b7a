using UnityEngine;
using System.Collections;

public class GameBMGController : MonoBehaviour
{
    public static GameBMGController share;
    public AudioClip[] bmgClips; //0: out game / 1: searching

    AudioSource audioSource;
    void Awake()
    {
        share = this;

        audioSource = GetComponent<AudioSource>();

		// Starts at the in-game level of 0.2.
		audioSource.volume= 0.2f;

    }

    /// <summary>
    /// Menu music at full volume. If clip 0 is already playing, only the volume changes.
    /// </summary>
    public void PlayOutGame()
    {
        SmoothVolume(1);
        if (audioSource.isPlaying && audioSource.clip == bmgClips[0])
        {
            return;
        }else
        {
            Stop();
            audioSource.clip = bmgClips[0];
            audioSource.loop = true;
            audioSource.Play();

            // With music off, the clip is still loaded and then paused, so Resume can start it
            // later.
            if (GlobalData.share.IsBMGOn() == false)
            {
                Pause();
            }
        }
    }

    /// <summary>
    /// Same clip as the menus but at 0.2, so switching between them only fades.
    /// </summary>
    public void PlayInGame()
    {
        SmoothVolume(0.2f);
        if (audioSource.isPlaying && audioSource.clip == bmgClips[0])
        {
            return;
        }
        else
        {
            Stop();
            audioSource.clip = bmgClips[0];
            audioSource.loop = true;
            audioSource.Play();

            if (GlobalData.share.IsBMGOn() == false)
            {
                Pause();
            }
        }
    }

    public void PlaySearching()
    {
        SmoothVolume(1);
        if (audioSource.isPlaying && audioSource.clip == bmgClips[1])
        {
            return;
        }
        else
        {
            Stop();
            audioSource.clip = bmgClips[1];
            audioSource.loop = true;
            audioSource.Play();
            if (GlobalData.share.IsBMGOn() == false)
            {
                Pause();
            }
        }
    }

    private void SmoothVolume(float to)
    {
        StopAllCoroutines();
        StartCoroutine(VolumeTimer(to));
    }

    /// <summary>
    /// Fades about 1 volume unit per second, in a direction fixed at start. Going from 0.2 to 1
    /// takes about 0.8 s.
    /// </summary>
    IEnumerator VolumeTimer(float to)
    {      
		float t = audioSource.volume - to;
        while (true)
        {
			// Waits roughly one frame.
			yield return new WaitForSeconds(Time.deltaTime);
            if (t >0)
            {
				audioSource.volume -= Time.deltaTime;
				if (audioSource.volume <= to)
                {
					audioSource.volume = to;
                    break;
                }
            }
            else
            {
				audioSource.volume += Time.deltaTime;
				if (audioSource.volume >= to)
                {
					audioSource.volume = to;
                    break;
                }
            }
        }
    }

	public void Stop()
	{
		audioSource.Stop();
	}

	public void Pause()
	{
		audioSource.Pause();
	}

	public void Resume()
	{
		if (!audioSource.isPlaying)
		{
			audioSource.Play();
		}
	}
}
