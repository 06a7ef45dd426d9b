using UnityEngine;
/// <summary>
/// The game's MonoBehaviour, with the few shortcuts its scripts share.
/// </summary>
public class DALLETROBase : MonoBehaviour {
	/// <summary>
	/// x,y of transform.position; setting it keeps z.
	/// </summary>
	public Vector2 Position2D {
		get { return transform.position; }
		set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
	}
	public void RotateZ (float degrees) {
		transform.Rotate (0, 0, degrees);
	}
	public T sub<T> () {
		return GetComponent<T> ();
	}
}
