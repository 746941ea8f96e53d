using UnityEngine;
/// <summary>
/// 道具管理
/// </summary>
public class ItemManager : MonoBehaviour
{
    // 静态对象
    public static ItemManager Instance;
    /// <summary>
    /// 道具数组
    /// </summary>
    public GameObject[] items;
    
    // awake初始对象
    void Awake()
    {
        // The last instance to wake becomes Instance.
        Instance = this;
    }
    void Update()
    {
        // 按下t
        if (Input.GetKeyDown(KeyCode.T))
            SpawnRandomItem(Hero2D.instance.transform.position);
    }
    /// <summary>
    /// 随机生成道具
    /// </summary>
    public void SpawnRandomItem(Vector3 pos)
    {
        // 实例化数组从0到长度随机的道具，表示该生成位置
        Instantiate(items[Random.Range(0, items.Length)], pos, Quaternion.identity);
    }
    /// <summary>
    /// 生成指定道具
    /// </summary>
    public void SpwanItem(Vector3 pos, int i)
    {
        // 实例化指定的道具，生成位置
        Instantiate(items[i], pos, Quaternion.identity);

    }
}
