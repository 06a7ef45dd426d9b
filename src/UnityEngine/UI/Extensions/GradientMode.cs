/*
 * Two enums naming gradient directions and coordinate modes; explicit numbers keep each member's
 * value fixed even if members are reordered.
 */
namespace UnityEngine.UI.Extensions {
    /// <summary>
    /// Gradient dir.
    /// </summary>
    public enum GradientDir
    {
        Vertical = 0,
        Horizontal = 1,
        DiagonalLeftTopToRightBottom = 2,
        DiagonalRightTopToLeftBottom = 3,
    }

    /// <summary>
    /// 顏色坐標計算模式
    /// </summary>
    public enum GradientMode
    {
        Global = 0,
        Local = 1,
    }
}
