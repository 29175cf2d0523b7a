/*
 * Scrolls a looping list of candidate heads for a fixed time, then swaps in a single head, plays
 * an effect and sets matchOver, which other panels poll before they continue. Each enable clears
 * matchOver and restarts the cycle. Disabling stops its coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CircularRolling : MonoBehaviour
{
	public ScrollRect scrollView;
	public Image defaultHead;
	public float damp;
	public bool isRolling;
    public bool matchOver;
    public ParticleSystem matchEffect;

	void OnEnable()
	{
        matchOver = false;

		scrollView.gameObject.SetActive(true);
		defaultHead.gameObject.SetActive(false);
        scrollView.verticalNormalizedPosition = 1;

        StartRolling();
	}

    void OnDisable()
    {
        StopAllCoroutines();
    }

	public void StartRolling()
	{
		isRolling = true;
		scrollView.verticalNormalizedPosition = 1;

        StartCoroutine(Timer());
        StartCoroutine(PlaySearchingAudio());
    }

    IEnumerator PlaySearchingAudio()
    {
        // Plays the finding sound about every 0.43 seconds until StopRolling clears isRolling.
        while (isRolling)
        {
            GameSoundController.share.PlayFinding(2);
            yield return new WaitForSeconds(0.43f);
        }

        yield return 0;
    }

	IEnumerator Timer()
	{
        yield return new WaitForSeconds(3f * Time.timeScale);
        GameSoundController.share.PlayFinding(1);

        StopRolling();

		scrollView.gameObject.SetActive(false);
		defaultHead.gameObject.SetActive(true);

        matchEffect.Play();

        matchOver = true;
	}

	public void StopRolling()
	{
		isRolling = false;
        scrollView.verticalNormalizedPosition = 1;
	}

	void Update()
	{
		if (isRolling)
		{
			// The normalized position runs from 1 at the top to 0 at the bottom. Jumping back to 1
			// at 0 makes the scroll loop without end.
			if (scrollView.verticalNormalizedPosition <= 0)
			{
				scrollView.verticalNormalizedPosition = 1;
			}

			scrollView.verticalNormalizedPosition -= damp * Time.deltaTime;
		}
	}
}
