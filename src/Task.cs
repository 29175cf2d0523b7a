using UnityEngine;
using System.Collections.Generic;
using System;

    /// <summary>
    /// Registers its profile under sibling order + 1, so ids start at 1. Outside the editor the
    /// object is destroyed after registering, and the profile lives on in the static dictionary.
    /// </summary>
    public class Task : MonoBehaviour
    {
        public TaskProfile profile;
        public static Dictionary<int,TaskProfile> all = new Dictionary<int, TaskProfile>();
        void Awake ()
		{
			profile.id = transform.GetSiblingIndex() + 1;

			// The first registration for an id wins, and later duplicates are ignored.
			if (!all.ContainsKey (profile.id))
			{
				all.Add (profile.id, profile);
			}

			if (!Application.isEditor)
			{
				Destroy (this.gameObject);
			}
		}
    }

    [Serializable]
    public class TaskProfile
    {
        public static TaskProfile main;

        public int taskID;
        public int id;
        public TaskTargetType targetType;
        public int target;
        public SingleType singleType = SingleType.NONE;

        public TaskBonusType bonusType = TaskBonusType.None;
        public int bonusCount;
        public int skipCost;

        /// <summary>
        /// Shallow copy; taskID −1 marks the clone.
        /// </summary>
        public TaskProfile GetClone()
        {
            TaskProfile t = (TaskProfile)MemberwiseClone();
            t.taskID = -1;

            return t;
        }

		/// <summary>
		/// Stored per id as "True" or "False". A missing key reads as false, and Boolean.Parse
		/// throws on any other text.
		/// </summary>
		public bool Finished
		{
			get
			{
				string b = PlayerPrefs.GetString ("Mission_" + id.ToString () , "false");
				return Boolean.Parse(b);
			}
			set
			{
				PlayerPrefs.SetString ("Mission_" + id.ToString () ,value.ToString());
			}
		}

		/// <summary>
		/// Kept under a separate key from Finished. It marks the mission as claimed or skipped.
		/// </summary>
		public bool GetBonus
		{
			get
			{
				string b = PlayerPrefs.GetString ("Mission_GetBonus_" + id.ToString () , "false");
				return Boolean.Parse(b);
			}
			set
			{
				PlayerPrefs.SetString ("Mission_GetBonus_" + id.ToString () ,value.ToString());
			}
		}

		/// <summary>
		/// The target number is wrapped in a color tag. An unmatched target type gives no prefix,
		/// and NONE adds no mode suffix.
		/// </summary>
		public string Describe()
		{
			string s = string.Empty;

			string t =  " <color=#c3ff55>" + target.ToString() + "</color> ";

			switch (targetType)
			{
		case TaskTargetType.ScoreAtLeast:
			s += "SCORE AT LEAST" + t + "POINTS";
			break;
		case TaskTargetType.ScoreExactly:
			s += "EXACTLY SCORE" + t + "POINTS";
			break;

		case TaskTargetType.Bonus:
			s += "GET ANY BONUS" + t + "TIMES";
			break;
		case TaskTargetType.Bonus_2P:
			s += "COLLECT +2P BONUS" + t + "TIMES";
			break;
		case TaskTargetType.Bonus_4P:
			s += "COLLECT +4P BONUS" + t + "TIMES";
			break;
		case TaskTargetType.Bonus_6P:
			s += "COLLECT +6P BONUS" + t + "TIMES";
			break;
		case TaskTargetType.Bonus_Ball:
			s += "COLLECT BALL BONUS" + t + "TIMES";
			break;
		case TaskTargetType.Bonus_Time:
			s += "COLLECT TIME BONUS" + t + "TIMES";
			break;

		case TaskTargetType.GoalsAtLeast:
			s += "GOALS AT LEAST" + t + "TIMES";
			break;
		case TaskTargetType.ClearGoalsAtLeast:
			s += "CLEAR GOALS AT LEAST" + t + "TIMES";
			break;
		case TaskTargetType.HoopGoals:
			s += "HIT HOOP & GOALS" + t + "TIMES";
			break;

		case TaskTargetType.MaxCombos:
			s += "GOALS MORE THAN" + t + "COMBOS";
			break;
		case TaskTargetType.ClearCombos:
			s += "CLEAR GOALS MORE THAN" + t + "COMBOS";
			break;

		case TaskTargetType.FailedShots:
			s += "FAILED SHOOT NOT MORE THAN" + t + "TIMES";
			break;

		default:
			break;
			}

			switch (singleType)
			{
			case SingleType.CHALLENGE:
				s += " IN CHALLENGE MODE";
				break;
			case SingleType.ARCADE:
				s += " IN ARCADE MODE";
				break;
			case SingleType.TIME_ATTACK:
				s += " IN TIME ATTACK MODE";
				break;
			case SingleType.NOT_MISS:
				s += " IN NOT MISS MODE";
				break;
			case SingleType.FREE_THROW:
				s += " IN FREE THROW MODE";
				break;
			case SingleType.THREE_POINT:
				s += " IN THREE POINT MODE";
				break;
			default:
				break;
			}

			return s;
		}
    }
