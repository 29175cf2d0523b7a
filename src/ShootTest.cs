using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

/// <summary>
/// Player shooter driven by a mouse or touch drag. The ball is aimed while dragging and shot on
/// release when the drag is far enough upward.
/// </summary>
public class ShootTest : ShootBase
{
    public static System.Action<Vector3> EventCameraPosChange = (a) => { };
    public static System.Action<bool> EventBallIsReady = (bool a) => { };

    private Vector3 _beginPos;
    private Vector3 _curPos;
    private RaycastHit _hit;

    public Transform _cameraDefaultLook;// position when reset
    public Vector3 _cameraDeltaPos;// camera delta position after hoop take shoot
    public float _verticalMoveConstant = 0.5f;
    public float _rotateHorizontalDeg = 30;
    public float _rotateVerticalDeg = 30;
    public float _forceFactor = 1f;

    private bool _ballIsReady = false;
    private bool _cameraIsReady = false;

    void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        base.OnEnable();
        MainCameraCore.EventCameraReady += OnCameraIsReady;
        GameController.EventGameStart += OnGameStart;

    }

    void OnDisable()
    {
        base.OnDisable();
        MainCameraCore.EventCameraReady -= OnCameraIsReady;
        GameController.EventGameStart -= OnGameStart;
    }

    private void OnCameraIsReady(bool isReady)
    {
        _cameraIsReady = isReady;
    }

    void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
        _shootorType = ShootorType.PLAYER;
        _ballMat = Ball.GetProfile(GlobalData.share.UsingBall).mat;
        PoolBall();
        MainCameraCore.share.SetLookDefault(_cameraDefaultLook);
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        MainCameraCore.share.SetRing(_ringTrans);
    }

    void Update()
    {
        // Input is read only after the ball's reset tween has finished and the camera has reported
        // ready.
        if (_ballIsReady && _cameraIsReady)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseBegin(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                mouseMove(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mouseEnd(Input.mousePosition);
            }
        }
        else
        {
            // While input is locked, a held button keeps moving the drag start. If input unlocks
            // mid-hold, no button-down arrives, so the drag is measured from the latest position
            // instead of an old one.
            if (Input.GetMouseButton(0))
                _beginPos = Input.mousePosition;
        }
        // The camera is updated every frame, whether or not the shooter is ready.
        MainCameraCore.share.UpdateCamera();
    }

    public void mouseBegin(Vector3 pos)
    {
        _beginPos = _curPos = pos;
    }

    public void mouseMove(Vector3 pos)
    {
        _curPos = pos;
        // Dragging off screen cancels the aim and sends the ball back.
        if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
        {
            BallResetPos();
            return;
        }
        Vector3 deltaPos = _curPos - _beginPos;
        float rateHorizontal = deltaPos.x / Screen.width;
        float rateVertical = deltaPos.y / Screen.height;
        // Lift is capped at ±0.2 of screen height times _verticalMoveConstant, for example 0.2 ×
        // 0.5 = 0.1 units.
        float vr = Mathf.Clamp(rateVertical, -0.2f, 0.2f);
        float py = vr * _verticalMoveConstant;
        // Lerping by damping × deltaTime eases the ball toward its target rather than snapping to
        // it.
        _currentBall.transform.position = Vector3.Lerp(_currentBall.transform.position, _shootPoint + new Vector3(0, py, 0), damping * Time.deltaTime);

        // Layer mask 1 hits only the Default layer, within 100 units.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out _hit, 100.0f, 1))
        {
            Debug.DrawLine(Camera.main.ScreenToWorldPoint(pos), _hit.point);
            Vector3 target = _hit.point;
            target = _currentBall.transform.InverseTransformPoint(target);
            target.y = 0;
            Vector3 dir = target;
            dir.Normalize();
            // The angle is measured from local +z toward +x, so dir (1,0,0) gives 90 − 0 = 90°.
            float deg = 90.0f - Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
            // The target was converted into the ball's local space, so the ball's own yaw is added
            // back.
            deg += _currentBall.transform.localRotation.eulerAngles.y;
            Quaternion tr = Quaternion.Euler(new Vector3(-rateVertical * _rotateVerticalDeg, deg, 0));
            _currentBall.transform.localRotation = Quaternion.Slerp(_currentBall.transform.localRotation, tr, damping * Time.deltaTime);
        }
    }

    public void mouseEnd(Vector3 pos)
    {
        _curPos = pos;
        if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
        {
            BallResetPos();
            return;
        }
        Vector3 deltaPos = _curPos - _beginPos;
        float rateHorizontal = deltaPos.x / Screen.width;
        float rateVertical = deltaPos.y / Screen.height;
        Quaternion ballRotation = Quaternion.Euler(new Vector3(-rateVertical * _rotateVerticalDeg, rateHorizontal * _rotateHorizontalDeg, 0));
        // A shot needs an upward drag of more than 20% of screen height, a started game, time left
        // and no pause.
        bool shootCondition = rateVertical > 0.2f && _gameStart && !_controller.IsTimeOut() && !_controller.IsPause;
        if (shootCondition)
        {
            // Force grows from a drag of 0.3 of screen height. A rate of 0.5 with factor 1 adds
            // 0.2, and a rate between 0.2 and 0.3 lowers it.
            _zVelocity += (rateVertical - 0.3f) * _forceFactor;
            Shoot(ballRotation);
        }
        else
        {
            BallResetPos();
        }
    }

    private void BallResetPos()
    {
        // Re-anchors the drag so the next move is measured from here.
        _beginPos = _curPos;
        if (_ballIsReady)
        {
            BallMoveBack();
        }
    }

    private void Shoot(Quaternion ballRotation)
    {
        GameSoundController.share.PlayShootBall();
        ShootReset();
        EventShoot(this);
        // Input stays locked until ResetBall's tween completes.
        _ballIsReady = false;
        EventBallIsReady(false);
        // calculate z and y force
        float z_vel = _zVelocity * Mathf.Tan(_currentBall.transform.localEulerAngles.y * Mathf.Deg2Rad);
        // Solves y = v·t + ½·g·t² for v, so the ball reaches ring height after _flyTime. A rise of
        // 1 with t = 1 and g = −9.81 gives v = 5.905.
        float y_vel = (_ringTrans.localPosition.y - _currentBall.transform.localPosition.y - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;
        // The body must be non-kinematic for the velocities set below to take effect.
        _ballRigidbody.isKinematic = false;
        // The velocity is built in shooter space and then converted to world space.
        _ballRigidbody.velocity = transform.TransformDirection(new Vector3(z_vel, y_vel, _zVelocity));
        _ballRigidbody.angularVelocity = _currentBall.transform.TransformDirection(new Vector3(_yVelocity, 0, 0));
        MainCameraCore.share.LookAtBall();
    }

    public void BallMoveBack()
    {
        _currentBall.transform.DOMove(_shootPoint, 0.4f).SetEase(Ease.OutExpo);
        _currentBall.transform.DOLocalRotate(Vector3.zero, 0.8f).SetEase(Ease.OutExpo);
    }

    public override void ResetPos()
    {
        ShootPoint pos = new ShootPoint();
        // The int overload excludes its max, so the angle is −70..69. Distance is clamped to
        // 2.0–6.8 whatever the min and max fields hold.
        pos.angle = UnityEngine.Random.Range(-70, 70);
        pos.z = UnityEngine.Random.Range(_distanceMinZ, _distanceMaxZ);
        pos.z = Mathf.Clamp(pos.z, 2.0f, 6.8f);
        ResetPos(pos);
    }

    public override void ResetPos(ShootPoint pos)
    {
        ResetPos(pos, PositionDirection.CENTER);
    }

    public override void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        // After a goal, the camera reset waits so the goal stays in view.
        if (_onGoal)
        {
            StartCoroutine(WaitGoal(pos, dir));
        }
        else
        {
            ResetCamera(pos, dir);
        }
    }

    void ResetCamera(ShootPoint pos, PositionDirection dir)
    {
        base.ResetPos(pos, dir);

        // The camera sits pos.z behind the shooter origin, shifted by _cameraDeltaPos, in
        // shooter-local space.
        var local_look = new Vector3(0, 0, -pos.z);
        Vector3 local_pos = local_look + _cameraDeltaPos;

        Vector3 camera_pos = transform.TransformPoint(local_pos);

        EventCameraPosChange(camera_pos);
        MainCameraCore.share.reset();
        StartCoroutine(CheckCameraResetStatus());
    }

    IEnumerator CheckCameraResetStatus()
    {
        while (true)
        {
            // Polls every physics step until the camera is done and no shot is in flight.
            yield return new WaitForFixedUpdate();
            if (_cameraIsReady && !_isShooting)
            {
                ResetBall();
                break;
            }
        }
    }

    IEnumerator WaitGoal(ShootPoint pos, PositionDirection dir)
    {
        yield return new WaitForSeconds(0.5f * Time.timeScale);
        ResetCamera(pos, dir);
    }

    private void ResetBall()
    {
        Vector3 localPos = transform.InverseTransformPoint(_shootPoint);
        _ballRigidbody.isKinematic = true;
        _ballRigidbody.velocity = Vector3.zero;
        _ballRigidbody.angularVelocity = Vector3.zero;
        _currentBall.transform.localEulerAngles = Vector3.zero;
        // The ball appears 0.5 below the shooter origin, then rises to the shoot point.
        _currentBall.transform.localPosition = new Vector3(localPos.x, -0.5f, localPos.z);
        _currentBall.gameObject.SetActive(true);
        _currentBall.transform.DOMove(_shootPoint, 0.5f).SetEase(Ease.OutExpo).OnComplete(() =>
        {
            // Ready is set only when the rise tween completes.
            _ballIsReady = true;
            EventBallIsReady(true);
        });
    }

    public override void ClearBalls()
    {
        base.ClearBalls();
        PoolBall();
        MainCameraCore.share.SetLookBall(_currentBall.transform);
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        EventOnGoal(type, this);
        // Counts consecutive goals. Cheers are capped at index 3, and OnFail resets the count to
        // 0.
        comb += 1;
        int index = Mathf.Clamp(comb, 0, 3);
        GameSoundController.share.PlayCheers(index);
        if (type == GoalType.CLEAR)
        {
            MainCameraCore.share.Shake();
        }
    }

    int comb = 0;
    public override void OnFail()
    {
        base.OnFail();
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        EventOnFail(this);
        comb = 0;
    }
}
