/*
 * Runs a physics ball's lifecycle. It passes its contacts to static listeners. After touching a
 * "Floor"-tagged object it turns its fire off, then about two seconds later it deactivates itself
 * and clears its state so it can be reused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BallCore : MonoBehaviour
{
    public GameObject fire;

    private float delayTimer;
    private bool dropDown;
    private AudioSource audioSource;
    private Rigidbody thisRigidbody;

    /// <summary>
    /// Empty default delegates let these be invoked with no null check when nothing has subscribed.
    /// </summary>
    public static Action<BallCore, Collision> EventOnCollisionEnter = (a, b) => {};
    public static Action<BallCore, Collider> EventOnTriggerEnter = (a, b) => {};
    public static Action<BallCore, Collision> EventOnCollisionStay = (a, b) => {};

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        thisRigidbody = GetComponent<Rigidbody>();
        audioSource.volume = GlobalData.share.IsAudioOn() ? 1 : 0;
    }

    void Start()
    {
        ResetBall();
    }

    void Update()
    {
        if (dropDown)
        {
            FadeOut();
        }
    }

    void OnCollisionEnter(Collision other)
    {
        string tag = other.gameObject.tag;
        if (tag.Equals("Floor"))
        {
            // The floor check runs before the event is raised, so listeners already see the ball
            // dropping.
            SetDropDown();
        }

        EventOnCollisionEnter(this, other);
    }

    void OnTriggerEnter(Collider other)
    {
        EventOnTriggerEnter(this, other);
    }

    void OnCollisionStay(Collision other)
    {
        EventOnCollisionStay(this, other);
    }

    public void SetDropDown()
    {
        dropDown = true;

        BallFire(false);
    }

    void FadeOut()
    {
        delayTimer += Time.deltaTime;
        // At 60 fps, about 121 frames pass before this threshold is exceeded.
        if (delayTimer > 2f)
        {
            gameObject.SetActive(false);
            // Resetting here means a reactivated ball starts with no drop pending.
            ResetBall();
        }
    }

    private void ResetBall()
    {
        dropDown = false;
        delayTimer = 0;
    }

    public void PlayRandomClip(AudioClip[] clips, float vol = 1)
    {
        // The integer Range excludes its upper bound, so every index is valid; an empty array
        // fails here.
        audioSource.PlayOneShot(clips[UnityEngine.Random.Range(0,  clips.Length)], vol);
    }

    public void BallFire(bool f)
    {
        fire.SetActive(f);
    }
}
