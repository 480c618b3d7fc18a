/*
 * Draws the shadow-casting renderers under parentTransform into a square render texture with an
 * orthographic camera, then projects that texture onto receiver layers with a Projector whose
 * shader multiplies the scene color. OnEnable builds the render texture and one new GameObject
 * holding both the camera and the projector, picks a material, and collects the caster renderers.
 * Each LateUpdate combines the collected renderers' bounds into one box, moves the shared object
 * to the box center, turns it to match lightTrans, and sizes the camera and projector from the
 * box's largest side. OnDisable destroys the object and the texture, so each enable rebuilds them.
 */
using UnityEngine;
using System.Collections.Generic;
public class CharacterShadowTest_ObveRex : MonoBehaviour {
    //是否启用模糊图片
    public bool isUsedBlur;
    /// <summary>
    /// Replacement shader for the shadow camera: every caster is drawn in the flat global
    /// _ShadowLightness color with culling and depth writes off, so against the white clear color
    /// the texture holds a silhouette.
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
    /// <summary>
    /// Projector shader: Blend DstColor Zero multiplies the receiving surface by the cookie color,
    /// and the second stage weights that result with the falloff texture sampled through
    /// _ProjectorClip.
    /// </summary>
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
    /// Same projector shader without the falloff stage; OnEnable uses it when falloffTex is null.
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

    // 阴影材质
    public Material m_ShadowMaterial;
    // 阴影材质接口
    Material shadowMaterial {
        // A material assigned in the inspector is used as it is; the shader string is compiled
        // only when the field is empty.
        get {
            if (m_ShadowMaterial == null) {
                m_ShadowMaterial = new Material(shadowMatString);
            }
            return m_ShadowMaterial;
        }
    }

    // 投射材质
    public Material m_ProjectorMaterial;
    // 投射材质接口
    Material projectorMaterial {
        get {
            if (m_ProjectorMaterial == null) {
                m_ProjectorMaterial = new Material(projectorMatString);
            }
            return m_ProjectorMaterial;
        }
    }

    // 无衰减材质
    public Material m_ProjectorNoFallOffMaterial;
    // 无衰减材质接口
    Material projectorNoFallOffMaterial {
        get {
            if (m_ProjectorNoFallOffMaterial == null) {
                m_ProjectorNoFallOffMaterial = new Material(projectorMatNoFallOffString);
            }
            return m_ProjectorNoFallOffMaterial;
        }
    }

    // 光源方向
    public Transform lightTrans;
    // 衰减贴图
    public Texture falloffTex;
    // 投射阴影的渲染组件
    List<Renderer> mRenderList;
    float mLightNess;
    RenderTexture mShadowmap;
    public Camera mShadowCamera;
    public Projector mShowProjector;
    public Transform mShowProjectorTrans;
    public Transform parentTransform;
    public Shader mShowShader;
    public float lightNess = 0.3f;
    public float castingDistance = 10.0f;
    public int textureSize = 512;
    public LayerMask shadowCasterLayer = 0;
    public LayerMask shadowReceiverLayer = -1;

