/*
 * Mirrors a UI Graphic's mesh horizontally, vertically or both about the center of its
 * RectTransform rect. As a mesh modifier, it is rebuilt whenever the graphic's vertices are marked
 * dirty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Effects/Extensions/Flippable"), RequireComponent(typeof(RectTransform),typeof(Graphic))]
	[DisallowMultipleComponent]
	///<summary>
	/// Flipped UI Components both graphics and raycasting.
	///</summary>
	public class exUIFlippable : MonoBehaviour, IMeshModifier
	{
		[SerializeField]
		private bool m_Horizontal = false;
		[SerializeField]
		private bool m_Veritical = false;
		/// <summary>
		/// Gets or sets the horizontal
		/// </summary>
		/// <value>The horizontal.</value>
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		/// <summary>
		/// Gets or sets the vertical
		/// </summary>
		/// <value>The vertical.</value>
		public bool vertical { get { return m_Veritical; } set { m_Veritical = value; } }

		/// <summary>
		/// Editing the flags in the inspector marks the vertices dirty, so the flip shows at once.
		/// </summary>
		protected void OnValidate()
		{
			GetComponent<Graphic>().SetVerticesDirty();
		}

		public void ModifyMesh(Mesh m)
		{
			var vertexHelper = new VertexHelper(m);
			ModifyMesh(vertexHelper);
			vertexHelper.FillMesh(m);
		}

		public void ModifyMesh(VertexHelper vHelper)
		{
			RectTransform rt = transform as RectTransform;
			List<UIVertex> verts = new List<UIVertex>();
			List<int> indices = new List<int>();

			vHelper.GetUIVertexStream(verts);

			for (int i = 0; i < verts.Count; i++)
			{
				UIVertex temp = verts[i];
				// x + (c - x) * 2 reflects x about c: with the rect centered at 10, a vertex at 30
				// moves to -10.
				temp.position = new Vector3((m_Horizontal) ? temp.position.x + (rt.rect.center.x - temp.position.x) * 2f : temp.position.x,
												(m_Veritical) ? temp.position.y + (rt.rect.center.y - temp.position.y) * 2f : temp.position.y, temp.position.z);
				verts[i] = temp;
				// GetUIVertexStream yields a triangle list with three vertices per triangle, so
				// each vertex is its own index when the stream is rebuilt.
				indices.Add(i);
			}

			vHelper.Clear();
			vHelper.AddUIVertexStream(verts, indices);
		}
	}
}
