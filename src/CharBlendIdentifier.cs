using UnityEngine;

/// <summary>
/// Blend-shape indices of the character mesh that are not muscles. The muscles take male 3-14 and
/// female 0 and 2-12 (NormalMapper), so the fist sits on a free index of each mesh.
/// </summary>
public class CharBlendIdentifier : MonoBehaviour
{
	private static CharBlendIdentifier _instance = null;

	public static CharBlendIdentifier instance
	{
		get
		{
			// Holds no scene references, so a new one is as good as a placed one.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(CharBlendIdentifier)) as CharBlendIdentifier;

				if (!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "CharBlendIdentifier";
					_instance = obj.AddComponent(typeof(CharBlendIdentifier)) as CharBlendIdentifier;
				}
			}
			return _instance;
		}
	}

	private const int maleFist = 2;
	private const int femaleFist = 13;

	/// <summary>
	/// The clenched-fist blend shape of the current user's gender.
	/// </summary>
	public int Fist
	{
		get
		{
			// Any gender value other than "M" uses the female mesh, as NormalMapper does.
			return UserInfoDetailC.user_gender == "M" ? maleFist : femaleFist;
		}
	}
}
