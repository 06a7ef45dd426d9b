using System;
using UnityEngine.UI;
using UnityEngine;
using GARRITIX;
namespace GARRITIX
{
    /// <summary>
    /// 一般材質球使用的Shader
    /// </summary>
    [System.Serializable]
    public enum CommonShaderProperties
    {
        /// <summary>
        /// 材質球的顏色貼圖
        /// </summary>
        _MainTex,
        /// <summary>
        /// 材質球的凹凸貼圖
        /// </summary>
        _BumpMap,
        /// <summary>
        /// 立方體貼圖
        /// </summary>
        _Cube,
        /// <summary>
        /// 材質球的採像貼圖
        /// </summary>
        _DecalTex,
        /// <summary>
        /// 材質球的細節貼圖
        /// </summary>
        _Detail,
        /// <summary>
        /// 材質球的立體凹凸貼圖
        /// </summary>
        _ParallaxMap,
        /// <summary>
        /// 其他
        /// </summary>
        Other
    }
}
