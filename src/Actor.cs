/*
 * Eases this object toward Target's position each frame with SmoothDamp. Target starts as its own
 * transform, so it stays put until another Transform is assigned. SetImage swaps the sprite and
 * sizes the image to the texture's pixel size.
 */
using UnityEngine;
using UnityEngine.UI;
public class Actor : DALLETROBase
{
    public Transform Target;
    public float SmoothTime = 0.3f;
    Vector3 v;
    public Image aImage;

    void Start()
    {
        Target = this.transform;
    }

    void Update()
    {
        transform.position = Vector3.SmoothDamp(this.transform.position, Target.transform.position, ref v, SmoothTime);
    }
    public void SetImage(Sprite setImage)
    {
        aImage.sprite = setImage;
        aImage.rectTransform.sizeDelta=new Vector2(aImage.sprite.texture.width,aImage.sprite.texture.height);
    }
}
