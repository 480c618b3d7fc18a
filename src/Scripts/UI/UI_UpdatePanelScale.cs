/*
 * Once at start, resets a scroll view panel's local scale from its world scale along the scroll
 * axis. It then divides the clip region and clip offset by the new local scale and gives each
 * direct child the inverse scale.
 */
using UnityEngine;

//有些物体不是UI原有的， 在UIPanel下添加时按原尺寸比例缩小。
//example: the Scrollview' panel CanVum
//需要将该脚本添加到改panel上时使用
public class UI_UpdatePanelScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIScrollView scrollView = GetComponent<UIScrollView>();

        float scaleRate = 1;
		if(scrollView.movement == UIScrollView.Movement.Vertical){
            scaleRate = transform.lossyScale.y;
        }
        else if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            scaleRate = transform.lossyScale.x;
        }else{
            Debug.LogError("Unsupported UIScrollView Movement");
            // Any other movement leaves every transform and the clip region unchanged.
            return;
        }

        // The right side reads lossyScale before the assignment: world scale (2,1,1) with vertical
        // movement gives localScale (0.5,1,1), so the clip x and width double.
        transform.localScale = new Vector3(scaleRate/transform.lossyScale.x, scaleRate/transform.lossyScale.y, scaleRate/transform.lossyScale.z);

        UIPanel thisPanel = GetComponent<UIPanel>();
        thisPanel.baseClipRegion = new Vector4(thisPanel.baseClipRegion.x / transform.localScale.x
            , thisPanel.baseClipRegion.y / transform.localScale.y,
            thisPanel.baseClipRegion.z / transform.localScale.x
            , thisPanel.baseClipRegion.w / transform.localScale.y);

        thisPanel.clipOffset = new Vector2(thisPanel.clipOffset.x / transform.localScale.x, thisPanel.clipOffset.y / transform.localScale.y);

        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).localScale = new Vector3(1/transform.localScale.x, 1/transform.localScale.y, 1/transform.localScale.z);
        }
	}
}
