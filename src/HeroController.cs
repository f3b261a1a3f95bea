using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The team leader in the battle scene. At the start it takes the equipped hero and that hero's Hp
/// and Speed for its level; m_Team names the objects of the heroes who joined.
/// </summary>
public class HeroController : MonoBehaviour
{
	public string m_HeroID;
	public float m_Hp;
	public float m_CurrentHp;
	public tk2dUIProgressBar m_BloodBar;
	public string m_Direction = "Down";
	public string m_CurrentDirection = "Down";
	public float m_Speed;
	public float m_TeamSpeed;
	public List<string> m_Team = new List<string>();

	void Start()
	{
		m_HeroID = GameController.m_HeroID;
		string level = GameController.m_HtHeroInfo["Level_" + m_HeroID + "_" + GameController.m_HeroLevel["HeroLevel" + m_HeroID]].ToString();
		m_Hp = float.Parse(GameController.m_HtHeroInfo["Hp_" + m_HeroID + "_" + level].ToString());
		m_CurrentHp = m_Hp;
		m_Speed = float.Parse(GameController.m_HtHeroInfo["Speed_" + m_HeroID + "_" + level].ToString());
		m_TeamSpeed = m_Speed;
	}
}
