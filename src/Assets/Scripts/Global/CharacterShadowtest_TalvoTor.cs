/*
 * Draws projected shadows for every car in the battle. OnEnable builds a square render texture and
 * one new GameObject. That object holds an orthographic camera, which draws only caster-layer
 * objects into the texture with a flat replacement shader on a white background. It also holds a
 * Projector, which multiplies that texture onto receiver layers. GetAllRender collects the caster
 * renderers from BattleControlCenter.allCars. Each LateUpdate, if at least one collected renderer
 * still exists, resizes the camera and projector together and turns them to lightTrans. OnDisable
 * destroys the projector object and the render texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterShadowtest_TalvoTor : MonoBehaviour
{

    /// <summary>
    /// When set before OnEnable runs, a ShadowBlur component is added to the shadow camera, so the
    /// camera's output passes through that image effect before landing in the shadow map.
    /// </summary>
    public bool isUsedBlur;
    
        /// <summary>
        /// Replacement shader source: every caster is drawn two-sided, without depth writes, in the
        /// single colour _ShadowLightness, which LateUpdate sets globally from lightNess.
        /// </summary>
        static string shadowMatString = @"Shader ""Hidden/ShadowMat"" {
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
        /// Materials assigned here are used as they are; when one is null, the matching property
        /// below builds it from its embedded shader string on first access and stores it back in
        /// the field.
        /// </summary>
        public Material m_ShadowMaterial;
        public Material m_ProjectorMaterial;
        public Material m_ProjectorNoFallOffMaterial;

        /// <summary>
        /// Projector shader: Blend DstColor Zero multiplies the receiver's colour by the shadow
        /// map, and the second stage blends the result with constant white by the falloff texture
        /// sampled through _ProjectorClip; Offset -1, -1 pulls the shadow toward the viewer to
        /// avoid depth fighting with the receiver.
        /// </summary>
        static string projectorMatString = @"	Shader ""Hidden/ShadowProjectorMultiply"" { 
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
        /// Same projection without the falloff stage; OnEnable picks it when falloffTex is null, so
        /// shadow strength does not change across the projector's depth range.
        /// </summary>
        static string projectorMatNoFallOffString = @"	Shader ""Hidden/ShadowProjectorMultiply"" { 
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


        /// <summary>
        /// Shared lazy pattern for the three material properties: a material is built only when the
        /// field is null, and later calls return the stored instance.
        /// </summary>
        Material shadowMaterial
        {
            get
            {
                if (m_ShadowMaterial==null)
                {
                    m_ShadowMaterial=new Material(shadowMatString);
                }

                return m_ShadowMaterial;
            }
        }
        
        Material projectorMaterial
        {
            get
            {
                if (m_ProjectorMaterial == null)
                {
                    m_ProjectorMaterial = new Material(projectorMatString);
                }
                
                return m_ProjectorMaterial;
            }
        }
        

        Material projectorNoFallOffMaterial
        {
            get
            {
                if (m_ProjectorNoFallOffMaterial == null)
                {
                    m_ProjectorNoFallOffMaterial = new Material(projectorMatNoFallOffString);
                }

                return m_ProjectorNoFallOffMaterial;
            }
        }
        

        /// <summary>
        /// Grey level that casters are drawn with in the shadow map. Because the projector
        /// multiplies, the default 0.3 leaves a shadowed receiver at about 30% of its colour when
        /// no falloff is used.
        /// </summary>
        public float lightNess = 0.3f;

        /// <summary>
        /// Projector depth past its near plane: far = near + castingDistance. With size 60 and the
        /// default 10, near is -12 and far is -2.
        /// </summary>
        public float castingDistance = 10.0f;

        /// <summary>
        /// Pixel width and height of the square shadow map; it is read only in OnEnable, so a
        /// change takes effect only after the component is re-enabled.
        /// </summary>
        public int textureSize = 512;

        public Transform lightTrans; //平行光的方向

        /// <summary>
        /// Must be non-zero or OnEnable turns the component off. It is also the shadow camera's
        /// culling mask and the per-renderer filter in GetAllRender.
        /// </summary>
        public LayerMask shadowCasterLayer = 0;
        /// <summary>
        /// Default -1 means every layer. OnEnable removes the caster bits from it, so the projector
        /// never draws onto objects on caster layers.
        /// </summary>
        public LayerMask shadowReceiverLayer = -1;

        /// <summary>
        /// A non-null texture selects the falloff projector material in OnEnable and is bound as
        /// its _FalloffTex.
        /// </summary>
        public Texture falloffTex = null;




        /// <summary>
        /// Caster renderers from GetAllRender; entries become null when their objects are
        /// destroyed, and GetAllRendereBounds skips them.
        /// </summary>
        List<Renderer> mRenderList;

        /// <summary>
        /// Last grey value sent to the global shader colour; LateUpdate compares against it so the
        /// global is set only on change.
        /// </summary>
        float mLightNess = 0;



        private RenderTexture mShadowmap;

        /// <summary>
        /// This field and the three after it are overwritten in OnEnable, so inspector assignments
        /// to them are replaced.
        /// </summary>
        public Camera mShadowCamera;


        public Projector mShowProjector;
        public Transform mShowProjectorTrans;
        public Transform parentTransform;
        public Shader mShowShader;


        //全局的阴影投影器
        public static ArrayList shadowList;
        public static ArrayList LightList;

        /// <summary>
        /// Awake runs before OnEnable, so mRenderList exists by the time OnEnable calls
        /// GetAllRender; parentTransform falls back to this object's transform.
        /// </summary>
        void Awake()
        {
            mRenderList = new List<Renderer>();

            //获得本物体的transform
            if (parentTransform == null)
                parentTransform = transform;
        }

        //获得全部渲染物
        public void GetAllRender()
        {
            // Clearing first makes a repeated call replace the list instead of appending
            // duplicates. A renderer is kept only if its layer bit is set in shadowCasterLayer;
            // for example, layer 9 passes only when bit 512 is in the mask.
            mRenderList.Clear();

            Debug.Log("BattleControlCenter.ai_cars.Count: " + BattleControlCenter.allCars.Count);

            //把所有战车加进来，作为阴影投射物体
            for (int i = 0; i < BattleControlCenter.allCars.Count; i++)
            {
                // Each allCars element is cast to GameObject, so an element of another type throws
                // InvalidCastException here.
                Transform t = ((GameObject)BattleControlCenter.allCars[i]).transform;

                Renderer[] renders = t.GetComponentsInChildren<Renderer>();

                for (int j = 0; j < renders.Length; j++)
                {
                    if (renders[j] != null && ((1 << renders[j].gameObject.layer) & shadowCasterLayer.value) != 0)
                        mRenderList.Add(renders[j]);
                }
            }

        }

        //获得渲染对象最大边界，center是boundingBox的中心坐标，extents是各个边的长度
        bool GetAllRendereBounds(out Vector3 center, out Vector3 extents)
        {
            // Builds one world-space box around all non-null renderer bounds by tracking per-axis
            // minimum and maximum; init stays false when the list is empty or holds only nulls.
            int len = mRenderList.Count;
            bool init = false;

            // Starting from opposite extremes lets the first real bounds replace both ends.
            Vector3 mMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 mMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            for (int i = 0; i < len; i++)
            {
                Renderer render = mRenderList[i];

                if (render != null)
                {
                    Bounds bound = render.bounds;

                    Vector3 bcenter = bound.center;
                    Vector3 bextents = bound.extents;

                    float xmin = bcenter.x - bextents.x;

                    if (xmin < mMin.x)
                        mMin.x = xmin;

                    float xmax = bcenter.x + bextents.x;

                    if (xmax > mMax.x)
                        mMax.x = xmax;

                    float ymin = bcenter.y - bextents.y;

                    if (ymin < mMin.y)
                        mMin.y = ymin;

                    float ymax = bcenter.y + bextents.y;

                    if (ymax > mMax.y)
                        mMax.y = ymax;

                    float zmax = bcenter.z + bextents.z;

                    if (zmax > mMax.z)
                        mMax.z = zmax;

                    float zmin = bcenter.z - bextents.z;

                    if (zmin < mMin.z)
                        mMin.z = zmin;

                    init = true;
                }
            }
            //center是boundingBox的中心坐标，extents是各个边的长度
            center.x = 0.5f * (mMax.x + mMin.x);
            center.y = 0.5f * (mMax.y + mMin.y);
            center.z = 0.5f * (mMax.z + mMin.z);

            // These extents are full side lengths (max - min), not half sizes like Bounds.extents.
            // For example, renderers spanning x from -3 to 5 give center.x 1 and extents.x 8. When
            // init is false, the values come from the sentinels and are not usable, which is why
            // callers check the return value.
            extents.x = 1.0f * (mMax.x - mMin.x);
            extents.y = 1.0f * (mMax.y - mMin.y);
            extents.z = 1.0f * (mMax.z - mMin.z);

            return init;
        }


        void OnEnable()
        {
            // Without a light transform or a caster layer, the component disables itself before
            // creating anything.
            if (lightTrans == null || shadowCasterLayer == 0)
            {
                Debug.Log("No shadow caster layer assigned! Disabling CharacterShadow script");

                enabled = false;
                return;
            }

            // Strips caster bits from the receiver mask; for example, caster mask 256 with
            // receiver mask -1 leaves every bit set except 256.
            shadowReceiverLayer &= ~shadowCasterLayer;

            // Created without a depth buffer; the replacement shader writes no depth.
            mShadowmap = new RenderTexture(textureSize, textureSize, 0);

            // ARGB1555, with 5 bits per colour channel, is used where supported; otherwise the
            // texture keeps its default format.
            if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB1555))
            {
                mShadowmap.format = RenderTextureFormat.ARGB1555;
            }

            mShadowmap.name = " _Shadowmap";
            mShadowmap.useMipMap = false;


            GameObject shadowP = new GameObject("enemy_ShadowProjector");

            mShowProjectorTrans = shadowP.transform;

            // Rotating 90° about X points the object's forward axis straight down; LateUpdate
            // later replaces this with lightTrans.rotation.
            mShowProjectorTrans.localRotation = Quaternion.AngleAxis(90, Vector3.right);//绕x轴旋转90度

            // The shader is taken from the lazily built caster material and set below as the
            // camera's replacement shader with no tag, so every object the camera draws uses it
            // instead of its own.
            mShowShader = shadowMaterial.shader;


            // The camera and projector share one transform and the same orthographic size, so each
            // shadow-map texel is projected back where the camera captured it.
            mShadowCamera = shadowP.AddComponent<Camera>();
            // The white background makes empty texels multiply receivers by 1, leaving them
            // unchanged, while casters are drawn in the lightNess grey.
            mShadowCamera.clearFlags = CameraClearFlags.SolidColor;
            mShadowCamera.backgroundColor = Color.white;
            mShadowCamera.cullingMask = shadowCasterLayer;

            mShadowCamera.orthographic = true;
            mShadowCamera.aspect = 1.0f;

            mShadowCamera.renderingPath = RenderingPath.VertexLit;

            mShadowCamera.targetTexture = mShadowmap;

            // add post camera blur component
            if (isUsedBlur == true)
            {
                mShadowCamera.gameObject.AddComponent<ShadowBlur>();
            }

            //将摄像机渲染方式 替换为 shader渲染，替换材质
            mShadowCamera.SetReplacementShader(mShowShader, null);




            // The falloff material is chosen only when falloffTex is set; the shadow map is bound
            // to _ShadowTex in both cases.
            Material rProjectorMaterial = (falloffTex != null) ? projectorMaterial : projectorNoFallOffMaterial;

            rProjectorMaterial.SetTexture("_ShadowTex", mShadowmap);

            if (falloffTex != null)
                rProjectorMaterial.SetTexture("_FalloffTex", falloffTex);



            mShowProjector = shadowP.AddComponent<Projector>();
            mShowProjector.orthographic = true;
            // ignoreLayers is the complement of the receiver mask, so the projector draws only on
            // receiver layers.
            mShowProjector.ignoreLayers = ~shadowReceiverLayer;
            mShowProjector.material = rProjectorMaterial;


            // Casters are collected once here; cars added to allCars later get no shadow until
            // GetAllRender runs again.
            GetAllRender();//获得全部需要显示阴影的渲染物


            // Registers the projector object in the shared static list; OnDisable removes that
            // same object before destroying it.
            shadowList.Add(shadowP);

        }

        void LateUpdate()
        {
            Vector3 center;//boundingBox的中心坐标
            Vector3 extents;//boundingBox的每个边的长度


            //将camera移到当前平面的上方
            if (GetAllRendereBounds(out center, out extents))
            {
                // The computed bounds only decide whether anything is updated. The box actually
                // used is fixed at center (0,10,0) with 60 on every axis, so size ends up as 60 in
                // this branch.
                center = new Vector3(0, 10, 0);
                extents = new Vector3(60, 60, 60);

                

                // y = max
                float size = extents.x;

                // size is the largest side; orthographic sizes are half heights, so a size of 60
                // covers a 120 by 120 square.
                if (extents.y > size)
                    size = extents.y;

                if (extents.z > size)
                    size = extents.z;

                // Camera and projector are placed at the box center and then take the light's
                // rotation, so both look along the light direction.
                mShowProjectorTrans.position = center;



                if (lightTrans != null)
                    mShowProjectorTrans.rotation = lightTrans.rotation;


                //char orto projector
                mShadowCamera.orthographicSize = size; //尺寸控制 越大拉撑得越大
                // A negative near plane lets the camera see casters behind its position; with size
                // 60 it renders depths from -60 to 60.
                mShadowCamera.nearClipPlane = -size;  //near越大，模型显示范围也越大; nearClipPlane比projector略大，会产生边沿效果(贴图边缘没有被剪切，扩大了投影范围)   建议阴影质量差时适度调大
                mShadowCamera.farClipPlane = size; //与far近裁减裁面距离，和castingDistance成正比，阴影边缘长短距离控制


                // Must match the camera's orthographic size, or the projected shadow is scaled
                // away from where the casters stand.
                mShowProjector.orthoGraphicSize = size;
                mShowProjector.nearClipPlane = -size * 0.2f;  //比nearClipPlane略小，控制采样边缘，在调试阴影时注意
                mShowProjector.farClipPlane = mShowProjector.nearClipPlane + castingDistance;   //与near近裁减裁面距离，和castingDistance成正比，阴影边缘近裁长短


                lightNess = Mathf.Clamp01(lightNess); //clamp到[0,1]之间，设定静态阴影的值

                // The global colour is set only when the clamped value changes; for example, an
                // input of 1.4 clamps to 1 and is sent once.
                if (lightNess != mLightNess)
                {
                    mLightNess = lightNess;
                    //设置静态阴影的值
                    Shader.SetGlobalColor("_ShadowLightness", new Color(mLightNess, mLightNess, mLightNess, 0));
                }
            }
        }



        void OnDisable()
        {
            mRenderList.Clear();

            // The projector object is unparented, removed from shadowList, then destroyed, which
            // also removes its Camera, Projector and any ShadowBlur. The render texture is not a
            // component, so it is destroyed on its own below.
            if (mShowProjectorTrans != null)
            {
                mShowProjectorTrans.parent = null;
                shadowList.Remove(mShowProjectorTrans.gameObject);
                DestroyImmediate(mShowProjectorTrans.gameObject);
            }

            // Clearing the references lets a later OnEnable rebuild every object from scratch.
            mShowProjectorTrans = null;

            mShadowCamera = null;
            mShowProjector = null;

            if (mShadowmap != null)
                DestroyImmediate(mShadowmap);

            mShadowmap = null;


        }

    }
