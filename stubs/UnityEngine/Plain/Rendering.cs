// Stand-in for Unity's rendering objects (Renderer, Material, Shader, Texture2D): they hold what the game sets; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Shader shader { get; set; }
		public Color color
		{
			get { object c; return properties.TryGetValue("_Color", out c) ? (Color)c : Color.white; }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) { properties[name] = value; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST.offset"] = value; }
	}

	public class Renderer : Component
	{
		Material m_material;
		int materialOwner;

		// As in Unity, .material is this renderer's own instance: made on first use, or copied when the renderer was copied.
		public Material material
		{
			get
			{
				if (m_material == null) m_material = new Material((Shader)null) { name = name + " (Instance)" };
				else if (materialOwner != GetInstanceID()) m_material = new Material(m_material);
				materialOwner = GetInstanceID();
				return m_material;
			}
			set { m_material = value; materialOwner = GetInstanceID(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}
}
