/*
 * Drives an overlay image that scales from BiggestScale toward a set scale and later grows back
 * before hiding. SetData parses a comma-separated speed, target scale and delay, and feeds the
 * first two to the attached ScaleAnimation. It also arms a non-auto-refreshing timer with the
 * delay. When that timer fires, Back sets the target back to BiggestScale and disables the image
 * once the scale reaches it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Skill_BlackView : DALLETROBase
{
    public Image image;
    ScaleAnimation aScaleAnimation;
    Trigger.Time back;
    public static Vector2 BiggestScale = new Vector2(20, 20);
    public void SetData(string line)
    {
        image.enabled = true;
        aScaleAnimation = GetComponent<ScaleAnimation>();
        // Needs three numeric fields, e.g. "80,1,3": speed 80, target scale 1 with z kept at 1,
        // and a return after 3 seconds. float.Parse throws on a missing or non-numeric field.
        string[] argz = line.Split(',');
        float speed= float.Parse(argz[0]);
        float scale = float.Parse(argz[1]);
        float time= float.Parse(argz[2]);
        aScaleAnimation.ScaleSpeed = speed;
        aScaleAnimation.TargetScale = new Vector3(scale, scale, 1);
        back = new Trigger.Time() { Cycle = time, NoFirst=true,AutoRefresh=false };
        back.RefreshTrigger();
    }
    void Start()
    {
        image.enabled = true;
        transform.localScale = new Vector3(BiggestScale.x, BiggestScale.y, 1);
    }
    IEnumerator Back()
    {
        aScaleAnimation.TargetScale = new Vector3(BiggestScale.x, BiggestScale.y, 1);
        // Polls every half second using exact Vector3 equality, so the image hides only once
        // ScaleAnimation lands exactly on BiggestScale.
        while (aScaleAnimation.TargetScale != aScaleAnimation.transform.localScale)
        {
            yield return new WaitForSeconds(0.5f);
        }
        image.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        // back is only created in SetData, so that call must come before an enabled image reaches
        // this check.
        if (image.enabled){
            if (back.Trigger())
            { 
                StartCoroutine(Back());
            }
        }
        
        
    }
}
