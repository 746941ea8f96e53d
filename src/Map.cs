using System.Collections;
using UnityEngine;
/// <summary>
/// 地图颜色调整
/// </summary>
public class Map : MonoBehaviour
{
    public static Map instance;
    void Awake()
    {
        instance = this;
    }
    public void SetBgColor(Color c)
    {
        // Every child must have a SpriteRenderer, or this throws.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().color = c;
        }
        // 调用协程 (white is what Restore sets, so it starts no further restore)
        if (c != Color.white)
            StartCoroutine(Restore());
    }
    /// <summary>
    /// 恢复背景颜色协程
    /// </summary>
    IEnumerator Restore()
    {
        // The background returns to white 2 seconds after a color is set.
        yield return new WaitForSeconds(2f);
        SetBgColor(Color.white);
    }
}
