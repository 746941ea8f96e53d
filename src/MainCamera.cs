/*
 * Each fixed step runs a set order of steps. First it keeps the hero within 4 units of the
 * camera's x and pins the camera's y to 0. Then it clamps the camera x to between -1.5 and 17.
 * Last, when isFollow is set, it eases the camera toward a point distance units to the right of
 * the hero. Shake runs a DOTween position shake.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 摄像机跟随
/// </summary>
public class MainCamera : MonoBehaviour
{
    // 静态对象
    public static MainCamera instance;

    /// <summary>
    /// Start fills the target field from the object tagged Hero.
    /// </summary>
    Transform target;
    Transform _camera;
    /// <summary>
    /// x坐标偏离值
    /// </summary>
    private float distance = 1;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // 把人物赋给目标
        target = GameObject.FindGameObjectWithTag(Tags.Hero).transform;
        // 把摄像机的变化赋给摄像机
        _camera = transform;
        // 指定摄像机位置
        _camera.position = new Vector3(0f, 0f, -10f);
    }
    /// <summary>
    /// 受伤摄像机抖动
    /// </summary>
    public void Shake()
    {
        // 0.5秒
        _camera.DOShakePosition(0.5f, 0.2f, 10, 90f, false);
    }
    /// <summary>
    /// 固定帧更新摄像机位置
    /// </summary>
    void FixedUpdate()
    {
        // v holds the camera position before this step's clamps, and the y=0 line reuses its x and
        // z.
        var v = _camera.position;
        var t = target.position;
        // 角色不能超出摄像机左右4个单位
        if (target.position.x < _camera.position.x - 4.0f)
        {
            // Example: with the camera at x=5, a hero at 0.5 is moved to 1.
            target.localPosition = new Vector3(_camera.position.x - 4.0f, t.y, t.z);
        }
        else if (target.position.x > _camera.position.x + 4.0f)
        {
            target.localPosition = new Vector3(_camera.position.x + 4.0f, t.y, t.z);
        }
        // 摄像机的移动受角色约束
        _camera.position = new Vector3(v.x, 0, v.z);
        // 实现关卡地图从起点到终点功能
        if (transform.position.x < -1.5f)
        {
            // Clamps the camera's left bound. transform is the same object as _camera.
            _camera.localPosition = new Vector3(-1.5f, 0, v.z);
        }
        else if (_camera.position.x > 17.0f)
        {
            _camera.localPosition = new Vector3(17.0f, 0, v.z);
        }
        
            // 摄像机固定不动
            if (!isFollow) return;
            // 如果角色超过摄像机左侧偏离位置
            if (target.position.x > _camera.position.x - distance)
            {
            // 平滑跟随角色
            var x = Mathf.SmoothDamp(_camera.position.x, target.position.x + distance, ref smoothSpeed, 0.4f);
            // Because the range clamp runs before this step, easing can leave x beyond 17 until
            // the next fixed step clamps it.
            var s = _camera.position;
                _camera.localPosition = new Vector3(x, s.y, s.z);
            }
        
    }
    /// <summary>
    /// 摄像机是否跟随
    /// </summary>
    public bool isFollow = true;
    /// <summary>
    /// SmoothDamp stores its current speed here through ref, and 150 is used as that speed on the
    /// first call.
    /// </summary>
    private float smoothSpeed = 150f;
}
