/*
 * Limits this Image's clickable area to the shape of a PolygonCollider2D on the same object. Unity
 * asks IsRaycastLocationValid for each raycast, and the answer comes from ContainsPoint.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 图片不规则区域
/// </summary>
public class ImagePlus : Image
{
    private PolygonCollider2D polygonCollider;

    private void Awake()
    {
        polygonCollider = GetComponent<PolygonCollider2D>();
    }
    /// <summary>
    /// 判断是否在该区域内
    /// </summary>
    /// <returns></returns>
    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return ContainsPoint(polygonCollider.points, sp);
    }
    /// <summary>
    /// 主逻辑
    /// </summary>
    bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
    {
        var j = polyPoints.Length - 1;
        var inside = false;
        for (int i = 0; i < polyPoints.Length; i++)
        {
            // Each vertex is shifted by the transform's world position before testing.
            polyPoints[i].x += transform.position.x;
            polyPoints[i].y += transform.position.y;
        }
        for (int i = 0; i < polyPoints.Length; i++)
        {
            // This is an even-odd ray test: each edge crossing a ray to the right of p flips
            // inside. For the square (-1,-1)..(1,1) and p=(0,0), only the edge x=1 is crossed, so
            // the result is true. Horizontal edges fail the y test, so they never divide by zero.
            if (((polyPoints[i].y <= p.y && p.y < polyPoints[j].y) ||
                    (polyPoints[j].y <= p.y && p.y < polyPoints[i].y)) &&
                    (p.x < (polyPoints[j].x - polyPoints[i].x) * (p.y - polyPoints[i].y) / (polyPoints[j].y - polyPoints[i].y) + polyPoints[i].x))
                inside = !inside;
            j = i;
        }
        return inside;
    }
}
