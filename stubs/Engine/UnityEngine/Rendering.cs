// Stand-in for the Unity engine's rendering objects: Material, Renderer, SkinnedMeshRenderer, Camera (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps its textures by property name ("_MainTex" is mainTexture).</summary>
	public class Material : Object
	{
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material() { }

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		internal override void OnCloned()
		{
			m_Textures = new Dictionary<string, Texture>(m_Textures);
		}
	}

	/// <summary>Holds a material. Reading material gives this renderer its own copy of the shared one (as Unity does).</summary>
	public class Renderer : Component
	{
		Material m_Shared;
		bool m_Instanced;

		public Material sharedMaterial
		{
			get { return m_Shared; }
			set { m_Shared = value; m_Instanced = false; }
		}

		public Material material
		{
			get
			{
				if (!m_Instanced && m_Shared != null)
				{
					Material copy = (Material)Instantiate(m_Shared);
					copy.name = m_Shared.name + " (Instance)";
					m_Shared = copy;
				}
				m_Instanced = true;
				return m_Shared;
			}
			set { m_Shared = value; m_Instanced = true; }
		}

		// A copied renderer shares the original's current material until it reads material.
		internal override void OnCloned()
		{
			m_Instanced = false;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		Dictionary<int, float> m_Weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value) { m_Weights[index] = value; }

		public float GetBlendShapeWeight(int index)
		{
			float v;
			return m_Weights.TryGetValue(index, out v) ? v : 0f;
		}

		internal override void OnCloned()
		{
			base.OnCloned();
			m_Weights = new Dictionary<int, float>(m_Weights);
		}
	}

	/// <summary>An orthographic camera; main is the enabled one tagged "MainCamera".</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; }
		public Rect rect { get; set; }

		public Camera()
		{
			orthographicSize = 5f;
			rect = new Rect(0f, 0f, 1f, 1f);
		}

		public static Camera main
		{
			get
			{
				foreach (Component c in World.components)
				{
					Camera cam = c as Camera;
					if ((object)cam != null && !cam.m_Destroyed && cam.m_Enabled && cam.gameObject.tag == "MainCamera" && cam.gameObject.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		/// <summary>Pixels from the bottom-left of the screen; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = rect;
			float pw = r.width * Screen.width, ph = r.height * Screen.height;
			float aspect = ph > 0f ? pw / ph : 1f;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float size = orthographicSize == 0f ? 1f : orthographicSize;
			float sx = (local.x / (size * aspect) + 1f) * 0.5f * pw + r.x * Screen.width;
			float sy = (local.y / size + 1f) * 0.5f * ph + r.y * Screen.height;
			return new Vector3(sx, sy, local.z);
		}
	}
}
