using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// DALLETRO text outline effect, generator text outline by text mesh forworl, then color it to black.
	/// </summary>
	[AddComponentMenu("UI/Effects/Extensions/DALLETRO Outline")]
	public class dalletroOutline : BaseMeshEffect
	{
		[SerializeField]
		public Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		/// <summary>
		/// offset of every outline text mesh forward of its main text mesh.
		/// </summary>
		[SerializeField]
		public float ThicknessScale = 1f;

		/// <summary>
		/// The separated distance between outline text mesh with main.
		/// </summary>
		[SerializeField]
		public float Thickness = 5f;

		[SerializeField]
		private bool m_UseGraphicAlpha = true;

		public bool UseStrongSetColor = false;

		public Color StrongSetColor;

		public Vector2 Offset;

		/// <summary>
		/// Gets or sets the color of the outline text.
		/// </summary>
		public Color effectColor
		{
			get { return m_EffectColor; }
			set
			{
				m_EffectColor = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the text alpha should be used
		/// </summary>
		public bool useGraphicAlpha
		{
			get { return m_UseGraphicAlpha; }
			set
			{
				m_UseGraphicAlpha = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

		/// <summary>
		/// Apply effect on its main and original vertiex mesh creating a outline round effect.
		/// </summary>
		protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			int currentVertCount = verts.Count;
			if (verts.Capacity < currentVertCount * 2)
				verts.Capacity = currentVertCount * 2;
			for (int i = start; i < end; ++i)
			{
				UIVertex vt = verts[i];
				verts.Add(vt);
				Vector3 v = vt.position;
				v.x += x;
				v.y += y;
				vt.position = v;
				var newColor = color;
				if (m_UseGraphicAlpha)
				{
					// The bytes multiply as ints, so there is no overflow. For example, 128 × 128
					// / 255 = 64.
					newColor.a = (byte)(newColor.a*verts[i].color.a/255);
				}
				vt.color = newColor;
				verts[i] = vt;
			}
		}

		public override void ModifyMesh(Mesh m)
		{
			// Older mesh path, wrapped in a VertexHelper.
			var vertexHelper = new VertexHelper(m);
			ModifyMesh(vertexHelper);
			vertexHelper.FillMesh(m);
		}

		/// <summary>
		/// In play/edit mode, change three to six time of mesh generated.
		/// </summary>
		public override void ModifyMesh(VertexHelper vHelper)
		{
			// An inactive effect leaves the mesh untouched.
			if (!IsActive())
				return;

			List<UIVertex> verts = new List<UIVertex>();
			vHelper.GetUIVertexStream(verts);

			// Cleared after reading so the rebuilt stream does not duplicate glyphs.
			vHelper.Clear();

			List<UIVertex> newVertex = new List<UIVertex>();
			// Each quad is 6 stream vertices, two triangles. Any leftover vertices past a multiple
			// of 6 are ignored.
			int count = verts.Count/6;
			for (int i = 0; i < count; i++)
			{
				// Positions 3 and 5 repeat corners, so 0, 1, 2 and 4 are the four distinct
				// corners.
				Vector3 center = (verts[i*6].position + verts[i*6 + 1].position +
				                  verts[i*6 + 2].position + verts[i*6 + 4].position)/4;
				
				for (int j = 0; j < 6; j++)
				{
					UIVertex vt = verts[i*6 + j];
					Vector3 temp = (vt.position - center) * ThicknessScale;
					UIVertex tempVt = vt;
					// Scales the corner about the centre, then pushes it out by Thickness. A
					// corner at (10,0) from the centre, with scale 1 and thickness 5, ends at
					// (15,0). A corner on the centre gets no push.
					tempVt.position = center + temp + temp.normalized * Thickness + (Vector3)Offset;
					if (UseStrongSetColor)
					{
						tempVt.color = StrongSetColor;
					} else
					{
						tempVt.color = m_EffectColor;
					}
					
					newVertex.Add(tempVt);
				}
			}
			// Put first so the outline draws beneath the original glyphs.
			verts.InsertRange(0, newVertex);
			vHelper.AddUIVertexTriangleStream(verts);
		}
	}
}
