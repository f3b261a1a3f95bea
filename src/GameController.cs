using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// The game's state: the tables of heroes, tools, mission tasks and achievements from
/// Resources/Data, and the user's record. The tables and the record are loaded on first use, by
/// whichever script touches them first. The component sits on the Loading scene's Music object,
/// which it keeps across scenes as m_Audio.
/// </summary>
public class GameController : MonoBehaviour
{
	public static DataTable m_HeroInfo;
	public static DataTable m_ToolInfo;
	public static DataTable m_MissionSub;
	public static DataTable m_Achieve;
	/// <summary>The user's record: one row, a column for each saved value.</summary>
	public static DataTable m_UserInfo;

	/// <summary>Every cell of m_HeroInfo under "Column_hero_level", e.g. "Speed_3_2".</summary>
	public static Hashtable m_HtHeroInfo;
	public static Hashtable m_HeroLevel;
	public static Hashtable m_HeroUnLock;
	public static Hashtable m_ToolLevel;
	public static Hashtable m_ToolUnLock;
	public static Hashtable m_AchieveKill;

	public static GameObject m_Audio;

	// The record's values. Each is saved in the column named after the field, without "m_" and
	// with a capital first letter (m_CoinNum is "CoinNum", musicVolume is "MusicVolume").
	public static string isNewUser;
	public static string IsShowKeyButton;
	public static float musicVolume;
	public static float effectVolume;
	public static int m_CoinNum;
	public static int m_GemNum;
	public static float m_Pay;
	public static string m_HeroID;
	public static string m_NickName;
	public static string m_Imei;
	public static string m_RegTime;
	public static string m_Ver;
	public static string m_TerminalCode;
	public static string m_MapID;
	public static string m_CurrentMission;
	public static int m_ChallengeMode;
	public static int m_TopScore;
	public static int m_PlayTimes;

	public static int m_KillSum;
	public static int m_CoinSum;
	public static int m_ToolSum;
	public static int m_SkipNum;
	public static int m_SingleScore;
	public static int m_AchieveReLive;
	public static int m_XlbSum;
	public static int m_XcqCoinSum;
	public static int m_KillZZGSum;
	public static int m_BoomKillSum;
	public static int m_GtdpSum;
	public static float m_RoundTime;
	public static int m_KillMap1Sum;
	public static int m_Coins2Sum;
	public static int m_KillMap2Sum;
	public static int m_BingKillSum;
	public static int m_DlwKillSum;
	public static int m_SjKillSum;
	public static int m_KillMap4Sum;
	public static int m_LbxKillSum;
	public static int m_QtzKillUfoSum;
	public static int m_KillMap3Sum;
	public static int m_LblXcqSum;
	public static int m_KillMap1Sum2;
	public static int m_HlwKillSum;
	public static int m_BoomKillSum2;
	public static int m_SbKillJzsSum;
	public static int m_AchieveKillSum;
	public static int m_ScoreSum;
	public static float m_GameTime;

	/// <summary>
	/// What each task counts, by task ID (entry 0 is task 1), as initTaskInfo shows it. Task 4
	/// counts the unlocked heroes.
	/// </summary>
	private static readonly string[] taskCounters = {
		"m_KillSum", "m_CoinSum", "m_ToolSum", null, "m_SkipNum", "m_KillSum", "m_SingleScore", "m_AchieveReLive",
		"m_XlbSum", "m_XcqCoinSum", "m_KillZZGSum", "m_BoomKillSum", "m_GtdpSum", "m_RoundTime", "m_KillMap1Sum",
		"m_Coins2Sum", "m_KillMap2Sum", "m_BingKillSum", "m_DlwKillSum", "m_SjKillSum", "m_KillMap4Sum", "m_LbxKillSum",
		"m_QtzKillUfoSum", "m_KillMap3Sum", "m_LblXcqSum", "m_KillMap1Sum2", "m_HlwKillSum", "m_SingleScore",
		"m_BoomKillSum2", "m_SbKillJzsSum" };

	/// <summary>
	/// What each achievement group counts from group 5 on, as chengjiuInitListItemInfo shows it.
	/// Groups 0 to 4 count their own AchieveKill key for each level; group 6 counts the unlocked
	/// heroes.
	/// </summary>
	private static readonly string[] achieveCounters = {
		"m_AchieveKillSum", null, "m_CoinSum", "m_AchieveReLive", "m_ToolSum", "m_ScoreSum", "m_GameTime" };

