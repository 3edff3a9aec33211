/*
 * Drives an animated fire shader on the object's SpriteRenderer or UI Image, in edit mode as well
 * as play mode. OnEnable places either ForceMaterial or a new material using the ts/anim/FireSheet
 * shader, then binds the FireSheet texture to _MainTex2. Update copies the inspector values into
 * that material every frame. ShaderChange records which material is in use, 1 for ForceMaterial
 * and 0 for the temporary one, so Update can swap when ForceMaterial is set or cleared. OnDisable,
 * and OnDestroy in the editor, put back a Sprites/Default material.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[System.Serializable] 
public class FireSpriteSheet : MonoBehaviour 
{

	/// <summary>
	/// While true, Update pushes the fields below into the material every frame. OnEnable sets it
	/// back to true whenever no ForceMaterial is set.
	/// </summary>
	[HideInInspector] public bool ActiveChange = true;
	[HideInInspector] public Material ForceMaterial;

	[HideInInspector] public Texture2D __MainTex2;
	/// <summary>
	/// Sent inverted as 1 minus the value, so 1 sends 0 and 0.25 sends 0.75.
	/// </summary>
	[HideInInspector][Range(0, 1.0f)]  public float _Alpha = 1.0f;
	[HideInInspector][Range(64.0f, 256.0f)]  public float _Value1 = 64.0f;
	[HideInInspector][Range(0.0f, 2.0f)]  public float _Value2 = 1.0f;
	[HideInInspector][Range(0.0f, 1.0f)] public float _Value3 = 1.0f;
	[HideInInspector] public float _Value4 = 0.0f;

	[HideInInspector] public bool _AutoScrollX;
	[HideInInspector][Range(0.0f, 10.0f)] public float _AutoScrollSpeedX = 0.0f;
	[HideInInspector] public bool _AutoScrollY;
	[HideInInspector][Range(0.0f, 10.0f)] public float _AutoScrollSpeedY = 0.0f;
	[HideInInspector] public int ShaderChange;
	private Material tempMaterial;
	private Material defaultMaterial;
	private Image CanvasImage;
	public bool _setAtlases;
	private string shader = "ts/anim/FireSheet";

	/// <summary>
	/// Awake when created.
	/// </summary>
	void Awake () 
	{
		// Cached only when an Image exists; sprite objects always go through
		// GetComponent<Renderer>.
		if (gameObject.GetComponent<Image> () != null) 
		{
			CanvasImage = gameObject.GetComponent<Image> ();
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{

		// ShaderChange 0 marks the temporary material as in use, so the first Update with
		// ForceMaterial set switches to ForceMaterial.
		__MainTex2 = Resources.Load("FireSheet") as Texture2D;
		ShaderChange = 0;
		if (gameObject.GetComponent<SpriteRenderer>() != null) 
		{
			GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
		} 
		else if (gameObject.GetComponent<Image> () != null) 
		{
			CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
		}
		_setAtlases = false;

	}

	/// <summary>
	/// Calls the update.
	/// </summary>
	public void CallUpdate ()
	{
		Update ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// Editor mode fix
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) 
		{
			CanvasImage = gameObject.GetComponent<Image> ();
		}
		// Destroys the temporary material, assigns ForceMaterial and gives it the fire shader.
		// ShaderChange 1 stops this from repeating every frame.
		if (ShaderChange == 0 && ForceMaterial != null) 
		{
			ShaderChange = 1;
			if (tempMaterial != null) {
				DestroyImmediate (tempMaterial);
			}

			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial = ForceMaterial;
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material = ForceMaterial;
			}
			ForceMaterial.hideFlags = HideFlags.None;
			ForceMaterial.shader = Shader.Find (shader);
		}
		// ForceMaterial was cleared after being used, so a new temporary material is assigned and
		// ShaderChange returns to 0.
		if (ForceMaterial == null && ShaderChange == 1) 
		{
			if (tempMaterial != null) {
				DestroyImmediate (tempMaterial);
			}
			tempMaterial = new Material (Shader.Find (shader));
			tempMaterial.hideFlags = HideFlags.None;
			tempMaterial.SetTexture ("_MainTex2", __MainTex2);
			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial = tempMaterial;
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material = tempMaterial;
			}
			ShaderChange = 0;
		}
		if (ActiveChange) 
		{
			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Alpha", 1.0f - _Alpha);
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Value1", this._Value1);
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Value2", this._Value2);
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Value3", this._Value3);
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Value4", this._Value4);
				// _TimeS is 1.25 while Time.timeScale is above 1 and 1 otherwise; for example,
				// timeScale 2 gives 1.25 and 0.5 gives 1.
				GetComponent<Renderer> ().sharedMaterial.SetFloat ("_TimeS", Time.timeScale > 1.0f ? 1.25f : 1.0f);
				// Atlas UVs are sent once, until Start clears the flag. They are written only when
				// TextureHelper reports a sub-texture, but the flag is set either way.
				if (!_setAtlases) 
				{
					if (TextureHelper.IsSubTexture (gameObject.GetComponent<SpriteRenderer> ())) 
					{
						GetComponent<Renderer> ().sharedMaterial.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4 (GetComponent<SpriteRenderer> ()));
					}
					_setAtlases = true;
				}
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material.SetFloat ("_Alpha", 1.0f - _Alpha);
				CanvasImage.material.SetFloat ("_Value1", this._Value1);
				CanvasImage.material.SetFloat ("_Value2", this._Value2);
				CanvasImage.material.SetFloat ("_Value3", this._Value3);
				CanvasImage.material.SetFloat ("_Value4", this._Value4);
				CanvasImage.material.SetFloat ("_TimeS", Time.timeScale > 1.0f ? 1.25f : 1.0f);
				if (!_setAtlases) 
				{
					if (TextureHelper.IsSubTexture (gameObject.GetComponent<Image> ())) 
					{
						CanvasImage.material.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4 (gameObject.GetComponent<Image> ()));
					}
					_setAtlases = true;
				}
			}

			 
		}
	}

	/// <summary>
	/// Error handling.
	/// </summary>
	void OnDestroy ()
	{
		// Editor mode fix
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) 
		{
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		// Cleanup runs only in the editor outside play mode.
		if (Application.isPlaying == false && Application.isEditor) 
		{
			if (tempMaterial != null) {
				DestroyImmediate (tempMaterial);
			}
			if (gameObject.activeSelf && defaultMaterial != null) 
			{
				if (gameObject.GetComponent<SpriteRenderer> () != null) 
				{
					GetComponent<Renderer> ().sharedMaterial = defaultMaterial;
					GetComponent<Renderer> ().sharedMaterial.hideFlags = HideFlags.None;
				} 
				else if (gameObject.GetComponent<Image> () != null) 
				{
					CanvasImage.material = defaultMaterial;
					CanvasImage.material.hideFlags = HideFlags.None;
				}
			}

		}
	}

	/// <summary>
	/// Disable this instance.
	/// </summary>
	void OnDisable() 
	{
		// Editor mode fix
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) 
		{
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		// Restores the default material only while the GameObject itself is active. Disabling just
		// this component puts it back, while deactivating the GameObject leaves the fire material
		// in place.
		if (gameObject.activeSelf && defaultMaterial != null) 
		{
			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial = defaultMaterial;
				GetComponent<Renderer> ().sharedMaterial.hideFlags = HideFlags.None;
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material = defaultMaterial;
				CanvasImage.material.hideFlags = HideFlags.None;
			}
		}
	}

	/// <summary>
	/// Enable this instance.
	/// </summary>
	void OnEnable () 
	{
		// Editor mode fix
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) 
		{
			CanvasImage = gameObject.GetComponent<Image> (); 
		}

		if (defaultMaterial == null) 
		{
			defaultMaterial = new Material (Shader.Find ("Sprites/Default"));
		}

		// Without ForceMaterial, each enable creates a new temporary material. Otherwise
		// ForceMaterial gets the fire shader and is used directly.
		if (ForceMaterial == null) 
		{
			ActiveChange = true;
			if (tempMaterial != null) {
				DestroyImmediate (tempMaterial);
			}
			tempMaterial = new Material (Shader.Find (shader));
			tempMaterial.hideFlags = HideFlags.None;
			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial = tempMaterial;
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material = tempMaterial;
			}

			__MainTex2 = Resources.Load("FireSheet") as Texture2D;
		}
		else
		{
			ForceMaterial.shader = Shader.Find (shader);
			ForceMaterial.hideFlags = HideFlags.None;
			if (gameObject.GetComponent<SpriteRenderer> () != null) 
			{
				GetComponent<Renderer> ().sharedMaterial = ForceMaterial;
			} 
			else if (gameObject.GetComponent<Image> () != null) 
			{
				CanvasImage.material = ForceMaterial;
			}

			__MainTex2 = Resources.Load("FireSheet") as Texture2D;
		}

		// Repeat wrapping makes UVs outside 0 to 1 tile the texture. Nothing is bound if the
		// FireSheet resource failed to load.
		if (__MainTex2)
		{
			__MainTex2.wrapMode = TextureWrapMode.Repeat;
			if (gameObject.GetComponent<SpriteRenderer>() != null) 
			{
				GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
			} 
			else if (gameObject.GetComponent<Image>() != null) 
			{
				CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
			}
		}
	}
}
