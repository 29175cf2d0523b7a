using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of the player's and the competitor's shooters. The shooter stands at the hoop's foot, where
/// the controllers put it, and turns to the shoot point; its +z faces the hoop. Goals and misses
/// come from the contacts of its current ball while a shot is in flight.
/// </summary>
public class ShootBase : MonoBehaviour
{
    /// <summary>
    /// Starting each event with an empty delegate lets it be invoked with no listener.
    /// </summary>
    public static Action<ShootBase> EventShoot = (a) => { };
    public static Action<GoalType, ShootBase> EventOnGoal = (a, b) => { };
    public static Action<ShootBase> EventOnFail = (a) => { };

    public ShootorType _shootorType;
    public BallCore _currentBall;
    public float damping = 10f;
    public float _zVelocity = 5f;
    public float _yVelocity = 10f;
    public float _flyTime = 1f;
    public float _distanceMinZ = 2f;
    public float _distanceMaxZ = 6.8f;
    public float _sideDistance = 0.5f;     // LEFT and RIGHT shoot points lie this far to the side

    /// <summary>
    /// Set by GamePlayer.InitBall; the shot ball burns while this player has the energy bonus.
    /// </summary>
    [NonSerialized]
    public GamePlayer _player;

    protected Material _ballMat;
    protected Rigidbody _ballRigidbody;
    protected Transform _ringTrans;
    protected Vector3 _shootPoint;
    protected GameController _controller;
    protected bool _gameStart;
    protected bool _onGoal;
    protected bool _isShooting;

    private bool _touchRing;
    private bool _touchBoard;
    private List<BallCore> _balls = new List<BallCore>();

    public bool BallIsShooting
    {
        get { return _isShooting; }
    }

    protected void Awake()
    {
        _ringTrans = GameObject.FindGameObjectWithTag("Ring").transform;
    }

    protected void OnEnable()
    {
        BallCore.EventOnTriggerEnter += OnBallTriggerEnter;
        BallCore.EventOnCollisionEnter += OnBallCollisionEnter;
    }

    protected void OnDisable()
    {
        BallCore.EventOnTriggerEnter -= OnBallTriggerEnter;
        BallCore.EventOnCollisionEnter -= OnBallCollisionEnter;
    }

    protected void Start()
    {
        _controller = GameController.share;
    }

    protected void OnGameStart(bool isStart)
    {
        _gameStart = isStart;
    }

    public virtual void Init()
    {
    }

    /// <summary>
    /// A random point: −70 to 69 degrees, between the min and max distance.
    /// </summary>
    public virtual void ResetPos()
    {
        ShootPoint pos = new ShootPoint();
        pos.angle = UnityEngine.Random.Range(-70, 70);
        pos.z = UnityEngine.Random.Range(_distanceMinZ, _distanceMaxZ);
        ResetPos(pos);
    }

    public virtual void ResetPos(ShootPoint pos)
    {
        ResetPos(pos, PositionDirection.CENTER);
    }

    /// <summary>
    /// Turns the shooter to pos.angle and puts the shoot point pos.z in front of the hoop. The
    /// forward speed is the one that covers pos.z in _flyTime. A ball that was shot is left to
    /// fall, and its shot is over: a fresh ball is taken from the pool.
    /// </summary>
    public virtual void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        float side = 0;
        if (dir == PositionDirection.LEFT)
            side = -_sideDistance;
        else if (dir == PositionDirection.RIGHT)
            side = _sideDistance;

        transform.rotation = Quaternion.Euler(new Vector3(0, pos.angle, 0));
        _shootPoint = transform.TransformPoint(new Vector3(side, 0, -pos.z));
        _zVelocity = pos.z / _flyTime;

        if (!_ballRigidbody.isKinematic)
        {
            _isShooting = false;
            PoolBall();
        }
    }

    public virtual void ClearBalls()
    {
        foreach (BallCore ball in _balls)
        {
            Destroy(ball.gameObject);
        }
        _balls.Clear();
    }

    /// <summary>
    /// Takes a ball that has faded out (inactive), or clones a new one as a child of the shooter.
    /// </summary>
    protected void PoolBall()
    {
        _currentBall = _balls.Find((ball) => !ball.gameObject.activeSelf);
        if (_currentBall == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Ball", typeof(GameObject))) as GameObject;
            go.transform.SetParent(transform);
            _currentBall = go.GetComponent<BallCore>();
            _balls.Add(_currentBall);
        }
        _ballRigidbody = _currentBall.GetComponent<Rigidbody>();
        _ballRigidbody.isKinematic = true;
    }

    protected void ShootReset()
    {
        _isShooting = true;
        _onGoal = false;
        _touchRing = false;
        _touchBoard = false;
        _currentBall.BallFire(_player.EnergyBonus);
    }

    public virtual void OnGoal(GoalType type)
    {
        _isShooting = false;
        _onGoal = true;
    }

    public virtual void OnFail()
    {
        _isShooting = false;
    }

    /// <summary>
    /// The net's trigger scores once a shot: CLEAR when the ball touched neither the ring nor the
    /// board, HOOP when it touched the board, NORMAL when it touched only the ring.
    /// </summary>
    private void OnBallTriggerEnter(BallCore ball, Collider other)
    {
        if (ball != _currentBall || !_isShooting)
            return;

        if (other.gameObject.tag == "Goal")
        {
            ball.PlayRandomClip(GameSoundController.share.ballImpactNet);
            if (_touchBoard)
                OnGoal(GoalType.HOOP);
            else if (_touchRing)
                OnGoal(GoalType.NORMAL);
            else
                OnGoal(GoalType.CLEAR);
        }
    }

    private void OnBallCollisionEnter(BallCore ball, Collision other)
    {
        if (ball != _currentBall || !_isShooting)
            return;

        string tag = other.gameObject.tag;
        if (tag == "Ring")
        {
            _touchRing = true;
            ball.PlayRandomClip(GameSoundController.share.ballImpactRing);
        }
        else if (tag == "Board")
        {
            _touchBoard = true;
            ball.PlayRandomClip(GameSoundController.share.ballImpactHoop);
            HoopCore.share.PlayHitEffect();
        }
        else if (tag == "Floor")
        {
            ball.PlayRandomClip(GameSoundController.share.ballImpactFloor);
            OnFail();
        }
    }
}
