using UnityEngine;

/// <summary>
/// Keeps the enemy's HP bar (set by EnemyAI2D) on screen over the enemy.
/// </summary>
public class BarFollow : MonoBehaviour
{
    public RectTransform rectTrans;

    void Update()
    {
        rectTrans.position = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 1f, 0));
    }
}
