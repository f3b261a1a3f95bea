/*
 * Shows a timed sprite. When its counter reaches 180 seconds, it is moved into view with a random
 * Door sprite from 1 to 5 that differs from the current map ID. It stays for 60 seconds, blinks
 * during the last 3 and is then moved back to z 2.
 */
using UnityEngine;

/**
 * 捕鱼乐园受精灵控制
 */
public class DoorController : MonoBehaviour
{
    public float m_LiveTime;
    public tk2dSprite m_Sprite;
    public int m_FlashDir;//(0下1上)
    public float m_Time=60f;
    public string m_SpriteName;
    private float m_FlashTime=3f;

    void Start()
    {
        m_Sprite = GetComponent<tk2dSprite>();
        m_SpriteName = "Door1";
        m_LiveTime = 0;
    }

    void Update()
    {
        //受精灵随机 每180秒  随机出现一种受精灵
        m_LiveTime += Time.deltaTime;
        if (m_LiveTime >= 180 && m_LiveTime <= 180.5f)
        {
            if (m_Sprite.gameObject.transform.position.z != 0.99f)
            {
                //随机值
                int sprite = UnityEngine.Random.Range(1,6);
                // Random.Range with integers excludes 6, giving 1 to 5. A value equal to the map
                // ID moves up by one, or from 5 down to 4.
                if (sprite == int.Parse(GameController.m_MapID))
                {
                    if (sprite + 1 <= 5)
                        sprite++;
                    else
                        sprite--;
                }

                m_Sprite.gameObject.transform.position = new Vector3(0, 0, -0.99f);
                m_Time = 60;
                m_SpriteName = "Door" + sprite;
                m_FlashDir = 0;
                Color color = m_Sprite.color;
                color.a = 1;
                m_Sprite.color = color;
                m_LiveTime = 0;
            }
        }
        m_Sprite.SetSprite(m_SpriteName);
        m_Time -= Time.deltaTime;
        //受精灵消失时间不足3秒时开始闪烁
        if (m_Time <= m_FlashTime)
        {
            // Alpha steps 0.1 per frame, so one blink out and back in takes about 20 frames and
            // repeats until m_Time reaches 0.
            if (m_FlashDir == 0)//淡出
            {
                Color color = m_Sprite.color;
                color.a -= 0.1f;
                if (color.a <= 0)
                {
                    color.a = 0;
                    m_FlashDir = 1;
                }
                m_Sprite.color = color;
            }
            else
            {
                Color color = m_Sprite.color;
                color.a += 0.1f;
                if (color.a > 1)
                {
                    color.a = 1;
                    m_FlashDir = 0;
                }
                m_Sprite.color = color;
            }
        }

        if (m_Time <= 0)
        {
            this.gameObject.transform.position = new Vector3(0, 0, 2);
        }
    }
}
