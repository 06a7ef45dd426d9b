/*
 * Plays visual effects on an icon. Each one-shot effect is a prefab created under this object,
 * started on its "Play" animator state and tracked in Next. Starting a new effect through
 * PlaySomthing first destroys the current one and any cure object. Burning and poison are
 * persistent children that Stating reuses and that are shown or hidden. Enemy shots come from a
 * static pool filled by Set and drained by Get, heal shots are always newly added, and both are
 * parented to the table's transform. Several methods set a volume multiplier and play a table
 * sound first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using enu = System.Linq.Enumerable;
public class IconTouchPerformance : DALLETROBase
{
    public const float CureTime = 5;
    public GameObject ToBlock;
    public GameObject ToClean;
    public GameObject ToPurify;
    public GameObject ToReverClean;
    public GameObject ToExplosion;
    public GameObject ToPoison;
    public GameObject toChange;
    public GameObject ToIce;
    public GameObject ToBurn;
    public GameObject deBlock;
    public GameObject deBurn;
    public GameObject Cure;
    public GameObject Next;
    public GameObject NextCure;

    public SpriteRenderer image;
    public GameObject Poisoning, Burning;

    public Sprite[] iceState;

    public float AnimatoinTimeLength;
    /// <summary>
    /// Static, so every icon shares this pool and it outlives single icons until clear empties it.
    /// </summary>
    static List<GameObject> ShotPool = new List<GameObject>();
    [HideInInspector]
    public GameTable2 Table
    {
        get
        {
            return GameTable2.Table;
        }
    }
    void Start()
    {
        image = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
    }
    void PlaySomthing(GameObject ToObj)
    {
        PlaySomthing(ToObj, true);
    }

    void PlaySomthing(GameObject ToObj, bool destroy)
    {
        GoodbyeToPast();
        ShotNewObject(ToObj, destroy);
    }
    public enum ToBlockType
    {
        Wrong,
        Skill
    };
    void ShotNewObject(GameObject ToObj)
    {
        ShotNewObject(ToObj, true);
    }
    void ShotNewObject(GameObject ToObj, bool destroy)
    {
        // Copies the prefab's local position and scale so the effect keeps the same offset under
        // this icon.
        var shot = scene.AddUnder(ToObj, this.gameObject);
        shot.transform.localPosition = ToObj.transform.localPosition;
        shot.transform.localScale = ToObj.transform.localScale;
        var aAnimator = shot.GetComponent<Animator>();
        aAnimator.Play("Play");
        Next = shot;
        // Uses the current state's length to time the destroy. With destroy false, as in SetIce,
        // the effect stays until GoodbyeToPast or another effect removes it.
        AnimatoinTimeLength = aAnimator.GetCurrentAnimatorStateInfo(0).length;
        if (destroy)
            Destroy(Next, AnimatoinTimeLength);
    }
    /// <summary>
    /// Hides the renderer after sec seconds, unless it was destroyed in the meantime.
    /// </summary>
    IEnumerator CloseImage(float sec, SpriteRenderer img)
    {
        yield return new WaitForSeconds(sec);
        if(img)
            img.enabled = false;
    }
    /// <summary>
    /// Both cases play the same block sound; Wrong shows the ToReverClean effect and Skill shows
    /// ToBlock.
    /// </summary>
    public void PlayToBlock(ToBlockType toBlockType)
    {
        switch (toBlockType)
        {
            case ToBlockType.Wrong:

                sound.Volume_MultiplyType = 0.1f;
                sound.Play(Table.MakeBlock);

                PlaySomthing(ToReverClean);
                break;
            case ToBlockType.Skill:

                sound.Volume_MultiplyType = 0.1f;
                sound.Play(Table.MakeBlock);

                PlaySomthing(ToBlock);
                break;
            default:
                break;
        }
    }
    public void PlayToClean()
    {
        sound.Volume_MultiplyType = 0.1f;
        sound.Play(Table.Clean);

        PlaySomthing(ToClean);
    }
    public void PlayDeBlock()
    {
        PlaySomthing(deBlock);
    }
    public void DeBurn()
    {
        Burning.SetActive(false);
        PlaySomthing(deBurn);
    }
    public void PlayReback()
    {
        sound.Volume_MultiplyType = 0.1f;
        sound.Play(Table.AutoClean);

        PlaySomthing(ToPurify);
    }
    /// <summary>
    /// Also spawns a Cure object at the icon's position that lives CureTime seconds, unless a later
    /// GoodbyeToPast destroys it early through NextCure.
    /// </summary>
    public void PlayToPurify()
    {
        PlaySomthing(ToPurify);
        var cure = scene.Add(Cure);
        cure.transform.position = transform.position;
        cure.transform.SetParent(this.transform);
        Destroy(cure, CureTime);
        NextCure = cure;
    }

    /// <summary>
    /// True once Next has been destroyed, by its timed Destroy or by GoodbyeToPast, and also before
    /// any effect has started.
    /// </summary>
    public bool isOver()
    {
        return !Next;
    }
    protected void GoodbyeToPast()
    {
        if (Next)
        {
            Destroy(Next);
        }
        if (NextCure)
        {
            Destroy(NextCure);
        }
    }
    public void StopAll()
    {
        GoodbyeToPast();
        if (Poisoning)
        {
            Poisoning.SetActive(false);
        }
        if (Burning)
        {
            Burning.SetActive(false);
        }
    }
    /// <summary>
    /// Deactivates the shot and pushes it onto the pool so Get can reuse it.
    /// </summary>
    public static void Set(GameObject go)
    {
        go.SetActive(false);
        ShotPool.Add(go);
    }
    public static void clear(){
        ShotPool.Clear();
    }
    /// <summary>
    /// Takes the most recently returned shot from the end of the list and reactivates it, or
    /// creates a new aShotToEnemy when the pool is empty.
    /// </summary>
    static GameObject Get()
    {

        if (ShotPool.Count == 0)
        {
            return scene.Add(GameTable2.Table.aShotToEnemy);
        }
        var re = ShotPool[ShotPool.Count - 1];
        re.SetActive(true);
        ShotPool.RemoveAt(ShotPool.Count - 1);
        return re;
    }
    public ShotToTarget AttackEnemy(GameObject Target)
    {
        // A missing or destroyed target returns null without taking a shot from the pool.
        if (!Target)
        {
            return null;
        }

        var re = Get();
        var shot = re.GetComponent<ShotToTarget>();
        shot.Target = Target;
        re.transform.position = transform.position;
        tre.Set(re.transform);
        tre.zPos--;
        re.transform.SetParent(Table.transform);
        return shot;
    }
    public ShotToTarget HealPlayer(GameObject Target)
    {
        var re = scene.Add(Table.aShotToPlayer);
        var shot = re.GetComponent<ShotToTarget>();
        shot.Target = Target;
        re.transform.position = transform.position;
        re.transform.SetParent(Table.transform);
        return shot;
    }
    public void SetBurn()
    {
        Burning = Stating(Burning, ToBurn);
    }
    /// <summary>
    /// Creates the child from the prefab only on first use; later calls just reactivate it and
    /// restart Play, so repeated SetBurn or SetPoison calls share one object.
    /// </summary>
    GameObject Stating(GameObject ing, GameObject to)
    {
        if (ing == null)
        {
            ing = scene.AddUnder(to, this.gameObject);
            ing.transform.localPosition = to.transform.localPosition;
            ing.transform.localScale = to.transform.localScale;
        }
        ing.SetActive(true);
        ing.GetComponent<Animator>().Play("Play");
        return ing;
    }
    public void SetPoison()
    {
        image.color = Table.Poisoning;
        Poisoning = Stating(Poisoning, ToPoison);
    }
    public void SetIce()
    {

        image.color = Table.Ice;
        PlaySomthing(ToIce,false);
    }
    /// <summary>
    /// per is the fraction of ice left: 0 removes the effect, and otherwise the sprite index is
    /// floor(length*(1-per)). With 4 sprites, per 0.6 gives floor(1.6)=1 and per 1 gives 0. per
    /// must lie in (0,1] and Next must still hold the ice effect from SetIce.
    /// </summary>
    public void SetIceState(float per){
        if(per==0){
            GoodbyeToPast();
            return;
        }
        var iceRenderer = Next.GetComponent<SpriteRenderer>();
        iceRenderer.GetComponent<Animator>().Stop();
        iceRenderer.sprite = iceState[Mathf.FloorToInt(iceState.Length * (1-per))];
    }
    /// <summary>
    /// Only poison is cleared, by firing its Clear trigger before hiding it; Burning is left as it
    /// is.
    /// </summary>
    public void SetNormal()
    {
        image.color = Table.Normal;
        if (Poisoning)
        {
            Poisoning.GetComponent<Animator>().SetTrigger("Clear");
            Poisoning.SetActive(false);
        }

    }
    public void Explosion()
    {
        PlaySomthing(ToExplosion);
    }
    public void Change()
    {
        PlaySomthing(toChange);
    }
}