	/// <summary>Record columns that hold a table entry: a key of a hashtable, or a task or achievement state by ID.</summary>
	private static readonly Regex numbered = new Regex("^(HeroLevel|HeroUnLock|ToolLevel|ToolUnLock|AchieveKill|MissionSub|Achieve)([0-9]+)$");

	static GameController()
	{
		Load();
	}

	void Awake()
	{
		m_Audio = gameObject;
		DontDestroyOnLoad(gameObject);
	}

	private static string RecordPath
	{
		get { return Path.Combine(Application.persistentDataPath, "UserInfo.csv"); }
	}

	/// <summary>Loads the tables, then the user's record: the new-user defaults, overlaid with the saved record where there is one.</summary>
	internal static void Load()
	{
		m_HeroInfo = LoadTable("HeroInfo");
		m_ToolInfo = LoadTable("ToolInfo");
		m_MissionSub = LoadTable("MissionSub");
		m_Achieve = LoadTable("Achieve");
		m_HtHeroInfo = new Hashtable();
		for (int row = 0; row < m_HeroInfo.Rows.Count; row++)
		{
			foreach (DataColumn column in m_HeroInfo.Columns)
			{
				m_HtHeroInfo[column.ColumnName + "_" + row / 4 + "_" + row % 4] = m_HeroInfo.Rows[row][column];
			}
		}

		m_UserInfo = new DataTable("UserInfo");
		m_UserInfo.Rows.Add(m_UserInfo.NewRow());
		ReadRecord(((TextAsset)Resources.Load("Data/UserInfo")).text);
		if (File.Exists(RecordPath))
		{
			ReadRecord(File.ReadAllText(RecordPath));
		}

		m_HeroLevel = new Hashtable();
		m_HeroUnLock = new Hashtable();
		m_ToolLevel = new Hashtable();
		m_ToolUnLock = new Hashtable();
		m_AchieveKill = new Hashtable();
		foreach (DataColumn column in m_UserInfo.Columns)
		{
			string value = m_UserInfo.Rows[0][column].ToString();
			Match entry = numbered.Match(column.ColumnName);
			if (!entry.Success)
			{
				FieldInfo field = RecordFields().FirstOrDefault(f => ColumnName(f) == column.ColumnName);
				if (field != null)
				{
					field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			else if (entry.Groups[1].Value == "MissionSub")
			{
				m_MissionSub.Select("ID=" + entry.Groups[2].Value)[0]["State"] = value;
			}
			else if (entry.Groups[1].Value == "Achieve")
			{
				m_Achieve.Select("ID=" + entry.Groups[2].Value)[0]["State"] = value;
			}
			else
			{
				Hashtables()[entry.Groups[1].Value][column.ColumnName] = value;
			}
		}
	}

	/// <summary>A comma-separated table with a header line; every column holds text but ID, which holds whole numbers.</summary>
	private static DataTable LoadTable(string name)
	{
		string[] lines = ((TextAsset)Resources.Load("Data/" + name)).text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
		DataTable table = new DataTable(name);
		foreach (string header in lines[0].Split(','))
		{
			table.Columns.Add(header, header == "ID" ? typeof(int) : typeof(string));
		}
		foreach (string line in lines.Skip(1))
		{
			table.Rows.Add(line.Split(','));
		}
		return table;
	}

	/// <summary>Lines of "column,value" into the record's row.</summary>
	private static void ReadRecord(string text)
	{
		foreach (string line in text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains(",")))
		{
			int comma = line.IndexOf(',');
			SetRecord(line.Substring(0, comma), line.Substring(comma + 1));
		}
	}

	private static void SetRecord(string column, string value)
	{
		if (!m_UserInfo.Columns.Contains(column))
		{
			m_UserInfo.Columns.Add(column);
		}
		m_UserInfo.Rows[0][column] = value;
	}

	private static IEnumerable<FieldInfo> RecordFields()
	{
		return typeof(GameController).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.FieldType == typeof(string) || f.FieldType == typeof(int) || f.FieldType == typeof(float));
	}

