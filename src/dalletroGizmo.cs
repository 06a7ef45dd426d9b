using UnityEngine;
/// <summary>
/// Gizmo控制
/// </summary>
[ExecuteInEditMode()]
public class dalletroGizmo : DALLETROBase
{
    #region 寫給unity的
    /// <summary>
    /// 立方體尺寸
    /// </summary>
    public Vector3 size = new Vector3(0.2f, 0.2f, 0.2f);

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity原生的畫
    /// </summary>
    void OnDrawGizmos()
    {
        // ExecuteInEditMode has no effect here; OnDrawGizmos runs in the editor without it. The
        // cube is drawn at the object's position with no rotation or scale applied.
        Gizmos.DrawCube(transform.position, size);
    }
    #endregion
}
