/*
 * Declares the enums shared across game modes, menus, money and tasks, plus one serializable
 * struct for a shot position.
 */
using UnityEngine;
using System;

#region Enums

public enum CSStatus {
    NONE,               // 未报名
    QUARTERFINAL,       // 八进四
    SEMIFINAL,          // 四进二
    FINAL,              // 决赛
    END                 // 赛事结束
}

public enum ChallengeState {
    NEW,        // 最新的关卡
    CONTINUE,   // 未通过的关卡
    SUCCESS,    // 已通关
    FAILED      // 失败
}

/// <summary>
/// None is -1, so NewGuide is 0 and the others count up from there.
/// </summary>
public enum ControllerMode {
    None = -1,
    NewGuide, 
    Classic,
    Tourament,
    Single
}

public enum GameModel {
    NONE,
    TIME,
    COUNT
}

public enum GameType {
    CLASSIC,       // 经典模式
    SINGLE,         // 单人模式
    OLYMPIC,        // 奥运会
    DAILY
}

public enum GoalType {
    NORMAL,         // 一般得分
    CLEAR,          // 擦框得分
    HOOP
}

public enum HoopBonusType {
    NONE,
    SCORE,
    BALL,
    TIME
}

public enum MenuType {
    Main,
    Missions,
    CSMath,
    ClassicSelect,
    SinglePalyer
}

/// <summary>
/// Coin is 0 and Cash is 1, following None at -1.
/// </summary>
public enum MoneyType {
    None = -1,
    Coin,
    Cash
}
					
public enum PositionDirection {
    CENTER,
    LEFT,
    RIGHT
}

public enum ShootorType {
    PLAYER,         // 玩家
    COMPETITOR      // 对手
}

/// <summary>
/// NONE is -1, so CHALLENGE through THREE_POINT are 0 to 5. SinglePlayerPage casts those integers
/// to look up records and pick scenes, so reordering changes what each button loads.
/// </summary>
public enum SingleType {
    NONE = -1,
    CHALLENGE,          // 挑战赛
    ARCADE,             // 经典模式
    TIME_ATTACK,        
    NOT_MISS,
    FREE_THROW,
    THREE_POINT
}

public enum TaskBonusType {
    None = -1,
    Coin,
    Cash,
    Xp
}

/// <summary>
/// None is 0 here, so the target types start at 1.
/// </summary>
public enum TaskTargetType {
    None = 0,
    ScoreAtLeast,
    ScoreExactly,
    GoalsAtLeast,
    ClearGoalsAtLeast,
    HoopGoals,
    MaxCombos,
    ClearCombos,
    Bonus,
    Bonus_2P,
    Bonus_4P,
    Bonus_6P,
    Bonus_Ball,
    Bonus_Time,
    FailedShots
}

#endregion

#region Structs
/// <summary>
/// Serializable so Unity can store the struct and show it inside serialized fields.
/// </summary>
[Serializable]
public struct ShootPoint {
    public float angle;
    public float z;
}
#endregion
