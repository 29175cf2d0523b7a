using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// One side of a game: its shooter, its figures for the round, and its energy, which doubles the
/// score when full. The score and energy texts are optional in a scene.
/// </summary>
[Serializable]
public class GamePlayer
{
    public ShootBase shootor;
    public Text _scoreText;
    public EnergyBar _energyBar;

    /// <summary>
    /// Backboard bonuses taken: +2, +4, +6, ball and time.
    /// </summary>
    public int[] hoopBonus = new int[5];

    private int _score;
    private float _energy;
    private int _scoreFactor = 1;
    private bool _energyBonus;

    public int Goals { get; set; }
    public int Shots { get; set; }
    public int ClearGoals { get; set; }
    public int ClearCombs { get; set; }
    public int HoopGoals { get; set; }
    public int MaxCombs { get; set; }
    public int PosIndex { get; set; }

    public int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            if (_scoreText != null)
                _scoreText.text = _score.ToString();
        }
    }

    public int HoopBonusCount
    {
        get
        {
            int count = 0;
            foreach (int bonus in hoopBonus)
                count += bonus;
            return count;
        }
    }

    /// <summary>
    /// Kept within 0 to 100, so a rise ends exactly on 100 and a drain exactly on 0.
    /// </summary>
    public float Energy
    {
        get { return _energy; }
        set
        {
            _energy = Mathf.Clamp(value, 0, 100);
            if (_energyBar != null)
                _energyBar.SetProgress(_energy / 100);
        }
    }

    public int ScoreFactor
    {
        get { return _scoreFactor; }
        set
        {
            _scoreFactor = value;
            if (_energyBar != null)
                _energyBar.SetText("x" + _scoreFactor.ToString());
        }
    }

    public bool EnergyBonus
    {
        get { return _energyBonus; }
        set
        {
            _energyBonus = value;
            if (_energyBar != null)
                _energyBar.SetStatus(_energyBonus);
        }
    }

    public void Reset()
    {
        Score = 0;
        Goals = 0;
        Shots = 0;
        ClearGoals = 0;
        ClearCombs = 0;
        HoopGoals = 0;
        MaxCombs = 0;
        hoopBonus = new int[5];
        Energy = 0;
        ScoreFactor = 1;
        EnergyBonus = false;
    }

    public void InitBall()
    {
        shootor._player = this;
        shootor.Init();
    }

    public void ClearBalls()
    {
        shootor.ClearBalls();
    }

    public void ResetBallPos()
    {
        shootor.ResetPos();
    }

    public void ResetBallPos(ShootPoint pos)
    {
        shootor.ResetPos(pos);
    }

    public void ResetBallPos(ShootPoint pos, PositionDirection dir)
    {
        shootor.ResetPos(pos, dir);
    }
}