    void Awake() {

        // Awake runs before the first OnEnable, so the list exists when OnEnable calls
        // GetAllRender.
        mRenderList = new List<Renderer>();
        if (parentTransform == null) {
            parentTransform = transform;
        }
    }
    /// <summary>
    ///  获取parentTransform中所有要投射阴影的组件
    /// </summary>
    public void GetAllRender() {
        // Clearing first lets this be called again, for example after children change, without
        // adding renderers twice.
        mRenderList.Clear();

        Transform parentTrans = parentTransform;
        // The parameterless overload skips inactive children, so renderers activated later need
        // another call.
        Renderer[] allRenders = parentTrans.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < allRenders.Length; ++i) {
            // Keeps a renderer only if its layer bit is set in the mask, e.g. layer 8 gives 1 << 8
            // = 256, which must be set in shadowCasterLayer.value.
            if (allRenders[i] != null && ((1 << allRenders[i].gameObject.layer) & shadowCasterLayer.value) != 0) {
                mRenderList.Add(allRenders[i]);
            }
        }
    }


    /// <summary>
    /// Builds the world-space box enclosing every non-null collected renderer. It returns false
    /// when the list is empty or every entry is null; center and extents then come from the
    /// float.MaxValue/MinValue seeds and the caller must ignore them. Extents here are the full
    /// width max - min, not half. Example: boxes centered at (0,0,0) and (4,0,0), both with extents
    /// (1,1,1), give min x -1 and max x 5, so center x 2 and extents x 6.
    /// </summary>
    bool GetAllRendereBounds(out Vector3 center, out Vector3 extents) {
        int size = mRenderList.Count;
        bool bResult = false;
        Vector3 minValue = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 maxValue = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        for (int i = 0; i < size; ++i) {
            Renderer tempRender = mRenderList[i];
            if (tempRender != null) {
                Bounds retBound = tempRender.bounds;
                Vector3 retCenter = retBound.center;
                Vector3 retExtents = retBound.extents;
                float tempValue = retCenter.x - retExtents.x;
                if (tempValue < minValue.x) {
                    minValue.x = tempValue;
                }
                tempValue = retCenter.x + retExtents.x;
                if (tempValue > maxValue.x) {
                    maxValue.x = tempValue;
                }
                tempValue = retCenter.y - retExtents.y;
                if (tempValue < minValue.y) {
                    minValue.y = tempValue;
                }
                tempValue = retCenter.y + retExtents.y;
                if (tempValue > maxValue.y) {
                    maxValue.y = tempValue;
                }
                tempValue = retCenter.z + retExtents.z;
                if (tempValue > maxValue.z) {
                    maxValue.z = tempValue;
                }
                tempValue = retCenter.z - retExtents.z;
                if (tempValue < minValue.z) {
                    minValue.z = tempValue;
                }
                bResult = true;
            }
        }
        center.x = 0.5f * (maxValue.x + minValue.x);
        center.y = 0.5f * (maxValue.y + minValue.y);
        center.z = 0.5f * (maxValue.z + minValue.z);
        extents.x = 1.0f * (maxValue.x - minValue.x);
        extents.y = 1.0f * (maxValue.y - minValue.y);
        extents.z = 1.0f * (maxValue.z - minValue.z);
        return bResult;
    }

    void OnEnable() {
        // LayerMask converts to int here, so a mask with no layers set counts as unassigned.
        if (lightTrans == null || shadowCasterLayer == 0) {
            Debug.Log("No shadow caster layer assigned! Disabling CharacterShadow script");
            enabled = false;
            return;
        }
        // 去除能被参与阴影投射的组件
        shadowReceiverLayer &= ~shadowCasterLayer;
        // Create RenderTexture
        mShadowmap = new RenderTexture(textureSize, textureSize, 0);
        // ARGB1555 keeps only one bit of alpha; if unsupported the texture keeps the format it was
        // created with.
        if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB1555)) {
            mShadowmap.format = RenderTextureFormat.ARGB1555;
        }
        mShadowmap.name = " _Shadowmap";
        mShadowmap.useMipMap = false;
        // Create Shadow Projector
        GameObject ShadowProject = new GameObject("_ShadowProjector");
        mShowProjectorTrans = ShadowProject.transform;
        // Points the object down the world Y axis until LateUpdate copies the light's rotation.
        mShowProjectorTrans.localRotation = Quaternion.AngleAxis(90f, Vector3.right);
        // Create Shadow Camera
        mShowShader = shadowMaterial.shader;
        // Setup shadow rendering camera
        mShadowCamera = ShadowProject.AddComponent<Camera>();
        // The white clear color means texels with no caster leave the receiver unchanged under the
        // multiply blend.
        mShadowCamera.clearFlags = CameraClearFlags.SolidColor;
        mShadowCamera.backgroundColor = Color.white;
        mShadowCamera.cullingMask = shadowCasterLayer;
        mShadowCamera.orthographic = true;
        mShadowCamera.aspect = 1.0f;
        mShadowCamera.renderingPath = RenderingPath.VertexLit;
        mShadowCamera.targetTexture = mShadowmap;

        if (isUsedBlur) {
            mShadowCamera.gameObject.AddComponent<ShadowBlur>();
        }
        // An empty tag makes the camera draw every visible object with the replacement shader.
        mShadowCamera.SetReplacementShader(mShowShader, null);
        Material tempMat = (falloffTex == null) ? projectorNoFallOffMaterial : projectorMaterial;
        tempMat.SetTexture("_ShadowTex", mShadowmap);
        if (falloffTex != null) {
            tempMat.SetTexture("_FalloffTex", falloffTex);
        }
        mShowProjector = ShadowProject.AddComponent<Projector>();
        mShowProjector.orthographic = true;
        // Casters were removed from the receiver mask above, so the projector skips them and the
        // character does not darken itself.
        mShowProjector.ignoreLayers = ~shadowReceiverLayer;
        mShowProjector.material = tempMat;
        // Renderers are gathered only here; later changes to the hierarchy need an explicit
        // GetAllRender call.
        GetAllRender();
    }

    void LateUpdate() {
        Vector3 ext;
        Vector3 center;
        // The projection size is the largest box side; with box sides (6, 2, 2), size is 6. When
        // no renderer is found, nothing is moved or resized this frame.
        if (GetAllRendereBounds(out center, out ext)) {
            float size = ext.x;
            if (ext.y > size) {
                size = ext.y;
            }
            if (ext.z > size) {
                size = ext.z;
            }
            mShowProjectorTrans.position = center;
            if (lightTrans != null) {
                mShowProjectorTrans.rotation = lightTrans.rotation;
            }
            mShadowCamera.orthographicSize = size;
            // A negative near plane lets the camera, which sits at the box center, capture casters
            // both in front of it and behind it.
            mShadowCamera.nearClipPlane = -size;
            mShadowCamera.farClipPlane = size;
            mShowProjector.orthoGraphicSize = size;
            // With size 2 and castingDistance 10 the projector spans from -0.4 to 9.6 along its
            // forward axis.
            mShowProjector.nearClipPlane = -size * 0.2f;
            mShowProjector.farClipPlane = mShowProjector.nearClipPlane + castingDistance;
            lightNess = Mathf.Clamp01(lightNess);
            // The global color is pushed only when the clamped value changes; it affects every
            // shader reading _ShadowLightness.
            if (lightNess != mLightNess) {
                mLightNess = lightNess;
                Shader.SetGlobalColor("_ShadowLightness", new Color(mLightNess, mLightNess, mLightNess, 0.0f));
            }

        }
    }

    /// <summary>
    /// The materials are not destroyed, so the next OnEnable reuses them.
    /// </summary>
    void OnDisable() {
        mRenderList.Clear();
        if (mShowProjectorTrans != null) {
            // Unparents the projector object before it is destroyed immediately.
            mShowProjectorTrans.parent = null;
            DestroyImmediate(mShowProjectorTrans.gameObject);
        }
        mShowProjectorTrans = null;
        mShadowCamera = null;
        mShowProjector = null;
        if (mShadowmap != null) {
            DestroyImmediate(mShadowmap);
        }
        mShadowmap = null;
    }
}
