using UnityEngine;

/// <summary>
/// The competitor's shooter: while the game runs, neither paused nor timed out, it shoots its ready
/// ball at the ring by itself after a short random wait.
/// </summary>
public class CompetitorShootor : ShootBase
{
    private bool _ballIsReady = false;
    private float _waitTime;

    void OnEnable()
    {
        base.OnEnable();
        GameController.EventGameStart += OnGameStart;
    }

    void OnDisable()
    {
        base.OnDisable();
        GameController.EventGameStart -= OnGameStart;
    }

    public override void Init()
    {
        base.Init();
        _shootorType = ShootorType.COMPETITOR;
        _ballMat = Ball.GetProfile(1).mat;
        PoolBall();
    }

    void Update()
    {
        if (!_ballIsReady || !_gameStart || _controller.IsPause || _controller.IsTimeOut())
            return;

        _waitTime -= Time.deltaTime;
        if (_waitTime <= 0)
        {
            Shoot();
        }
    }

    /// <summary>
    /// Solves y = v·t + ½·g·t² for the rise to the ring in _flyTime, and covers the ground distance
    /// in the same time.
    /// </summary>
    private void Shoot()
    {
        _ballIsReady = false;
        ShootReset();
        EventShoot(this);
        Vector3 delta = _ringTrans.position - _currentBall.transform.position;
        float y_vel = (delta.y - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;
        _ballRigidbody.isKinematic = false;
        _ballRigidbody.velocity = new Vector3(delta.x / _flyTime, y_vel, delta.z / _flyTime);
    }

    public override void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        base.ResetPos(pos, dir);
        _currentBall.transform.position = _shootPoint;
        _currentBall.gameObject.SetActive(true);
        _waitTime = Random.Range(1f, 3f);
        _ballIsReady = true;
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        EventOnGoal(type, this);
    }

    public override void OnFail()
    {
        base.OnFail();
        EventOnFail(this);
    }
}
