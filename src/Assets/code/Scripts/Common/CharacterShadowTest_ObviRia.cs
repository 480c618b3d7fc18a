/*
 * Uses the same render-texture and projector shadow as the bounds-based class, but follows
 * mainPlayer's position with a fixed size of 2.5 units instead of measuring renderers. Awake turns
 * the component off when QualityManager reports a quality below Medium. The generated materials,
 * shaders, texture and GameObject are flagged HideAndDontSave, so they stay out of the hierarchy
 * and are not saved with the scene; OnDisable destroys the object and the texture.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterShadowTest_ObviRia : MonoBehaviour {
	//是否启用模糊图片
	public bool isUsedBlur;
	/// <summary>
	/// Same flat-color replacement shader as the bounds-based class.
	/// </summary>
	static string shadowMatString = 
		@"Shader ""Hidden/ShadowMat"" {
			Properties {
				_ShadowLightness (""_ShadowLightness"", Color) = (0,0,0,0)
			}
			SubShader {
				Pass {
					Cull Off ZWrite Off
					Color [_ShadowLightness]
		
				}
			}
			Fallback off
		}";
    static string projectorMatString =
        @"	Shader ""Hidden/ShadowProjectorMultiply"" { 
	Properties {
		_ShadowTex (""Cookie"", 2D) = ""white"" { TexGen ObjectLinear }
		_FalloffTex (""FallOff"", 2D) = ""white"" { TexGen ObjectLinear	}
	}
	Subshader {
		Pass {
			ZWrite off
			Offset -1, -1
			Fog { Color (1, 1, 1) }
			ColorMask RGB
			Blend DstColor Zero
			SetTexture [_ShadowTex] {
				combine texture, ONE - texture
				Matrix [_Projector]
			}
			SetTexture [_FalloffTex] {
				constantColor (1,1,1,0)
				combine previous lerp (texture) constant
				Matrix [_ProjectorClip]
			}
		}
	}
}";
	/// <summary>
	/// Chosen when falloffTex is null; it lacks the falloff stage.
	/// </summary>
	static string projectorMatNoFallOffString = 
		@"	Shader ""Hidden/ShadowProjectorMultiply"" { 
	Properties {
		_ShadowTex (""Cookie"", 2D) = ""white"" { TexGen ObjectLinear }
		_FalloffTex (""FallOff"", 2D) = ""white"" { TexGen ObjectLinear	}
	}
	Subshader {
		Pass {
			ZWrite off
			Offset -1, -1
			Fog { Color (1, 1, 1) }
			ColorMask RGB
			Blend DstColor Zero
			SetTexture [_ShadowTex] {
				combine texture, ONE - texture
				Matrix [_Projector]
			}
		}
	}
}";
	
	public Material m_ShadowMaterial;
	/// <summary>
	/// Lazily compiled; the hide flags keep the generated shader and material out of the hierarchy
	/// and out of saved scenes.
	/// </summary>
	Material shadowMaterial{
		get {
			if (m_ShadowMaterial == null) {
				m_ShadowMaterial = new Material (shadowMatString);
                m_ShadowMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
                m_ShadowMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_ShadowMaterial;
		}
	}
	
	public Material m_ProjectorMaterial;
	Material projectorMaterial{
		get {
			if (m_ProjectorMaterial == null) {
				m_ProjectorMaterial = new Material (projectorMatString);
                m_ProjectorMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
                m_ProjectorMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_ProjectorMaterial;
		}
	}
	
	public Material m_ProjectorNoFallOffMaterial;
	Material projectorNoFallOffMaterial{
		get {
			if (m_ProjectorNoFallOffMaterial == null) {
				m_ProjectorNoFallOffMaterial = new Material (projectorMatNoFallOffString);
                m_ProjectorNoFallOffMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
                m_ProjectorNoFallOffMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_ProjectorNoFallOffMaterial;
		}
	}
	
	public Transform lightTrans;
	public Texture falloffTex;

	float mLightNess;
    RenderTexture mShadowmap;
    public Camera mShadowCamera;
    public Projector mShowProjector;
	public Transform mShowProjectorTrans;
	public Transform parentTransform;
    public Shader mShowShader;
    /// <summary>
    /// Not serialized, so any inspector value is dropped and each instance starts at 0.7.
    /// </summary>
    [System.NonSerialized]
	public float lightNess = 0.7f;
	public float castingDistance = 10.0f;
	public int textureSize = 512;
	public LayerMask shadowCasterLayer = 0;
	public LayerMask shadowReceiverLayer = -1;
    public Transform mainPlayer;
    /// <summary>
    /// Fixed half-width of the shadow area: the camera and projector cover a 5 × 5 unit square.
    /// </summary>
    private float shadowSize = 2.5f;
	void Awake () {
        // Disabling in Awake stops OnEnable from running, so no camera, projector or texture is
        // built on low quality settings.
        if (QualityManager.CurrentQuality < Quality.Medium)
        {
            enabled = false;
            return;
        }
        if (parentTransform == null)
        {
			parentTransform = transform;
		}
        if (QualityManager.CurrentQuality < Quality.Medium)
        {
            enabled = false;
            return;
        }
    }


    /// <summary>
    /// Unlike the bounds-based class, no renderer list is gathered; the camera's culling mask alone
    /// selects the casters.
    /// </summary>
    void OnEnable () {
		if (lightTrans == null || shadowCasterLayer == 0)
        {
			Debug.Log ("No shadow caster layer assigned! Disabling CharacterShadow script");
			enabled = false;
			return;
		}
		// 去除能被参与阴影投射的组件
		shadowReceiverLayer &= ~shadowCasterLayer;
		// Create RenderTexture
		mShadowmap = new RenderTexture (textureSize, textureSize, 0);
		if (SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGB1555)) {
			mShadowmap.format = RenderTextureFormat.ARGB1555;
		}

        mShadowmap.hideFlags = HideFlags.HideAndDontSave;
        mShadowmap.name = " _Shadowmap";
		mShadowmap.useMipMap = false;
		// Create Shadow Projector
		GameObject ShadowProject = new GameObject("_ShadowProjector");

        // The hidden object is not listed in the hierarchy, so OnDisable is the place it is
        // cleaned up.
        ShadowProject.hideFlags = HideFlags.HideAndDontSave;

		mShowProjectorTrans = ShadowProject.transform;
		
		mShowProjectorTrans.localRotation = Quaternion.AngleAxis (90f, Vector3.right);
		// Create Shadow Camera
		mShowShader = shadowMaterial.shader;
		// Setup shadow rendering camera
		mShadowCamera = ShadowProject.AddComponent<Camera>();
		mShadowCamera.clearFlags = CameraClearFlags.SolidColor;
		mShadowCamera.backgroundColor = Color.white;
		mShadowCamera.cullingMask = shadowCasterLayer; 

		mShadowCamera.orthographic = true;
		mShadowCamera.aspect = 1.0f;
		mShadowCamera.renderingPath = RenderingPath.VertexLit;
		mShadowCamera.targetTexture = mShadowmap;
		if(isUsedBlur)
        {
			mShadowCamera.gameObject.AddComponent<ShadowBlur> ();
		}
		mShadowCamera.SetReplacementShader (mShowShader, null);
		Material tempMat = (falloffTex == null)?projectorNoFallOffMaterial:projectorMaterial;
        // Also applied when the material came from the inspector.
        tempMat.shader.hideFlags = HideFlags.HideAndDontSave;
        tempMat.hideFlags = HideFlags.HideAndDontSave;
        tempMat.SetTexture ("_ShadowTex", mShadowmap);
		if (falloffTex != null) {
			tempMat.SetTexture("_FalloffTex", falloffTex);
		}
		mShowProjector = ShadowProject.AddComponent<Projector>();
		mShowProjector.orthographic = true;
		mShowProjector.ignoreLayers = ~shadowReceiverLayer;
		mShowProjector.material = tempMat;
	}
	
	void LateUpdate () {
		// Until mainPlayer is assigned, the camera and projector keep their default placement and
		// sizes.
		if (mainPlayer == null)
        {
			return;
		}
		// Centers the projection on the player each frame, after movement has run in Update.
		mShowProjectorTrans.position = mainPlayer.position;
		if (lightTrans != null) {
			mShowProjectorTrans.rotation = lightTrans.rotation;
		}
		mShadowCamera.orthographicSize = shadowSize;
		// The near plane at -2.5 and far plane at 2.5 take in casters on both sides of the
		// player's position.
		mShadowCamera.nearClipPlane = -shadowSize;
		mShadowCamera.farClipPlane = shadowSize;
		mShowProjector.orthoGraphicSize = shadowSize;
		// With castingDistance 10, the projector's near plane is -0.5 and its far plane is 9.5.
		mShowProjector.nearClipPlane = -shadowSize * 0.2f;
		mShowProjector.farClipPlane = mShowProjector.nearClipPlane + castingDistance;
		lightNess = Mathf.Clamp01 (lightNess);
		// mLightNess starts at 0, so the default 0.7 is pushed on the first frame.
		if (lightNess != mLightNess) {
			mLightNess = lightNess;
			Shader.SetGlobalColor ("_ShadowLightness", new Color (mLightNess, mLightNess, mLightNess, 0.0f));
		}
	}
	/// <summary>
	/// The lazily created materials survive this and are reused on the next enable.
	/// </summary>
	void OnDisable () {
		if (mShowProjectorTrans!=null)
        {
			mShowProjectorTrans.parent = null;
			DestroyImmediate( mShowProjectorTrans.gameObject );
		}
		mShowProjectorTrans = null;
		mShadowCamera = null;
		mShowProjector = null;
		if (mShadowmap != null) {
			DestroyImmediate (mShadowmap);
		}
		mShadowmap = null;
    }
}
