// Stand-in for UnityEngine.GameObject.CreatePrimitive and PrimitiveType (Unity 4 engine API).
namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed partial class GameObject
	{
		// An object with a mesh (a unit quad in x/y, else a unit box), a renderer and a box collider.
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			bool quad = type == PrimitiveType.Quad;
			GameObject go = new GameObject(type.ToString());
			Mesh mesh = new Mesh();
			mesh.name = type.ToString();
			if (quad)
			{
				mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
				mesh.triangles = new[] { 0, 3, 1, 3, 0, 2 };
			}
			else
			{
				Vector3[] corners = new Vector3[8];
				for (int i = 0; i < 8; i++) corners[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
				mesh.vertices = corners;
			}
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMat = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			go.AddComponent<BoxCollider>().size = quad ? new Vector3(1f, 1f, 0f) : Vector3.one;
			return go;
		}
	}
}
