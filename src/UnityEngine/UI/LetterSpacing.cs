/*
 * Mesh effect that shifts each letter of the Text on the same object sideways. Both ModifyMesh
 * overloads read the vertices as a triangle list, pass it to ModifyVertices and write it back.
 * ModifyVertices assumes six vertices per character plus one glyph per newline.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseMeshEffect
	{
		[SerializeField]
		private float m_spacing;

		protected LetterSpacing() { }

		public float spacing
		{
			get { return m_spacing; }
			set
			{
				// A change marks the vertices dirty, so the mesh is rebuilt; an equal value skips
				// that.
				if (m_spacing == value) return;
				m_spacing = value;
				if (graphic != null) graphic.SetVerticesDirty();
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;

			List<UIVertex> vertexList = new List<UIVertex>();
			vh.GetUIVertexStream(vertexList);
			ModifyVertices(vertexList);
			vh.Clear();
			vh.AddUIVertexTriangleStream(vertexList);
		}

		public override void ModifyMesh(Mesh mesh)
		{
			if (!IsActive()) return;

			List<UIVertex> vertexList = new List<UIVertex>();
			using (VertexHelper reader = new VertexHelper(mesh))
			{
				reader.GetUIVertexStream(vertexList);
			}
			ModifyVertices(vertexList);
			using (VertexHelper writer = new VertexHelper())
			{
				writer.AddUIVertexTriangleStream(vertexList);
				writer.FillMesh(mesh);
			}
		}

		public void ModifyVertices(List<UIVertex> verts)
		{
			if (!IsActive()) return;

			Text text = GetComponent<Text>();
			if (text == null)
			{
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}

			string[] lines = text.text.Split('\n');
			Vector3 offset;
			// spacing counts in hundredths of the font size: spacing 10 at font size 40 moves each
			// letter 4 units from the one before.
			float letterOffset = spacing * text.fontSize / 100f;
			float alignmentFactor = 0f;
			int glyphIndex = 0;

			switch (text.alignment)
			{
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				alignmentFactor = 0f;
				break;
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				alignmentFactor = 0.5f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				alignmentFactor = 1f;
				break;
			}

			foreach (string line in lines)
			{
				// A 5-letter centred line at 4 units gets lineOffset (5−1)×4×0.5 = 8, so its
				// letters move −8, −4, 0, 4, 8 and the line stays centred.
				float lineOffset = (line.Length - 1) * letterOffset * alignmentFactor;

				for (int charIndex = 0; charIndex < line.Length; charIndex++)
				{
					// each glyph is made of two triangles, six vertices
					int firstVertex = glyphIndex * 6;
					// Stops once the next glyph's six vertices would pass the end of the list; the
					// remaining glyphs keep their place.
					if (firstVertex + 5 > verts.Count - 1) return;

					offset = Vector3.right * (letterOffset * charIndex - lineOffset);
					for (int v = firstVertex; v < firstVertex + 6; v++)
					{
						UIVertex vertex = verts[v];
						vertex.position += offset;
						verts[v] = vertex;
					}

					glyphIndex++;
				}

				// the newline character has its own glyph
				glyphIndex++;
			}
		}
	}
}
