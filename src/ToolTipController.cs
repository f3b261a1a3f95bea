/*
 * Shows a tooltip sprite for a countdown set from outside. While m_TipEnable is true and m_Time is
 * at least 3, the sprite is opaque. Between 3 and 0 it blinks. Once time runs out, it clears
 * m_TipEnable and stays transparent.
 */
using UnityEngine;

public class ToolTipController : MonoBehaviour {
	private tk2dSprite m_Sprite;
	public float m_Time;
	public bool m_TipEnable;
	private int m_FlashDir;

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		m_Time -= Time.deltaTime;
		ControlTip();
	}

	void ControlTip() {
		if(m_TipEnable) {
			if(m_Time >= 3.0f) {
				Color sc = m_Sprite.color;
				sc.a = 1.0f;
				m_Sprite.color = sc;
			} else if(m_Time < 3.0f && m_Time > 0.0f) {
				if(m_FlashDir == 0) {
					Color sc = m_Sprite.color;
					// Steps are 0.2 per frame, so a fade from 1 to 0 takes 5 frames before the
					// direction flips.
					sc.a -= 0.2f;
					if(sc.a <= 0.0f) {
						sc.a = 0.0f;
						m_FlashDir = 1;
					}
					m_Sprite.color = sc;
				} else {
					Color sc = m_Sprite.color;
					
					sc.a += 0.2f;
					if(sc.a > 1.0f) {
						sc.a = 1.0f;
						m_FlashDir = 0;
					}
					m_Sprite.color = sc;
				}
			} else {
				m_TipEnable = false;
				Color sc = m_Sprite.color;
				sc.a = 0.0f;
				m_Sprite.color = sc;
			}
		} else {
			Color sc = m_Sprite.color;
			sc.a = 0.0f;
			m_Sprite.color = sc;
		}
	}
}
