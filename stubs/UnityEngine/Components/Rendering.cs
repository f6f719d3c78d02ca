// Stand-in for UnityEngine.Renderer, MeshRenderer, Material, Texture, RenderTexture, Mesh, MeshFilter, Light and ParticleSystem (Unity 4 engine API): nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material sharedMat;
		[NonSerialized] internal bool ownsMaterial;
		[NonSerialized] bool visible;

		// This renderer's own material: a copy of the shared one made on first access.
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					sharedMat = sharedMat == null ? new Material((Shader)null) : new Material(sharedMat);
					ownsMaterial = true;
				}
				return sharedMat;
			}
			set { sharedMat = value; ownsMaterial = true; }
		}

		// The object's box: a unit box scaled by the object and placed at its position.
		public Bounds bounds
		{
			get
			{
				// The mesh is not consulted, so any mesh gives the same scaled unit box. In Unity,
				// renderer bounds enclose the mesh actually drawn.
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public bool isVisible { get { return visible && !destroyed; } }

		static readonly List<Renderer> shown = new List<Renderer>();

		internal static void Reset() { shown.Clear(); }

		// Once a frame: a renderer is visible while it is enabled and its object active.
		internal static void StepVisibility()
		{
			// Cameras play no part: any enabled renderer on an active object counts as seen. In
			// Unity, isVisible and OnBecameVisible need the renderer inside some camera's view.
			List<Renderer> now = new List<Renderer>();
			foreach (Renderer r in (Renderer[])Object.FindObjectsOfType(typeof(Renderer)))
				if (r.enabled) now.Add(r);
			foreach (Renderer r in shown.ToArray())
				if (!now.Contains(r))
				{
					shown.Remove(r);
					r.visible = false;
					if (r.gameObject != null && r.gameObject.activeInHierarchy)
						r.gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			foreach (Renderer r in now)
				if (!r.visible && r.enabled && r.gameObject != null && r.gameObject.activeInHierarchy)
				{
					shown.Add(r);
					r.visible = true;
					r.gameObject.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
				}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name + " (Instance)";
			foreach (KeyValuePair<string, Color> kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		// White when never set.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, RGB565, ARGB4444, ARGB1555, Default }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;
		public bool useMipMap;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		// Nothing is drawn, so there is nothing to allocate.
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];
		Bounds box;

		public Mesh() { }
		internal Mesh(Mesh source)
		{
			name = source.name + " Instance";
			verts = (Vector3[])source.verts.Clone();
			cols = (Color[])source.cols.Clone();
			tris = (int[])source.tris.Clone();
			box = source.box;
		}

		// Setting the vertices recalculates the bounds.
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public int vertexCount { get { return verts.Length; } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }
		public Bounds bounds { get { return box; } }

		public void RecalculateBounds()
		{
			if (verts.Length == 0) { box = new Bounds(Vector3.zero, Vector3.zero); return; }
			box = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) box.Encapsulate(v);
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		[NonSerialized] bool ownsMesh;

		public Mesh sharedMesh { get { return shared; } set { shared = value; ownsMesh = false; } }

		// This filter's own mesh: a copy of the shared one made on first access.
		public Mesh mesh
		{
			get
			{
				if (!ownsMesh)
				{
					shared = shared == null ? new Mesh() : new Mesh(shared);
					ownsMesh = true;
				}
				return shared;
			}
			set { shared = value; ownsMesh = true; }
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// There is no Stop and no end, so isPlaying never goes back to false here. In Unity, it
		/// turns false once a system that does not loop has finished.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
