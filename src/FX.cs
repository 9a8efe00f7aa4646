/*
 * Applies a shader effect to the first of a UIWidget, a UI Image or a Renderer found on this
 * object, checked in that order. Start calls Initialize, which assigns either a new material built
 * from ShaderName() or SharedMaterial with its shader replaced, and then calls Reset. Each Update
 * uses ShaderChange as a 0/1 flag to move between SharedMaterial and a temporary material. While
 * ActiveChange is true, Update also copies the inspector values into the material.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

// fix the problem of assetBundle shader
public partial class FX : MonoBehaviour
{
	#region Field
	public Material SharedMaterial;
	private Material mTempMaterial;

	private Material mDefaultMaterial;

	private UnityEngine.UI.Image mCanvasImage;
	private Renderer mRen;
	private UIWidget mWidget;

	[Range(0.0f, 1.0f)]
	public float Alpha = 1.0f;
	[Range(0.0f, 1.0f)]
	public float Distortion = 1;
	[Range(0.0f, 1.0f)]
	public float TurnToLiquid = 0.052f;
	[Range(0.0f, 4.0f)]
	public float Speed = 1;

	public Color Color = Color.white;
	#endregion

	#region Property
	public bool ActiveChange
	{
		get;
		set;
	}

	public int ShaderChange
	{
		get;
		set;
	}

	/// <summary>
	/// Reads and writes only the component kept by Awake, and returns null if there is none. For a
	/// Renderer it uses sharedMaterial, so changes reach every object sharing that material.
	/// </summary>
	public Material material
	{
		get
		{
			if (mWidget != null)
			{
				return mWidget.material;
			}

			if (mCanvasImage != null)
			{
				return mCanvasImage.material;
			}

			if (mRen != null)
			{
				return mRen.sharedMaterial;
			}

			return null;
		}

		set
		{
			if (mWidget != null)
			{
				mWidget.material = value;
			}
			else if (mCanvasImage != null)
			{
				mCanvasImage.material = value;
			}
			else if (mRen != null)
			{
				// A renderer that already has a material keeps it: that material is stored in
				// SharedMaterial and only its shader is swapped, so the assigned material itself
				// is not used.
				if (mRen.sharedMaterial != null)
				{
					SharedMaterial = mRen.sharedMaterial;
					mRen.sharedMaterial.shader = value.shader;
				}
				else
				{
					mRen.sharedMaterial = value;
				}
			}
		}
	}
	#endregion

	#region Unity_Basic
	void Awake()
	{
		mWidget = GetComponent<UIWidget>();

		if (mWidget != null)
		{
			return;
		}

		mCanvasImage = GetComponent<UnityEngine.UI.Image>();

		if (mCanvasImage != null)
		{
			return;
		}

		mRen = GetComponent<Renderer>();

		if (mRen != null)
		{
			return;
		}
	}

	void Start()
	{
		Initialize();
	}
	#endregion

	#region PublicMethod
	public virtual void Initialize()
	{
		if (mDefaultMaterial == null)
		{
			mDefaultMaterial = new Material(Shader.Find("Sprites/Default"));
		}

		if (SharedMaterial == null)
		{
			ActiveChange = true;
			mTempMaterial = new Material(Shader.Find(ShaderName()));
			mTempMaterial.hideFlags = HideFlags.None;

			material = mTempMaterial;
		}
		else
		{
			SharedMaterial.shader = Shader.Find(ShaderName());
			SharedMaterial.hideFlags = HideFlags.None;

			material = SharedMaterial;
		}

		Reset();
	}
		
	public virtual void Reset()
	{
		ActiveChange = true;
		ShaderChange = 0;
	}

	public void CallUpdate()
	{
		Update();
	}

	void Update()
	{
		// ShaderChange 0 means SharedMaterial has not been applied since the last Reset. Setting
		// the flag to 1 makes this branch run once.
		if (ShaderChange == 0 && SharedMaterial != null)
		{
			ShaderChange = 1;

			if (mTempMaterial != null)
			{
				DestroyImmediate(mTempMaterial);
			}

			material = SharedMaterial;
			SharedMaterial.hideFlags = HideFlags.None;
			SharedMaterial.shader = Shader.Find(ShaderName());
		}

		// Runs when SharedMaterial is cleared after being applied. A new temporary material takes
		// its place and the flag returns to 0.
		if (SharedMaterial == null && ShaderChange == 1)
		{
			if (mTempMaterial != null)
			{
				DestroyImmediate(mTempMaterial);
			}

			mTempMaterial = new Material(Shader.Find(ShaderName()));
			mTempMaterial.hideFlags = HideFlags.None;
			material = mTempMaterial;

			ShaderChange = 0;
		}

		if (ActiveChange)
		{
			SetFloat();
		}
	}

	public virtual void SetFloat()
	{
		// Alpha is inverted for the shader: an Alpha of 0.3 sends 0.7.
		material.SetFloat("_Alpha", 1 - Alpha);
		material.SetFloat("_Distortion", Distortion);
		material.SetFloat("_Speed", Speed);
		material.SetFloat("TurnToLiquid", TurnToLiquid);
	}

	void OnDestroy()
	{
		// In the editor outside play mode the temp material is destroyed and the default sprite
		// material put back; in play both materials made here go with the object.
		if (!Application.isPlaying && Application.isEditor)
		{
			if (mTempMaterial != null)
			{
				DestroyImmediate(mTempMaterial);
			}

			if (gameObject.activeSelf && mDefaultMaterial != null)
			{
				material = mDefaultMaterial;
				material.hideFlags = HideFlags.None;
			}
		}
		else
		{
			Destroy(mTempMaterial);
			Destroy(mDefaultMaterial);
		}
	}
	#endregion
}
