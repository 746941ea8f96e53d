using UnityEngine;
/// <summary>
/// 关卡UI
/// </summary>
public class Level
{
    /// <summary>
    /// id
    /// </summary>
    public string id;
    /// <summary>
    /// name
    /// </summary>
    public string name;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool unlock;
}
