using UnityEngine;

public class ToHealAction : MonoBehaviour
{
    public float v;

    public EnemyAI enemy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void HealA()
    {
        // Called from an animation event; heals the enemy by v and shows the gain.
        enemy.HpUPAndShow(v);
    }

}
