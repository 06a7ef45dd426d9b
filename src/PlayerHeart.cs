using UnityEngine;


/// <summary>
/// Passes collisions on to battle handling only while the player's HP is above zero.
/// </summary>
public class PlayerHeart : DALLETROBase {
private GameTable2 Table;
	// Use this for initialization
	void Start () {
		Table = FindObjectOfType<GameTable2>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D (Collision2D c){
			if (Table.aPlayerInfomation.HP.V>0) {
				Battle.OnCollisionEnter2DOnTarget(c);
			}
	}
}
