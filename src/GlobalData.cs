/*
 * App-wide data holder reached through a static share instance. It keeps the player info,
 * challenge progress, per-mode records, money, selected ball and sound switches in PlayerPrefs. It
 * also maps level indices to entry fees, prizes and game times from inspector arrays. Record saves
 * are forwarded to the Google leaderboard through GameSDKManager.
 */
using UnityEngine;

public class PlayerInfo
{
    public string id;
    public string name;
    public int force;
}

public class ChallengeProgress
{
    public int level;
    public int score;
}
public class GlobalData : MonoBehaviour
{
    public static GlobalData share;

    /// <summary>
    /// Created in Start, so Player returns null before this object's Start has run.
    /// </summary>
    private PlayerInfo _userInfo;
    private int _gameSceneId;
    //Score Manager
    public int[] _classicEntryFee;
    public int[] _classicGameTime;
    public int[] _touramentEntryFee;
    public int[] _touramentGameTime;

    public ControllerMode _playModel = ControllerMode.None;
    public SingleType _singleType = SingleType.NONE;
    private ChallengeProgress _challengeProgress = new ChallengeProgress();

    public PlayerInfo Player
    {
        get
        {
            // The name is reread from PlayerPrefs on every access, so a rename saved elsewhere
            // shows up without resetting the object.
            if (_userInfo != null)
                _userInfo.name = PlayerPrefs.GetString("User_Name", "???");
            return _userInfo;
        }
    }

    public int GameSceneID
    {
        get { return _gameSceneId; }
        set
        {
            _gameSceneId = value;
        }
    }

    void Awake()
    {
        share = this;
    }

	void Start()
    {
        _userInfo = new PlayerInfo();
        _userInfo.id = "1111";
        _userInfo.name = PlayerPrefs.GetString("User_Name", "???"); 
        _userInfo.force = 100;
    }

    public void AddCSMatchCore()
    {
        gameObject.AddComponent<CSMatchCore>();
    }
    public void RemoveCSMatchCore()
    {
        // Destroys only the CSMatchCore that GetComponent returns first.
        Destroy(gameObject.GetComponent<CSMatchCore>());
    }

    public ChallengeProgress GetChallengeProgress()
    {
        // On first run the default progress (level 0, score 0) is written out, so both keys exist
        // afterwards.
        if (!PlayerPrefs.HasKey("CD_Level"))
        {
            SaveChallengeProgress(_challengeProgress);
            return _challengeProgress;
        }
        // The same cached object is overwritten and returned, so all callers share one instance.
        _challengeProgress.level = PlayerPrefs.GetInt("CD_Level");
        _challengeProgress.score = PlayerPrefs.GetInt("CD_Score");

        return _challengeProgress;
    }
    public void SaveChallengeProgress(ChallengeProgress data)
    {
        // Keeps a reference to the caller's object; GetChallengeProgress later overwrites its
        // fields from PlayerPrefs.
        _challengeProgress = data;
        PlayerPrefs.SetInt("CD_Level", _challengeProgress.level);         
        PlayerPrefs.SetInt("CD_Score", _challengeProgress.score);
    }

    public int GetSingleRecord(SingleType type)
    {
         string tag = string.Empty;
         switch (type)
         {
             case SingleType.CHALLENGE:
                 tag = "SR_Challenge";
                 break;
             case SingleType.ARCADE:
                 tag = "SR_Arcade";
                 break;
            case SingleType.TIME_ATTACK:
                 tag = "SR_Attack";
                 break;
            case SingleType.NOT_MISS:
                 tag="SR_NotMiss";
                 break;
            case SingleType.FREE_THROW:
                 tag = "SR_FreeThrow";
                 break;
            case SingleType.THREE_POINT:
                 tag = "SR_ThreePoint";
                 break;
         }
         // A record that was never saved reads as 0.
         return PlayerPrefs.GetInt(tag, 0);
    }

