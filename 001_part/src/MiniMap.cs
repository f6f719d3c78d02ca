/*
 * Colours a minimap mesh as the player indicator moves across it. Awake paints every vertex black,
 * or the visit colour in debug mode, then splits the mesh into a grid of small tiles, each holding
 * the vertex indices near it. Update turns the indicator's position into a cell and paints that
 * cell's vertices. On difficulty 2, CalculateFadeOut slowly darkens painted vertices again, and on
 * difficulty 3 the minimap is switched off.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class MiniMap : MonoBehaviour {
	public GameObject playerIndicatorObj;
	Transform playerIndicatorTransform;

	public GameObject miniMapObj;

	public Material materialToUse;

	// Set this if visited tiles are visible for debugging
	Color visitColor = new Color(0.6f,0.2f,0.1f);

	public GameObject miniMapCamera;

	Color[] colors;
	Mesh mesh;
	
	// used for fading visited tiles out
	bool doFadeOut;
	/// <summary>
	/// Vertex indices still fading. An index painted twice can appear here twice.
	/// </summary>
	List<int> fadeOutArray;
	float colorStep=0.01f;
	
	List<int>[,] grid;
	
	int GRID_WIDTH;
	int GRID_HEIGHT;
	
	float TILE_SIZE;
	
	float _wsx;
	float _minwsx;
	float _wsy;
	float _minwsy;
	
	public virtual void Awake () {

		if(!miniMapObj) return;

		fadeOutArray = new List<int>();

		miniMapObj.transform.parent = null;

		miniMapObj.renderer.material = materialToUse;

		mesh = ((MeshFilter)miniMapObj.GetComponent( typeof( MeshFilter ) )).sharedMesh;

		Vector3[] vertices = mesh.vertices;

		colors = new Color[mesh.vertexCount];

		Color newColor;

		if(GlobalManager.debugMap)
			newColor = visitColor;
		else
			newColor = Color.black;

		// Every vertex starts unvisited, so only cells the player reaches become visible.
		for(int i = 0; i < mesh.vertexCount; i++) {
			colors[i] = newColor;
		}

		mesh.colors = colors;

		playerIndicatorTransform = playerIndicatorObj.transform;

		BuildGrid(vertices);

		if(GlobalManager.globalManager){

			if(GlobalManager.itemIsEquipped[8]) miniMapCamera.camera.enabled = false;

		}

		cachedPosition = playerIndicatorTransform.position;

		// Difficulty 3 disables this component too, so Update never runs and nothing gets painted.
		if(GlobalManager.globalManager != null){
			if(GlobalManager.difficultyLevel == 2) {
				doFadeOut = true;
				InvokeRepeating("CalculateFadeOut",3,3);
			}
			else if(GlobalManager.difficultyLevel == 3){
				miniMapCamera.camera.enabled = false;
				enabled = false;
			}
			else doFadeOut = false;

		}

	}

	void BuildGrid (Vector3[] vertices) {

		Mesh playerMesh = playerIndicatorObj.GetComponent<MeshFilter>().mesh;

		Vector3 playerSize =  miniMapObj.transform.InverseTransformPoint(playerIndicatorObj.transform.TransformPoint(playerMesh.bounds.size)) - miniMapObj.transform.InverseTransformPoint(playerIndicatorObj.transform.position);


		// Make the tiles a quarter of the player light indicator's width
		TILE_SIZE = playerSize.x/4;

		GRID_WIDTH = (int)Mathf.Ceil(mesh.bounds.size.x/TILE_SIZE);
		GRID_HEIGHT = (int)Mathf.Ceil(mesh.bounds.size.y/TILE_SIZE);

		grid = new List<int>[GRID_WIDTH, GRID_HEIGHT];

		for(float y = 0; y < GRID_HEIGHT; y++) {
			for(float x = 0; x < GRID_WIDTH; x++) {
				HashSet<int> indices = new HashSet<int>();

				Vector3 centre = new Vector3((x + .5f) * TILE_SIZE + mesh.bounds.min.x, (y + .5f) * TILE_SIZE + mesh.bounds.min.y);

				// The test box is wider and much taller than a tile, so neighbouring cells share
				// triangles and the painted area overlaps.
				Bounds bounds = new Bounds(centre, new Vector3(TILE_SIZE*1.2f, TILE_SIZE*2.25f, 100));

				int[] triangles = mesh.triangles;

				for(int i = 0; i < triangles.Length; i += 3) {
					Vector3 a = vertices[triangles[i]];
					Vector3 b = vertices[triangles[i+1]];
					Vector3 c = vertices[triangles[i+2]];
					
					Vector3 tri_centre = (a + b + c)/3;

					if(bounds.Contains(tri_centre)) {
						indices.Add(triangles[i]);
						indices.Add(triangles[i+1]);
						indices.Add(triangles[i+2]);
					}
				}

				grid[(int)x, (int)y] = new List<int>(indices);
			}
		}

		// precompute stuff
		_wsx = GRID_WIDTH / mesh.bounds.size.x;
		_minwsx = mesh.bounds.min.x * _wsx;
		
		_wsy = GRID_HEIGHT / mesh.bounds.size.y;
		_minwsy = mesh.bounds.min.y * _wsy;
	}

	public virtual void CalculateFadeOut(){

		// Runs every 3 seconds. Each pass lowers red by 0.01, so the 0.6 visit red takes about 60
		// passes. The i-- after RemoveAt keeps the next entry from being skipped. Changes reach
		// the mesh only the next time Update assigns mesh.colors.
		for(int i=0; i<fadeOutArray.Count; i++){
			Color c = colors[fadeOutArray[i]];
			c.r -= colorStep;
			if(c.r <= 0) c = Color.black;
			colors[fadeOutArray[i]] = c;

			if(c == Color.black) fadeOutArray.RemoveAt(i--);
		}
	}
	Vector3 cachedPosition;
	public virtual void Update () {
		// Cells are recomputed only after the indicator has moved at least one unit since the last
		// repaint.
		if(Vector3.Distance(cachedPosition,playerIndicatorTransform.position)>=1.0f){
			cachedPosition = playerIndicatorTransform.position;
			Vector3 c = miniMapObj.transform.InverseTransformPoint(playerIndicatorTransform.position); // local player position in minimap space

			int x = (int)Mathf.Floor(c.x*_wsx - _minwsx);
			int y = (int)Mathf.Floor(c.y*_wsy - _minwsy);

			if(x >= 0 && x < GRID_WIDTH && y >= 0 && y < GRID_HEIGHT) {

				// the grid cell we're in
				List<int> indices = grid[x,y];

				if(indices == null) {
					Debug.LogError("no vertex indices at " + x + "," + y);
				}
				else {
					for(int i = 0; i < indices.Count; i++) {
						colors[indices[i]] = visitColor;
						if(doFadeOut){
							fadeOutArray.Add(indices[i]);
						}
					}
	
					mesh.colors = colors;
				}
			}

		}
	}
}
