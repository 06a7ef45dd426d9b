using UnityEngine;
/// <summary>
/// GUI控制
/// </summary>
public class dalletroGUI : DALLETROBase
{
    #region 寫給unity的
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Unity原生的OnGUI
    /// </summary>
    public void OnGUI()
    {
    }
    #endregion
    /// <summary>
    /// 讀寫內TA內的文字，如果不想刪除字體
    /// </summary>
    /// <param name="Text">你要在TA輸入什麼文字同時讀取出輸入的結果</param>
    public void TextArea_ReadWrite(ref string Text)
    {
        // The caller must pass in the text from the previous frame; immediate-mode GUI keeps no
        // text of its own.
        Text = GUILayout.TextArea(Text);
    }
    /// <summary>
    /// 讀寫內TF內的文字，如果不想刪除字體
    /// </summary>
    /// <param name="Text">你要在TF輸入什麼文字同時讀取出輸入的結果</param>
    public void TextField_ReadWrite(ref string Text)
    {
        // This works the same as TextArea_ReadWrite, but the field is a single line.
        Text = GUILayout.TextField(Text);
    }
    /// <summary>
    /// 可面旋通的滾動條
    /// </summary>
    /// <param name="Scroll">你要同時製出的是誰</param>
    /// <param name="InsideGUIHandle">里面要顯示的GUI委派</param>
    public void ScrollBar_Controlable(ref Vector2 Scroll, System.Action InsideGUIHandle)
    {
        // The scroll position must be stored by the caller and passed back every frame, or the
        // view jumps back to the top.
        Scroll = GUILayout.BeginScrollView(Scroll);
        {
            // The delegate must draw only GUILayout controls; it runs inside the scroll view
            // group.
            InsideGUIHandle();
        }
        // Each Begin needs a matching End in the same OnGUI pass, or the layout throws.
        GUILayout.EndScrollView();
    }
    /// <summary>
    /// 垂直方向順布局
    /// </summary>
    /// <param name="InsideGUIHandle">里面要顯示的GUI委派</param>
    public void Verti(System.Action InsideGUIHandle)
    {
        // The delegate's controls are stacked top to bottom inside this group.
        GUILayout.BeginVertical();
        InsideGUIHandle();
        GUILayout.EndVertical();
    }
    /// <summary>
    /// 水平方向順布局
    /// </summary>
    /// <param name="InsideGUIHandle">里面要顯示的GUI委派</param>
    public void Hori(System.Action InsideGUIHandle)
    {
        // The delegate's controls are placed left to right inside this group.
        GUILayout.BeginHorizontal();
        InsideGUIHandle();
        GUILayout.EndHorizontal();
    }
    /// <summary>
    /// GUI數據包
    /// </summary>
    [System.Serializable]
    public class GUIData
    {
        /// <summary>
        /// 邊界
        /// </summary>
        public Rect Bounds = new Rect(0, 0, 5, 5);
        /// <summary>
        /// 內容
        /// </summary>
        public GUIContent Content = new GUIContent("Content");
        /// <summary>
        /// 以像素為計單位讀取邊界
        /// </summary>
        public Rect PixelBounds
        {
            get
            {
                // Bounds is kept in the units of measure.MaxToPixel, and this property converts it
                // to pixels both ways.
                return measure.MaxToPixel(Bounds);
            }
            set
            {
                Bounds = measure.PixelToMax(value);
            }
        }
    }
}
