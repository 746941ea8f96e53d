using UnityEngine;
/// <summary>
/// CG36 关卡UI
/// </summary>
public class Level
{
    /// <summary>
    /// 1id
    /// </summary>
    public string id;
    /// <summary>
    /// 2name
    /// </summary>
    public string name;

    /// <summary>
    /// 3是否解锁
    /// </summary>
    public bool unlock;
}
