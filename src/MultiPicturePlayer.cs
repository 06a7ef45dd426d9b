/*
 * Plays a numbered sprite sequence as a looping animation, and flips meshes inside out.
 * MultiPicturePlayer fills Picturez in Start and shows one frame per Update; ReverseNormals
 * rewrites its mesh once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiPicturePlayer : DALLETROBase {
    public SpriteRenderer aSpriteRenderer;
    public string ResourceName = "Comp 1_";
    public int From, To;
    public float Index;
    public float Speed = 1;
    public List<Sprite> Picturez = new List<Sprite>();

    public bool SelfPreLoad;
	// Use this for initialization
	void Start () {
        // With SelfPreLoad set, nothing is loaded here, so Picturez must already hold the frames
        // that Update indexes.
        if (!SelfPreLoad)
        {
            safe.SafeStart();
            for (int i = From; i <= To; i++)
            {
                safe.LoopNoToLarge();
                // Names are padded to five digits: with the default ResourceName, frame 7 is "Comp
                // 1_00007".
                Picturez.Add(data.GetData<Sprite>(ResourceName + i.ToString("00000")));
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        aSpriteRenderer.sprite = Picturez[(int)Index];
        Index += t.delta * Speed;
        Index = vc.Ring(Index, From, To);
	}
    void OnDestroy()
    {
        this.StopAllCoroutines();
    }
}
[RequireComponent (typeof (MeshFilter))]
public class ReverseNormals : MonoBehaviour 
{
	void Start () 
	{
		MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if (filter != null)
		{
			Mesh mesh = filter.mesh;
			
			// reverse normal direction
			Vector3[] normals = mesh.normals;
			for (int i=0;i<normals.Length;i++)
				normals[i] = -normals[i];
			mesh.normals = normals;
			
			// reverse triangle vertex order
			for (int m=0;m<mesh.subMeshCount;m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				// Swapping the first two indices reverses each triangle's winding, so (0, 1, 2)
				// becomes (1, 0, 2) and the opposite face is drawn.
				for (int i=0;i<triangles.Length;i+=3)
				{
					int temp = triangles[i+0];
					triangles[i+0] = triangles[i+1];
					triangles[i+1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
        // A MeshCollider gets the flipped mesh so collisions match the inside-out faces.
        MeshCollider collider = GetComponent<MeshCollider>();
        if (collider)
            collider.sharedMesh = filter.mesh;
    }
}
