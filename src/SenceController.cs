using UnityEngine;

/// <summary>
/// The battle scene's score keeper on the Main Camera: the score and kills of this battle, and the
/// gems the next revive costs, 1 at each battle's start and doubled by each revive.
/// </summary>
public class SenceController : MonoBehaviour
{
	public int m_Score;
	public int m_Kill;
	public static int reLiveNum = 1;

	void Start()
	{
		reLiveNum = 1;
	}

	/// <summary>Plays the music again, as after a revive.</summary>
	public static void ResumeMusic()
	{
		GameController.m_Audio.GetComponent<AudioSource>().Play();
	}
}
