using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Puts bought accessories onto the character's skin (blended as ReadWrite.CombineTextures does)
/// and hands the new skin to the server, which keeps it.
/// </summary>
public class CombineTexture : MonoBehaviour
{
	#region Singleton

	private static CombineTexture _instance = null;

	public static CombineTexture Instance
	{
		get
		{
			// Holds no scene references, so a new one is as good as a placed one.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(CombineTexture)) as CombineTexture;

				if (!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "CombineTexture";
					_instance = obj.AddComponent(typeof(CombineTexture)) as CombineTexture;
				}
			}
			return _instance;
		}
	}

	#endregion Singleton

	/// <summary>
	/// Writes the skin from the server to persistentDataPath/CharacterSkin.jpg and puts it on the
	/// character.
	/// </summary>
	public IEnumerator SaveJPG(byte[] bytes)
	{
		string path = Path.Combine(Application.persistentDataPath, "CharacterSkin.jpg");
		File.WriteAllBytes(path, bytes);
		yield return new WaitForEndOfFrame();

		Texture2D skin = new Texture2D(2, 2);
		skin.LoadImage(bytes);
		CharacterManager.instance.skinMeshRenderer.material.mainTexture = skin;
	}

	/// <summary>
	/// Puts the skin without accessories back.
	/// </summary>
	public void Reset()
	{
		ApplySkin(CharacterManager.instance.BareSkin());
	}

	// Each accessory has one texture; the level bought does not change it.
	public void shorts(string level)
	{
		AddAccessory("Accessories/Char_M_Shorts");
	}

	public void gloves(string level)
	{
		AddAccessory("Accessories/Char_Gloves");
	}

	public void singlet(string level)
	{
		AddAccessory("Accessories/Char_M_Vest");
	}

	public void shoes(string level)
	{
		AddAccessory("Accessories/Char_Shoes");
	}

	/// <summary>
	/// Blends the accessory over the character's current skin and applies the result.
	/// </summary>
	private void AddAccessory(string resourcePath)
	{
		Texture2D accessory = Resources.Load(resourcePath) as Texture2D;
		Texture2D skin = CharacterManager.instance.skinMeshRenderer.material.mainTexture as Texture2D;
		if (skin == null)
		{
			skin = CharacterManager.instance.BareSkin();
		}
		ApplySkin(Combine(skin, accessory));
	}

	/// <summary>
	/// ReadWrite.CombineTextures' blend: each skin pixel moves towards the accessory pixel by the
	/// accessory's alpha, so clear accessory pixels keep the skin. An accessory of another size is
	/// read at the matching place.
	/// </summary>
	private Texture2D Combine(Texture2D baseTexture, Texture2D accessory)
	{
		int width = baseTexture.width;
		int height = baseTexture.height;
		Texture2D result = new Texture2D(width, height, TextureFormat.ARGB32, false);
		Color32[] baseColors = baseTexture.GetPixels32();
		Color32[] accessoryColors = accessory.GetPixels32();
		Color32[] dest = new Color32[baseColors.Length];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				int i = y * width + x;
				Color32 over = accessoryColors[(y * accessory.height / height) * accessory.width + x * accessory.width / width];
				dest[i] = Color32.Lerp(baseColors[i], over, over.a / 255f);
			}
		}
		result.SetPixels32(dest);
		result.Apply();
		return result;
	}

	/// <summary>
	/// Puts the skin on the character and sends it to the server as a JPG (userAddImage).
	/// </summary>
	private void ApplySkin(Texture2D skin)
	{
		CharacterManager.instance.skinMeshRenderer.material.mainTexture = skin;
		WebServiceManager.instance.StartCoroutine(WebServiceManager.instance.UpdateCharacterSkin(skin.EncodeToJPG()));
	}
}
