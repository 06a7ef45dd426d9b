/*
 * Shows a heal number: CreateAt projects a world point to the screen with Camera.main, adds
 * Offset, spawns Model under this object and hands it the value truncated to an int.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealValueCreater:DALLETROBase
{
    public GameObject Model;

    public Vector3 Offset;
    public Vector3 Pos;

    void Start()
    {

    }

	void Update()
	{
    }

    public void CreateAt(Vector3 WorldPos,float Value)
    {
       
        Pos = Camera.main.WorldToScreenPoint(WorldPos) + Offset;

        var go = scene.Add(Model);
        go.GetComponent<HurtValue>().Set((int)Value);

        go.transform.SetParent(transform);
        
        go.transform.position = Pos;
        print("回血:" + (int)(Value) + "!");

    }



}	
