/*
 * Shortly after start, gives a clipped panel a uniform scale and widens its clip region by
 * NuiCamera.ratio. Start schedules SetPanel after invokeTime when doSet is true. SetPanel detaches
 * the panel and its children, rescales the panel, reattaches them and rewrites the clip region.
 */
using UnityEngine;
using LitJson;

//利用计算比例适配
public class SubPanelPosition : MonoBehaviour {
    
    //Relative to the parent panel horizontal(Vertical) relationship (suitable for ScrollView, recommended parent panel ScrollView and relative values)
    public enum ScreenDirection { horizontal,vertical};
    public ScreenDirection screenDirection;

    public float size = 480f;
    float rateX = 1f;
    float rateY = 1f;


    public bool doSet = true;
    public float invokeTime = 0.02f;

    private Transform parent = null;
    private Transform child = null;

    //A.B父子面板排列比例
    //A.B Parent Child panel layout proportion
    private float ScaleSize = 0f;

    private UIPanel PanelScript = null;

    private Vector4 originVec4;


    private bool panelInit = false;

    // Use this for initialization
    void Start()
    {
        panelInit = false;
        if (doSet)
            Invoke("SetPanel", invokeTime);
    }
    void SetPanel()
    {
        panelInit = true;
        size = 480;
        //根据UIPanel中的clipRect, 需要Panel->clipping设置为ClipRange 
        parent = transform.parent;
        int countChild = transform.childCount;
        Transform[] childArray = new Transform[countChild];
        for (int i = 0; i < countChild; i++)//遍历子节点
        {
            childArray[i] = transform.GetChild(i);
        }

        PanelScript = GetComponent<UIPanel>();

        // Unparenting keeps world transforms, so children detached first keep their world scale
        // through the rescale, and the panel's localScale now equals its world scale.
        transform.parent = null;
        for (int m = 0; m < countChild; m++)
        {
            childArray[m].parent = null;
        }

        ScaleSize = transform.localScale.y;
        // The Vector4 converts to a Vector3 and drops w, so x, y and z all take the world y scale.
        transform.localScale = new Vector4(ScaleSize, ScaleSize, ScaleSize, ScaleSize);
        transform.parent = parent;
        
        for (int n = 0; n < countChild; n++)
        {
            childArray[n].parent = transform;
        }

        float u = transform.localScale.x;

        // Only the width is multiplied: a 400-wide clip with ratio 1.067 becomes about 427.
        originVec4 = new Vector4(PanelScript.finalClipRegion.x, PanelScript.finalClipRegion.y, PanelScript.finalClipRegion.z * NuiCamera.ratio, PanelScript.finalClipRegion.w);
        PanelScript.baseClipRegion = originVec4;
    }

	void LateUpdate () {
    }
    
}
