/*
 * Builds a character's normal map from per-muscle tile textures and sets matching blend shapes.
 * One persistent NormalMapper is kept through the instance property and Awake. Start picks the
 * Male/ or Female/ resource folder from the user's gender, loads the template normal map, takes
 * the skinned mesh renderer from CharacterManager, then calls UpdateDictionary. UpdateDictionary
 * copies the twelve stored muscle levels from UserInfoDetailC and passes them to
 * UpdateMuscleLevel. For each muscle, UpdateMuscleLevel loads a tile chosen by level, pastes it
 * into the template at that muscle's grid cell, reassigns the template as the bump map and sets
 * the muscle's blend shape weight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NormalMapper : MonoBehaviour {

	/// <summary>
	/// Gender folder prefix, set in Start. If UpdateDictionary runs before Start, this is still
	/// null, so the paths are built without the Male/ or Female/ prefix.
	/// </summary>
	private string PATH;

	/// <summary>
	/// Names of the last tile texture loaded for each muscle, written by UpdateMuscleLevel.
	/// </summary>
	public string pecs;
	public string abs;
	public string uppeback;
	public string lowerback;
	public string quads;
	public string forearms;
	public string shoulder;
	public string glut;
	public string hamstring;
	public string bicep;
	public string tricep;
	public string calve;
	/// <summary>
	/// r1 and c1 are the first row and column pixel offsets, used together with r2 to r4 and c2 to
	/// c3 below.
	/// </summary>
	public int r1,c1,grabheight,grabwidth;

	/// <summary>
	/// Per-muscle scratch values set by the switch in UpdateMuscleLevel and used right after it.
	/// col and row are the tile's lower-left pixel in the template, counted from the bottom-left as
	/// SetPixels does. blendIdentifier is the blend shape index.
	/// </summary>
	int col;
	int row;
	int blendIdentifier;

	private string malePath = "Male/";
	private string femalePath = "Female/";

	/// <summary>
	/// Each list holds at most one texture, and only during that muscle's step in
	/// UpdateMuscleLevel. It is cleared both before loading and after copying.
	/// </summary>
	[HideInInspector]
	public List<Texture2D> Pecs = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Biceps = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Triceps = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> UBack = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> LBack = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Hams = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Glutes = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Abs = new List<Texture2D> ();
	[HideInInspector]
	public List<Texture2D> Calves = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Quads = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> ForeArms = new List<Texture2D>();
	[HideInInspector]
	public List<Texture2D> Shoulders = new List<Texture2D>();


	/// <summary>
	/// Maps each muscle key to its stored level. UpdateDictionary rebuilds it from scratch.
	/// </summary>
	internal Dictionary<string, int> MusNameVal = new Dictionary<string, int>();
	/// <summary>
	/// Composite target loaded in Start. It must be a readable texture because SetPixels writes
	/// into it.
	/// </summary>
	public Texture2D templateTex;
	public SkinnedMeshRenderer skinMeshRender;
	
	/// <summary>
	/// Pixel offsets of the tile grid: rows r1 to r4 and columns c1 to c3. Each tile must fit
	/// inside the template from its offset, or SetPixels fails.
	/// </summary>
	public int r4 = 384;
	public int r3 = 256;
	public int r2 = 128;
	public int c2 = 171;
	public int c3 = 342;
	private static NormalMapper _instance = null;
	private static Dictionary<string,int> dn;
	/// <summary>
	/// Returns the cached instance if there is one. Otherwise it searches the scene, and failing
	/// that, creates a GameObject with a new component that persists across scene loads.
	/// </summary>
	public static NormalMapper instance{
		get{
			if(!_instance){
				_instance = FindObjectOfType<NormalMapper>();
				if(!_instance){
					GameObject container = new GameObject();
					container.name = "NormalMapper";
					_instance = container.AddComponent<NormalMapper>();
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// The first NormalMapper to wake claims the singleton and persists. Any later one destroys its
	/// whole GameObject, so nothing else should live on that object.
	/// </summary>
	void Awake()
	{
		if(!_instance)
		{
			_instance=this;
			DontDestroyOnLoad(this);
		}
		else if(this != _instance)
		{
			Destroy(this.gameObject);
		}
	}

	void Start () {
		// Any gender value other than "M" uses the female folder.
		if (UserInfoDetailC.user_gender == "M") {
			PATH = malePath;
			templateTex= Resources.Load (PATH + "NormalMap/NRML") as Texture2D;
		} else {
			PATH = femalePath;
			templateTex= Resources.Load (PATH + "NormalMap/NRML") as Texture2D;
		}

		// CharacterManager.instance must already have skinMeshRenderer assigned, because
		// UpdateMuscleLevel uses it straight away.
		skinMeshRender = CharacterManager.instance.skinMeshRenderer;
		UpdateDictionary ();
	}

	/// <summary>
	/// Call this again after the stored muscle levels change to rebuild the map and the weights.
	/// Clear is required because Add throws on an existing key.
	/// </summary>
	public void UpdateDictionary(){
		MusNameVal.Clear ();
		MusNameVal.Add ("Pecs", UserInfoDetailC.muscle_level_pecs);
		MusNameVal.Add ("Biceps", UserInfoDetailC.muscle_level_biceps);
		MusNameVal.Add ("Triceps", UserInfoDetailC.muscle_level_triceps);
		MusNameVal.Add ("UBack", UserInfoDetailC.muscle_level_upperback);
		MusNameVal.Add ("LBack", UserInfoDetailC.muscle_level_lowerback);
		MusNameVal.Add ("Hams", UserInfoDetailC.muscle_level_hamstrings);
		MusNameVal.Add ("Glutes",UserInfoDetailC.muscle_level_glutes);
		MusNameVal.Add ("Calves", UserInfoDetailC.muscle_level_calves);
		MusNameVal.Add ("Quads",UserInfoDetailC.muscle_level_quads);
		MusNameVal.Add ("ForeArms", UserInfoDetailC.muscle_level_forearms);
		MusNameVal.Add ("Shoulders", UserInfoDetailC.muscle_level_shoulders);
		MusNameVal.Add ("Abs", UserInfoDetailC.muscle_level_abs);
		UpdateMuscleLevel ();
	}

	/// <summary>
	/// Returns the size of the first texture. ElementAt throws if the list is empty.
	/// </summary>
	int GrabWidth(List<Texture2D> textures){
		return textures.ElementAt(0).width;
	}

	int GrabHeight(List<Texture2D> textures){
		return textures.ElementAt(0).height;
	}

	void UpdateMuscleLevel () {
		List<Texture2D> loadedTextures =  new List<Texture2D>();
		foreach (KeyValuePair<string, int> muscle in MusNameVal) {
			///////////////Depending on the muscle level, load the appropriate file from file path and set
			//////////////the row and column number and the blend shape index for this muscle.
			Color[] pixels = null;
			// The level is halved and rounded up to pick the tile. For example, level 5 gives 2.5,
			// which rounds to 3 and loads Male/Pecs/3; level 0 loads tile 0.
			float textureLevel = muscle.Value;
			textureLevel /= 2;
			textureLevel = Mathf.Ceil (textureLevel);
			// Each case records the tile name, then picks the muscle's grid cell and its
			// gender-specific blend shape index.
			switch (muscle.Key) {
			case "Pecs":
				Pecs.Clear();
				Pecs.Add((Resources.Load<Texture2D>(PATH + "Pecs/" + textureLevel)));
				// loadedTextures is emptied at the end of every iteration, so element 0 is always the
				// texture just loaded. A missing resource makes the name lookup below throw.
				loadedTextures.AddRange (Pecs);
				pecs = loadedTextures.ElementAt(0).name;
				col = c3;
				row = r4;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 10;
				}
				else{
					blendIdentifier = 6;
				}
				Pecs.Clear();
				break;
				
			case "Triceps":
				Triceps.Clear();
				Triceps.Add((Resources.Load<Texture2D>(PATH + "Triceps/" + textureLevel)));
				loadedTextures.AddRange (Triceps);
				tricep = loadedTextures.ElementAt(0).name;
				col = c1;
				row = r4;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 12;
				}
				else{
					blendIdentifier = 4;
				}
				Triceps.Clear();
				break;

			case "Biceps":
				Biceps.Clear();
				Biceps.Add((Resources.Load<Texture2D>(PATH + "Biceps/" + textureLevel)));
				loadedTextures.AddRange (Biceps);
				bicep = loadedTextures.ElementAt(0).name;
				col = c3;
				row = r2;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 13;
				}
				else{
					blendIdentifier = 3;			
				}
				Biceps.Clear();
				break;

			case "UBack":
				UBack.Clear();
				UBack.Add((Resources.Load<Texture2D>(PATH + "UBack/" + textureLevel)));
				loadedTextures.AddRange (UBack);
				uppeback = loadedTextures.ElementAt(0).name;
				col = c2;
				row = r4;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 8;
				}
				else{
					blendIdentifier = 8;			
				}
				UBack.Clear();
				break;
				
			case "LBack":
				LBack.Clear();
				LBack.Add((Resources.Load<Texture2D>(PATH + "LBack/" + textureLevel)));
				loadedTextures.AddRange (LBack);
				lowerback = loadedTextures.ElementAt(0).name;
				col = c2;
				row = r3;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 7;
				}
				else{
					blendIdentifier = 0;			
				}
				LBack.Clear();
				break;
				
			case "Hams":
				Hams.Clear();
				// The resource folder here is Hamstring, not the dictionary key Hams.
				Hams.Add((Resources.Load<Texture2D>(PATH + "Hamstring/" + textureLevel)));
				loadedTextures.AddRange (Hams);
				hamstring = loadedTextures.ElementAt(0).name;
				col = c1;
				row = r2;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 5;
				}
				else{
					blendIdentifier = 10;			
				}
				Hams.Clear();
				break;
				
			case "Glutes":
				Glutes.Clear();
				Glutes.Add((Resources.Load<Texture2D>(PATH + "Glutes/" + textureLevel)));
				loadedTextures.AddRange (Glutes);
				glut = loadedTextures.ElementAt(0).name;
				col = c2;
				row = r1;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 6;
				}
				else{
					blendIdentifier = 9;			
				}
				Glutes.Clear();
				break;
				
			case "Calves":
				Calves.Clear();
				Calves.Add((Resources.Load<Texture2D>(PATH + "Calves/" + textureLevel)));
				loadedTextures.AddRange (Calves);
				calve = loadedTextures.ElementAt(0).name;
				col = c1;
				row = r1;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 3;
				}
				else{
					blendIdentifier = 12;			
				}
				Calves.Clear();
				break;
				
			case "Abs":
				Abs.Clear();
				Abs.Add((Resources.Load<Texture2D>(PATH + "Abs/" + textureLevel)));
				loadedTextures.AddRange (Abs);
				abs = loadedTextures.ElementAt(0).name;
				col = c2;
				row = r2;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 9;
				}
				else{
					blendIdentifier = 7;			
				}
				Abs.Clear();
				break;
				
			case "Quads":
				Quads.Clear();
				Quads.Add((Resources.Load<Texture2D>(PATH + "Quads/" + textureLevel)));
				loadedTextures.AddRange (Quads);
				quads = loadedTextures.ElementAt(0).name;
				row = r3;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 4;
				}
				else{
					blendIdentifier = 11;			
				}
				Quads.Clear();
				break;
				
			case "ForeArms":
				ForeArms.Clear();
				// The resource folder here is Forearms, which differs in case from the key
				// ForeArms.
				ForeArms.Add((Resources.Load<Texture2D>(PATH + "Forearms/" + textureLevel)));
				loadedTextures.AddRange (ForeArms);
				forearms = loadedTextures.ElementAt(0).name;
				col = c3;
				row = r1;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 14;
				}
				else{
					blendIdentifier = 2;			
				}
				ForeArms.Clear();
				break;
				
			case "Shoulders":
				Shoulders.Clear();
				// The resource folder here is Shoulder, singular, unlike the key Shoulders.
				Shoulders.Add((Resources.Load<Texture2D>(PATH + "Shoulder/" + textureLevel)));
				loadedTextures.AddRange (Shoulders);
				shoulder = loadedTextures.ElementAt(0).name;
				col = c3;
				row = r3;
				if (UserInfoDetailC.user_gender == "M"){
					blendIdentifier = 11;
				}
				else{
					blendIdentifier = 5;			
				}
				Shoulders.Clear();
				break;
			}

			// Copies the whole tile: it reads the tile's full width and height from its
			// bottom-left corner and writes them at (col, row) in the template. Both textures must
			// be readable.
			pixels = loadedTextures.ElementAt (0).GetPixels (0, 0, GrabWidth (loadedTextures), GrabHeight (loadedTextures));
			templateTex.SetPixels (col, row, GrabWidth (loadedTextures), GrabHeight (loadedTextures), pixels);
			loadedTextures.Clear ();

			// Uploads the template to the GPU and regenerates mipmaps. The texture stays readable
			// so later muscles and later calls can write into it again.
			templateTex.Apply (true, false);
			// The bump map is reassigned after every muscle, so the renderer shows each tile as it
			// is pasted.
			skinMeshRender.renderer.material.SetTexture ("_BumpMap", templateTex);
			// The weight is four times the tile number: tile 3 gives 12, and level 10 gives tile 5
			// and weight 20.
			skinMeshRender.SetBlendShapeWeight (blendIdentifier, textureLevel * 4);
			// Runs once per muscle, after loadedTextures and the muscle's list have dropped the
			// tile. Nothing here still references the tile, so Unity can release it.
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
		}
	}
}
