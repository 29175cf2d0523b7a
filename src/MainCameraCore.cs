using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

/// <summary>
/// The main camera. reset() moves it to the position ShootTest last sent, looking at the default
/// target, and reports ready when it arrives; after LookAtBall it keeps the shot ball and the ring
/// in view until the next reset.
/// </summary>
public class MainCameraCore : MonoBehaviour
{
    public static MainCameraCore share;

    /// <summary>
    /// Starts with an empty handler so it can be called with no listeners.
    /// </summary>
    public static Action<bool> EventCameraReady = (a) => { };

    private Transform _lookDefault;
    private Transform _lookBall;
    private Transform _ring;
    private Vector3 _cameraPos;
    private bool _isLookBall = false;

    void Awake()
    {
        share = this;
    }

    void OnEnable()
    {
        ShootTest.EventCameraPosChange += OnCameraPosChange;
    }

    void OnDisable()
    {
        ShootTest.EventCameraPosChange -= OnCameraPosChange;
    }

    private void OnCameraPosChange(Vector3 pos)
    {
        _cameraPos = pos;
    }

    public void SetLookDefault(Transform look)
    {
        _lookDefault = look;
    }

    public void SetLookBall(Transform ball)
    {
        _lookBall = ball;
    }

    public void SetRing(Transform ring)
    {
        _ring = ring;
    }

    /// <summary>
    /// Called every frame by the player's shooter.
    /// </summary>
    public void UpdateCamera()
    {
        if (_isLookBall)
        {
            transform.LookAt(Vector3.Lerp(_lookBall.position, _ring.position, 0.5f));
        }
        else
        {
            transform.LookAt(_lookDefault);
        }
    }

    public void LookAtBall()
    {
        _isLookBall = true;
    }

    public void reset()
    {
        _isLookBall = false;
        EventCameraReady(false);
        transform.DOKill();
        transform.DOMove(_cameraPos, 0.5f).OnComplete(() =>
        {
            EventCameraReady(true);
        });
    }

    public void Shake()
    {
        StartCoroutine(ShakeCamera());
    }

    /// <summary>
    /// Ten frames of small random offsets, each taken back the next frame.
    /// </summary>
    IEnumerator ShakeCamera()
    {
        for (int i = 0; i < 10; i++)
        {
            Vector3 offset = new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0);
            transform.position = transform.position + offset;
            yield return null;
            transform.position = transform.position - offset;
        }
    }
}
