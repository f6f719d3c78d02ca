using System;
using UnityEngine;

/// <summary>
/// Renders this object's camera into a texture at screen size divided by 1.2, for example 1920x1080
/// to 1600x900. The texture is shown on targetQuad with point filtering, so the pixels stay blocky.
/// </summary>
[Serializable]
public class RenderToTex : MonoBehaviour
{
	// Texture created in Start
	public RenderTexture renderTexture;
	
	// Quad in scene renderer
	public MeshRenderer targetQuad;
	
	private GameObject renderQuad; //this is the real-time generated camera display - comes from target quad
	
	public Camera displayCamera; //this is the camera that generates the real-time display
	public bool enableRenderTexture;
	
	private float distance = 10; //this is the default distance that the mesh renderer is from the camera.
	private float goDepth = 4; //this is the default camera view depth.
	
	// store these values during our runtime calcs.
	private Vector3 v3ViewPort;
	private	Vector3 v3BottomLeft;
	private Vector3 v3TopRight;

	public void Start ()
	{
		//if we're not using the render cam, disable it.
		if(enableRenderTexture == false){
			// Turning this component off too means Update never runs for it.
			displayCamera.enabled = false;
			enabled = false;
		}else{	
		// Create a new texture and assign it to the camera.
		// The camera screen and the dispplay screen MUST be dimensionally similar.
		renderTexture = new RenderTexture(((int) ((float)Screen.width /1.2f)),((int) ((float)Screen.height /1.2f)), 0, RenderTextureFormat.Default);
		renderTexture.useMipMap = false;
		renderTexture.filterMode = FilterMode.Point;
		// The constructor asked for no depth buffer. This 16-bit depth is set before Create so it
		// applies to the created texture.
		renderTexture.depth = 16;
		renderTexture.anisoLevel = 0;
		
		renderTexture.Create();
		// This is the camera on this object, not displayCamera.
		camera.targetTexture = renderTexture;
		
		// Create a new material that uses an unlit shader.
		
		Material myQuad = new Material(Shader.Find ("Mobile/Unlit (Supports Lightmap)"));
		myQuad.SetTexture("_MainTex", renderTexture);

		targetQuad.renderer.material = myQuad;
		}
	}
	
	public void MakeQuad()
	{
		//create the plane that serves as a quad for the render object.
		renderQuad = GameObject.CreatePrimitive(PrimitiveType.Quad);

		// This changes the field itself, so each call moves the quad closer: 10, then 8, then 6.
		// The scale then matches the camera's viewport at that distance.
		distance -= goDepth*0.5f; //determine how far away the quad should display.
		//viewport centered in world space
		v3ViewPort.Set(0,0,distance);  
		v3BottomLeft = displayCamera.ViewportToWorldPoint(v3ViewPort);
			
		v3ViewPort.Set(1,1,distance);
		v3TopRight = displayCamera.ViewportToWorldPoint(v3ViewPort);
			
		renderQuad.transform.localScale = new Vector3((v3BottomLeft.x - v3TopRight.x) * -1, (v3BottomLeft.y - v3TopRight.y) * -1, goDepth);

	}

	public void MakeDisplayCamera()
	{
		
	}
	
		public void Update ()
	{
	}

	// The texture made in Start is freed with this object.
	public void OnDestroy ()
	{
		if (renderTexture) renderTexture.Release();
	}
}
