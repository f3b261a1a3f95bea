using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hero who joined the team and follows the leader: its health, its bar, its heading and the
/// turns it still has to make behind the hero ahead of it.
/// </summary>
public class HeroSubController : MonoBehaviour
{
	public float m_Hp;
	public float m_CurrentHp;
	public tk2dUIProgressBar m_BloodBar;
	public string m_Direction = "Down";
	public string m_CurrentDirection = "Down";
	public List<string> m_CommandList = new List<string>();
	public float m_LastDistance;
}