	private static string ColumnName(FieldInfo field)
	{
		string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
		return char.ToUpperInvariant(name[0]) + name.Substring(1);
	}

	private static Dictionary<string, Hashtable> Hashtables()
	{
		return new Dictionary<string, Hashtable> {
			{ "HeroLevel", m_HeroLevel }, { "HeroUnLock", m_HeroUnLock }, { "ToolLevel", m_ToolLevel },
			{ "ToolUnLock", m_ToolUnLock }, { "AchieveKill", m_AchieveKill } };
	}

	/// <summary>Writes the whole record, the hashtables and the task and achievement states to the data folder.</summary>
	public static void SaveUserInfo()
	{
		foreach (FieldInfo field in RecordFields())
		{
			SetRecord(ColumnName(field), Convert.ToString(field.GetValue(null), CultureInfo.InvariantCulture));
		}
		foreach (Hashtable table in Hashtables().Values)
		{
			foreach (DictionaryEntry entry in table)
			{
				SetRecord(entry.Key.ToString(), entry.Value.ToString());
			}
		}
		foreach (DataRow row in m_MissionSub.Rows)
		{
			SetRecord("MissionSub" + row["ID"], row["State"].ToString());
		}
		foreach (DataRow row in m_Achieve.Rows)
		{
			SetRecord("Achieve" + row["ID"], row["State"].ToString());
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(RecordPath, m_UserInfo.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "," + m_UserInfo.Rows[0][c]));
	}

	private static float Counter(string field)
	{
		return Convert.ToSingle(typeof(GameController).GetField(field).GetValue(null));
	}

	private static int UnlockedHeroes()
	{
		return m_HeroUnLock.Values.Cast<object>().Count(v => v.ToString() == "1");
	}

	/// <summary>
	/// Each open task of the current mission whose count reaches its Target is done and pays its
	/// Coin and Gem; when all three are done the next mission becomes current.
	/// </summary>
	public static void ProcessMisson()
	{
		int mission = int.Parse(m_CurrentMission);
		int done = 0;
		for (int id = mission * 3 - 2; id <= mission * 3; id++)
		{
			DataRow task = m_MissionSub.Select("ID=" + id)[0];
			float count = id == 4 ? UnlockedHeroes() : Counter(taskCounters[id - 1]);
			if (task["State"].ToString() == "0" && count >= int.Parse(task["Target"].ToString()))
			{
				m_CoinNum += int.Parse(task["Coin"].ToString());
				m_GemNum += int.Parse(task["Gem"].ToString());
				UpdateMissionSub(id.ToString(), "1");
			}
			if (task["State"].ToString() != "0")
			{
				done++;
			}
		}
		if (done == 3 && mission < m_MissionSub.Rows.Count / 3)
		{
			m_CurrentMission = (mission + 1).ToString();
		}
	}

	/// <summary>Each achievement level in progress whose group's count reaches its Target becomes claimable.</summary>
	public static void ProcessAchieve()
	{
		for (int row = 0; row < m_Achieve.Rows.Count; row++)
		{
			int group = row / 5;
			float count = group < 5 ? float.Parse(m_AchieveKill["AchieveKill" + (row + 1)].ToString())
				: group == 6 ? UnlockedHeroes() : Counter(achieveCounters[group - 5]);
			DataRow level = m_Achieve.Rows[row];
			if (level["State"].ToString() == "0" && count >= int.Parse(level["Target"].ToString()))
			{
				UpdateAchieve(level["ID"].ToString(), "1");
			}
		}
	}

	public static void AddAchieveUnLockHero()
	{
		ProcessAchieve();
	}

	public static void AddAchieveReLive()
	{
		m_AchieveReLive++;
		ProcessAchieve();
	}

	public static void AddSkipNum()
	{
		m_SkipNum++;
	}

	/// <summary>Stores a task's state in its row and in the saved record.</summary>
	public static void UpdateMissionSub(string id, string state)
	{
		m_MissionSub.Select("ID=" + id)[0]["State"] = state;
		SaveUserInfo();
	}

	/// <summary>Stores an achievement level's state in its row and in the saved record.</summary>
	public static void UpdateAchieve(string id, string state)
	{
		m_Achieve.Select("ID=" + id)[0]["State"] = state;
		SaveUserInfo();
	}
}
