/*
 * A character slot controlled by AVG_v2. Each frame it blends the image colour between the
 * manager's noTalking and Talking colours by TalkingV, raising it while Talking is set and
 * lowering it otherwise, and hides the image while Hiding. It plays entry and exit animations and
 * swaps sprites loaded by data path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
public class Actor2 : MonoBehaviour
{
    public Image img;
    public float MoveSpeed = 10f;

    static AVG_v2 avg_m;
    /// <summary>
    /// Finds the scene's AVG_v2 on first use and caches it in a static field that all actors share.
    /// </summary>
    static AVG_v2 avg
    {
        get
        {
            if (avg_m == null)
                avg_m = FindObjectOfType<AVG_v2>();
            return avg_m;
       }
    }
    public GameObject TargetToGo;

    /// <summary>
    /// Hides the inherited Object.name; AVG_v2 reads and renames actors only through this field.
    /// </summary>
    public string name = "?";
    [Range(0, 1)]
    public float TalkingV;
    public bool Talking;
    public bool Hiding;
    public Animator animator;
    public float SpeakColorSpeed = 10;
    public string AdmissionAnimation, WithdrewAnimation;
    public Text DataPathShower;
    public exUIFlippable Flippable;
    void Start()
    {
        if(DataPathShower)
            DataPathShower.enabled = false;
    }

    void Update()
    {
        if (!Hiding)
        {
            img.enabled = true;
            img.color = Color.Lerp(avg.noTalking, avg.Talking, TalkingV);
            switch (Talking)
            {
                default:
                    TalkingV -= t.delta* SpeakColorSpeed;
                    break;
                case true:
                    TalkingV += t.delta* SpeakColorSpeed;
                    break;
            }

           
        }
        else
        {
            img.enabled = false;
        }
        TalkingV = vc.Lock01(TalkingV);
    }

    public void Admission()
    {
        animator.Play(AdmissionAnimation);
    }
    public void Withdrew()
    {
        animator.Play(WithdrewAnimation);
    }
    public bool isStaying()
    {
        // True while the base layer's current state is "Stay"; AVG_v2.WaitMoving checks this for
        // each slot.
        return animator.GetCurrentAnimatorStateInfo(0).IsName("Stay");
    }
    public void SetSprite(string data_path)
    {
        img.sprite = data.GetData<Sprite>(data_path);
        // Falls back to the manager's DefaltActorImage when the path gives no sprite, then
        // SetNativeSize sizes the image to that sprite.
        if (!img.sprite)
            img.sprite = avg.DefaltActorImage;
        
        img.SetNativeSize();

        DataPathShower.text = data_path;
    }
}
