using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 使一个文本的透明度和一张图片的透明度相等
/// </summary>
[ExecuteInEditMode]
public class AlphaSame : DALLETROBase
{
    public Image MockImage;
    public Text thisText;
    // Use this for initialization
    void Start()
    {
        thisText = GetComponent<Text>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate lets the text copy the alpha after Update calls have changed the image.
        thisText.color = EffectProccess.AlphaSet(thisText.color, MockImage.color.a);
    }
}