    /// <summary>
    /// Writes the record with no comparison against the stored value, then uploads it using the
    /// enum's integer value as the leaderboard index.
    /// </summary>
    public void SingleRecordFlush(SingleType type, int record)
    {
        switch (type)
        {
            case SingleType.CHALLENGE:
                PlayerPrefs.SetInt("SR_Challenge", record);
                break;
            case SingleType.ARCADE:
                PlayerPrefs.SetInt("SR_Arcade", record);
                break;
            case SingleType.TIME_ATTACK:
                PlayerPrefs.SetInt("SR_Attack", record);
                break;
            case SingleType.NOT_MISS:
                PlayerPrefs.SetInt("SR_NotMiss", record);
                break;
            case SingleType.FREE_THROW:
                PlayerPrefs.SetInt("SR_FreeThrow", record);
                break;
            case SingleType.THREE_POINT:
                PlayerPrefs.SetInt("SR_ThreePoint", record);
                break;
        }
        GameSDKManager.share.googleUploadLB(record, (int)type);
    }

    public int UsingBall
    {
        // Defaults to ball id 1, the first sibling registered by Ball.
        get { return PlayerPrefs.GetInt("Using_Ball_ID", 1); }
        set
        {
            PlayerPrefs.SetInt("Using_Ball_ID", value);
        }
    }

    public int GetClassicEntryFee(int index)
    {
        return _classicEntryFee[index];
    }

    public int GetClassicPrize(int index)
    {
        // The classic prize is twice the entry fee, so a fee of 50 pays 100; the tournament prize
        // below is four times the fee, so 50 pays 200.
        return 2 * _classicEntryFee[index];        
    }

    public int GetTouramentEntryFee(int index)
    {
        return _touramentEntryFee[index];
    }
    public int GetTouramentPrize(int index)
    {
        return 4 * _touramentEntryFee[index];
    }

    public int GetClassicGameTime(int index)
    {
        return _classicGameTime[index];
    }
    public int GetTouramentGameTime(int index)
    {
        return _touramentGameTime[index];
    }

    public int GetCurrentClassicGameTime()
    {
        // GameSceneID is one-based here, so scene 1 reads index 0; an ID of 0 or one above the
        // array length throws IndexOutOfRangeException.
        return _classicGameTime[GameSceneID-1];
    }

    public int GetCurrentTouramentGameTime()
    {
        return _touramentGameTime[GameSceneID-1];
    }

    public bool IsBMGOn()
    {
        // A missing key is written as 1, so music defaults to on; any stored value other than 1
        // counts as off.
        if (!PlayerPrefs.HasKey("Music"))
            PlayerPrefs.SetInt("Music", 1);

        if (PlayerPrefs.GetInt("Music") == 1)
            return true;
        else 
            return false;
    }

    public bool IsAudioOn()
    {
        if (!PlayerPrefs.HasKey("Audio"))
            PlayerPrefs.SetInt("Audio", 1);

        if (PlayerPrefs.GetInt("Audio") == 1)
            return true;
        else
            return false;
    }

    public void SaveBMGPrefs(int val)
    {
        PlayerPrefs.SetInt("Music", val);
    }

    public void SaveAudioPrefs(int val)
    {
        PlayerPrefs.SetInt("Audio", val);
    }

    public int GetUserMoney(MoneyType type)
    {
        // Types without a case return 0; stored balances also default to 0 before the first write.
        int val = 0;
        switch (type)
        {
            case MoneyType.Cash:
                val = PlayerPrefs.GetInt("Cash_Count", 0);
                break;
            case MoneyType.Coin:
                val = PlayerPrefs.GetInt("Coin_Count", 0);
                break;
        }
        return val;
    }

    /// <summary>
    /// A negative val spends money; the total is not clamped at zero. count + val is unchecked int
    /// arithmetic, so it wraps past int.MaxValue. Types missing from the switch read 0 and write
    /// nothing.
    /// </summary>
    public void AddUserMoney(MoneyType type, int val)
    {
        int count = GetUserMoney(type);
        switch (type)
        {
            case MoneyType.Cash:
                PlayerPrefs.SetInt("Cash_Count", count + val);
                break;
            case MoneyType.Coin:
                PlayerPrefs.SetInt("Coin_Count", count + val);
                break;
        }
    }
}
