 /*
  * A UI mesh effect that draws an outline. It places eight copies of the graphic's vertices,
  * tinted effectColor and shifted to the four corners and four edge midpoints of effectDistance,
  * behind the original. Each setter marks the graphic's vertices dirty so the mesh is rebuilt.
  */
 namespace UnityEngine.UI.Extensions
 {
     [AddComponentMenu("UI/Effects/Extensions/Nicer Outline")]
     public class NicerOutline : BaseMeshEffect
     {
         [SerializeField]
         Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
         [SerializeField]
         Vector2 m_EffectDistance = new Vector2(1f, -1f);
         [SerializeField]
         bool m_UseGraphicAlpha = true;
 
         public Color effectColor
         {
             get { return m_EffectColor; }
             set
             {
                 m_EffectColor = value;
                 if (graphic != null)
                     graphic.SetVerticesDirty();
             }
         }
 
         public Vector2 effectDistance
         {
             get { return m_EffectDistance; }
             set
             {
                 // Clamps each axis to the range -600 to 600; a value equal to the current one
                 // skips the rebuild.
                 if (value.x > 600)
                     value.x = 600;
                 if (value.x < -600)
                     value.x = -600;
 
                 if (value.y > 600)
                     value.y = 600;
                 if (value.y < -600)
                     value.y = -600;
 
                 if (m_EffectDistance == value)
                     return;
 
                 m_EffectDistance = value;
 
                 if (graphic != null)
                     graphic.SetVerticesDirty();
             }
         }
 
         public bool useGraphicAlpha
         {
             get { return m_UseGraphicAlpha; }
             set
             {
                 m_UseGraphicAlpha = value;
                 if (graphic != null)
                     graphic.SetVerticesDirty();
             }
         }
 
         /// <summary>
         /// For each vertex in [start,end), appends an unchanged copy at the end, then turns the
         /// vertex in place into an offset, recolored shadow. The shadows therefore come first and
         /// the originals last, so the originals draw on top.
         /// </summary>
         protected void ApplyShadow(System.Collections.Generic.List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
         {
             // Reserves room for the appended copies so the list does not grow one item at a time.
             int neededCapacity = verts.Count * 2;
             if (verts.Capacity < neededCapacity)
                 verts.Capacity = neededCapacity;
             int i = start;
             while (i < end)
             {
                 var uiVertex = verts[i];
                 verts.Add(uiVertex);
                 var vector = uiVertex.position;
                 vector.x += x;
                 vector.y += y;
                 uiVertex.position = vector;
                 var color2 = color;
                 if (m_UseGraphicAlpha)
                 {
                     // Scales the outline alpha by the vertex alpha: color alpha 128 with vertex
                     // alpha 127 gives 128*127/255 = 63 in integer math.
                     color2.a = (byte)(color2.a * verts[i].color.a / 255);
                 }
                 uiVertex.color = color2;
                 verts[i] = uiVertex;
                 i++;
             }
         }
 
         /// <summary>
         /// Wraps the mesh in a VertexHelper, runs the stream version and writes the result back.
         /// </summary>
         public override void ModifyMesh(Mesh m)
         {
             var vh = new VertexHelper(m);
             ModifyMesh(vh);
             vh.FillMesh(m);
         }
 
         public override void ModifyMesh(VertexHelper vHelper)
         {
             if (!IsActive())
             {
                 return;
             }
             var verts = new System.Collections.Generic.List<UIVertex>();
             vHelper.GetUIVertexStream(verts);
             var text = GetComponent<Text>();
             var scale = 1f;
             if (text && text.resizeTextForBestFit)
             {
                 // For best-fit text, scales the offset by the size actually used: used size 20
                 // with max size 41 gives 20/40 = 0.5.
                 scale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
             }
             var offsetX = effectDistance.x * scale;
             var offsetY = effectDistance.y * scale;
             // Each pass starts where the previous list ended, so it shifts only the newest
             // original copies and leaves eight shadow sets followed by one set of originals.
             var start = 0;
             var count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, offsetX, offsetY);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, offsetX, -offsetY);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, -offsetX, offsetY);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, -offsetX, -offsetY);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, offsetX, 0f);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, -offsetX, 0f);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, 0f, offsetY);
             start = count;
             count = verts.Count;
             ApplyShadow(verts, effectColor, start, verts.Count, 0f, -offsetY);
             // Replaces the helper's contents with the expanded triangle list.
             vHelper.Clear();
             vHelper.AddUIVertexTriangleStream(verts);
         }
     }
 }
