// Stand-in for Unity's UI (not Unity's code): graphics and the vertex helper that mesh effects use.
// There is no renderer: text makes no glyphs, and the host side hands a mesh effect its vertices.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		/// <summary>Nothing is drawn here, so there is no mesh to rebuild.</summary>
		public virtual void SetVerticesDirty () { }
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		protected virtual void Awake () { }
	}

	public struct UIVertex
	{
		public Vector3 position;
	}

	/// <summary>Holds a triangle stream: three vertices a triangle.</summary>
	public class VertexHelper : IDisposable
	{
		List<UIVertex> stream = new List<UIVertex>();

		public VertexHelper () { }

		public VertexHelper (Mesh mesh) {
			foreach (Vector3 v in mesh.vertices) stream.Add(new UIVertex { position = v });
		}

		public void GetUIVertexStream (List<UIVertex> output) {
			output.Clear();
			output.AddRange(stream);
		}

		public void Clear () { stream.Clear(); }
		public void AddUIVertexTriangleStream (List<UIVertex> verts) { stream.AddRange(verts); }

		public void FillMesh (Mesh mesh) {
			mesh.vertices = stream.ConvertAll(v => v.position).ToArray();
		}

		public void Dispose () { stream = null; }
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		protected BaseMeshEffect () { }

		public Graphic graphic { get { return GetComponent<Graphic>(); } }
		public bool IsActive () { return isActiveAndEnabled; }

		public abstract void ModifyMesh (VertexHelper vh);
		public virtual void ModifyMesh (Mesh mesh) { }
	}
}
