/*
 * Plays the attack-end animation for m_EnemyID. Once m_Timer seconds have passed, it moves the
 * object to (100, 100, 100) and destroys it five seconds later.
 */
using UnityEngine;

/**
 * 炮台受击效果 飞机
 */
public class EnemyAttackEffectController : MonoBehaviour
{
    public string m_EnemyID;
    tk2dSpriteAnimator m_Sprite;
    Transform m_Transform;
    public float m_Timer = 3;

    void Start()
    {
        m_Transform = transform;
        m_Sprite = GetComponent<tk2dSpriteAnimator>();
        m_Sprite.Play("Enemy_" + m_EnemyID + "_AttackEnd");
    }

    void Update()
    {
        m_Timer -= Time.deltaTime;

        if (m_Timer <= 0)
        {
            m_Transform.position = new Vector3(100, 100, 100);
            Destroy(gameObject, 5);
        }
    }
}
