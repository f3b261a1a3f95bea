/*
 * Runs a timed pickup sprite. Start shows the sprite named by m_SpriteName and finds the hero and
 * the Xcq tooltip. Each Update then counts m_Time down from 10 seconds and blinks the sprite
 * during the last 3. While that tooltip is enabled, a Coin is pulled toward the hero. The object
 * is destroyed when the timer reaches zero.
 */
using UnityEngine;

public class ToolController : MonoBehaviour {
	private tk2dSprite m_Sprite;
	private float m_Time = 10.0f;
	private float m_FlashTime = 3.0f;
	private int m_FlashDir;
	
	public string m_SpriteName;
	private GameObject m_Hero;
	private Transform  m_Xcq;
	private ToolTipController m_ToolTipController_Xcq;

	// Use this for initialization
	void  Start () {
		m_Sprite = GetComponent<tk2dSprite>();
		m_Sprite.SetSprite(m_SpriteName);
		m_Hero = GameObject.Find("Hero");
		m_Xcq = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Xcq");
		m_ToolTipController_Xcq = m_Xcq.GetComponent<ToolTipController>();
	}
	
	// Update is called once per frame
	void Update () {
		m_Time -= Time.deltaTime;

		// Alpha moves 0.1 per frame, not per second, so a fade from 1 to 0 takes 10 frames.
		// m_FlashDir flips at each end.
		if(m_Time <= m_FlashTime) {
			if(m_FlashDir == 0) {
				Color sc = m_Sprite.color;

				sc.a -= 0.1f;
				if(sc.a <= 0.0f) {
					sc.a = 0.0f;
					m_FlashDir = 1;
				}
				m_Sprite.color = sc;
			} else {
				Color sc = m_Sprite.color;
				
				sc.a += 0.1f;
				if(sc.a > 1.0f) {
					sc.a = 1.0f;
					m_FlashDir = 0;
				}
				m_Sprite.color = sc;
			}
		}
		
		if(m_SpriteName == "Coin" && m_ToolTipController_Xcq.m_TipEnable) {
			// Moves at most 8 units per second toward the hero, so it stops on the hero rather
			// than overshooting.
			transform.position = Vector3.MoveTowards(m_Sprite.transform.position, m_Hero.transform.position, Time.deltaTime * 8.0f);
		}

		if(m_Time <= 0.0f) {
			Destroy(this.gameObject);
		}
	}
}
