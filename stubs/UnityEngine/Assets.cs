// Stands in for the Unity engine (rendering assets that draw nothing, TextAsset, ScriptableObject, uGUI Image, attributes), written from the callers in this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> sAll = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, made on first request and reused after that. Unity's
		/// Shader.Find returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!sAll.TryGetValue(name, out s)) sAll[name] = s = new Shader { mName = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> mFloats = new Dictionary<string, float>();

		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
			mName = shader != null ? shader.name : "";
		}
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mName = source.name;
			mFloats = new Dictionary<string, float>(source.mFloats);
		}

		public Shader shader { get; set; }
		public Color color { get; set; }
		/// <summary>
		/// Always true in this stub, whereas Unity answers whether the material's shader has that
		/// property.
		/// </summary>
		public bool HasProperty(string propertyName) { return true; }
		public void SetFloat(string propertyName, float value) { mFloats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float v;
			return mFloats.TryGetValue(propertyName, out v) ? v : 0f;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material mShared;
		Material mOwn;
		public bool enabled = true;

		public Material sharedMaterial { get { return mShared; } set { mShared = value; } }
		// the renderer's own copy, made on first use
		public Material material
		{
			get
			{
				if (mOwn == null || mShared != mOwn) mShared = mOwn = mShared != null ? new Material(mShared) : new Material(Shader.Find("Sprites/Default"));
				return mOwn;
			}
			set { mShared = mOwn = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	public class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class DisallowMultipleComponent : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type mType;
		public RequireComponent(Type requiredComponent) { mType = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public virtual Material material { get; set; }
	}

	public class Image : Graphic { }
}
