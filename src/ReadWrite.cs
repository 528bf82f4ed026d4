/*
 * Builds a character skin by blending accessory overlays onto a base texture, saves it as
 * CharacterSkin.png under persistentDataPath, and loads that file back onto the character
 * material. On start, the bundled skin in StreamingAssets is copied there only if no saved file
 * exists, and then it is loaded. On-screen debug buttons pick an overlay, combine, apply or reset.
 * Combining only writes the file; the Apply button is what reloads it onto the renderer.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ReadWrite : MonoBehaviour
{
	public Texture2D baseTexture;
	public Texture2D overlappingTexture;
	public Texture2D resultantTexture;
	public Color accessoryColor;
	public Renderer charRenderer;
	/// <summary>
	/// LoadPNG never destroys this fallback skin, and Reset blends it over the current base.
	/// </summary>
	public Texture2D superBackup;

	private int shoeLevelID;
	private int vestLevelID;
	private int glovesLevelID;
	/// <summary>
	/// The buttons raise these counters and stop at 6: a counter at 5 goes to 6, after which the
	/// check fails.
	/// </summary>
	private int shortsLevelID;

	private void Start()
	{
		baseTexture = superBackup;
		string fileName = Path.Combine(Application.streamingAssetsPath, "CharacterSkin.png");
		byte[] bytes = File.ReadAllBytes(fileName);
		StartCoroutine(SavePNG(bytes));
	}

	IEnumerator SavePNG(byte[] bytes)
	{
		// File Path
		string path = Path.Combine(Application.persistentDataPath, "CharacterSkin.png");
		// An existing saved skin is kept, so a combined skin survives restarts instead of being
		// replaced by the bundled one.
		if (File.Exists(path))
		{
			DebugConsole.Log("File exists and written !!!");
		}
		else
		{
			File.WriteAllBytes(path, bytes);
			DebugConsole.Log("File Written");
		}
		yield return new WaitForEndOfFrame();
		StartCoroutine(LoadPNG());
	}

	private void OnGUI()
	{
		// OnGUI can run several times per frame, but GUI.Button returns true only on the event
		// that completes the click.
		if (GUI.Button(new Rect(20, 20, 200, 75), "Combine"))
		{
			resultantTexture = null;
			if (overlappingTexture != null)
			{
				CombineTextures(baseTexture, overlappingTexture);
			}
		}

		if (GUI.Button(new Rect(20, 100, 200, 75), "Apply"))
		{
			StartCoroutine(LoadPNG());
		}

		if (GUI.Button(new Rect(20, 200, 200, 75), "Vest"))
		{
			overlappingTexture = Resources.Load("Accessories/Char_M_Vest") as Texture2D;
			if (vestLevelID <= 5)
			vestLevelID++;
		}

		if (GUI.Button(new Rect(20, 300, 200, 75), "Shorts"))
		{
			overlappingTexture = Resources.Load("Accessories/Char_M_Shorts") as Texture2D;
			if (shortsLevelID <= 5)
			shortsLevelID++;
		}

		if (GUI.Button(new Rect(20, 400, 200, 75), "Gloves"))
		{
			overlappingTexture = Resources.Load("Accessories/Char_Gloves") as Texture2D;
			if (glovesLevelID <= 5)
			glovesLevelID++;
		}

		if (GUI.Button(new Rect(20, 500, 200, 75), "Shoes"))
		{
			overlappingTexture = Resources.Load("Accessories/Char_Shoes") as Texture2D;
			if (shoeLevelID <= 5)
			shoeLevelID++;
		}

		if (GUI.Button(new Rect(20, 600, 200, 75), "Reset"))
		{
			shoeLevelID = shortsLevelID = vestLevelID = glovesLevelID = 0;
			accessoryColor = new Color(1, 1, 1);
			CombineTextures(baseTexture, superBackup);
		}
	}

	public void CombineTextures(Texture2D aBaseTexture, Texture2D aToCopyTexture)
	{
		int width = aBaseTexture.width;
		int height = aBaseTexture.height;
		Texture2D combinedTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
		Color32[] baseColors = aBaseTexture.GetPixels32();
		Color32[] overlayColors = aToCopyTexture.GetPixels32();
		Color32[] dest = new Color32[baseColors.Length];
		for (int i = baseColors.Length - 1; i >= 0; i--)
		{
			// Overlay pixels are tinted by accessoryColor and blended by their own alpha. Alpha
			// 255 replaces the base pixel, 0 keeps it, and 128 mixes about half of each. The
			// overlay needs at least as many pixels as the base, in the same layout.
			dest[i] = Color32.Lerp(baseColors[i], (Color32)(overlayColors[i] * accessoryColor), overlayColors[i].a / 255f);
		}
		combinedTexture.SetPixels32(dest);
		combinedTexture.Apply();
		StartCoroutine(SavePNG(combinedTexture));
	}

	IEnumerator SavePNG(Texture2D copyTex)
	{
		// File Path
		string path = Path.Combine(Application.persistentDataPath, "CharacterSkin.png");
		// Encodes the texture into PNG bytes; the texture is not needed after that
		byte[] bytes = copyTex.EncodeToPNG();
		Destroy(copyTex);

		if (File.Exists(path))
		{
			File.WriteAllBytes(path, bytes);
			DebugConsole.Log("File exists and written !!!");
		}
		else
		{
			File.WriteAllBytes(path, bytes);
			DebugConsole.Log("File Written");
		}
		yield return new WaitForEndOfFrame();
	}

	IEnumerator LoadPNG()
	{
		string url = "file://" + Path.Combine(Application.persistentDataPath, "CharacterSkin.png");
		WWW www = new WWW(url);
		yield return www;
		// One texture serves both; the last loaded one (never the backup) and the download are released.
		if (baseTexture != superBackup)
			Destroy(baseTexture);
		baseTexture = www.texture;
		// sharedMaterial changes the material used by every renderer that shares it, not a
		// per-object copy.
		charRenderer.sharedMaterial.mainTexture = baseTexture;
		www.Dispose();
	}
}
