/*
 * Plays a fireball projectile as a single coroutine. After the start animation it flies toward the
 * target enemy and damages it on arrival. It then plays the impact sound and the end animation,
 * and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class Skill_FireBall : DALLETROBase
{
    public Animator ar;
    public EnemyAI Target;
    public AudioClip soundFire;
    public float Speed = 5;
    public float Hurt = 100;


    IEnumerator Start()
    {
        GameTable2.Table.aWoman.UseFireBall();
        ar.Play("start");
        // The played state is current from the next frame; then its length is waited for.
        yield return null;
        yield return new WaitForSeconds(ar.GetCurrentAnimatorStateInfo(0).length);
        ar.Play("move");
        // Each frame moves at most Speed times t.delta. The loop ends once the 2D distance is at
        // most 1, not at exact contact.
        while (Formula.Distance2D(transform.position,Target.transform.position)>1)
        {
            transform.position = Vector2.MoveTowards(transform.position, Target.transform.position, Speed * t.delta);
            tre.Set(transform);
            tre.zPos = -5;
            yield return new WaitForEndOfFrame();
        }
        // Damage is applied once, only after the approach loop has exited.
        Target.HitAndShowNumber(Hurt);
        sound.Play(soundFire).volume = 1;
        ar.Play("end");
        yield return null;
        yield return new WaitForSeconds(ar.GetCurrentAnimatorStateInfo(0).length);
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
