using UnityEngine;
namespace Test
{
/// <summary>
/// Adds no members; deriving from it is the same as deriving from MonoBehaviour.
/// </summary>
public class DALLETROBase : MonoBehaviour {
	
}
}
