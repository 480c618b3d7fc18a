/*
 * Drives a tutorial hand pointer on an NGUI sprite and fakes item drags for the guide. Awake
 * records the start position, and moveHand1, moveHand2 and playMove all offset from it; the two
 * moveHand methods build an endless DOTween loop toward a target. moveFakeItem1 or moveFakeItem2
 * starts a drag on a fixed inventory slot and sets one of two static flags. While a flag is set,
 * Update feeds a screen-scaled point near the hand to TouchControl each frame, and stopFakeItem1
 * clears both flags and ends the drag.
 */
using UnityEngine;
using DG.Tweening;

public class NewPlayerGuideHand : MonoBehaviour
{
    private UISprite uiSprite;
    /// <summary>
    /// Anchor for every move; stays at the zero vector if the object has no UISprite, because Awake
    /// returns before setting it.
    /// </summary>
    private Vector3 originPos;
    private Vector3 targetPos;
    private int dir;

    /// <summary>
    /// Static, so shared by all instances; at most one of the two is true after either moveFakeItem
    /// call, and Update acts only on the one that is set.
    /// </summary>
    public static bool fakeItem1;
    public static bool fakeItem2;

    private float len = 100;

    void Awake()
    {
        uiSprite = GetComponent<UISprite>();
        if (uiSprite == null)
            return;

        originPos = transform.localPosition;
    }

    public void setDirAndLen(int dir0,float len0)
    {
        dir = dir0;
        len = len0;
    }

	// Use this for initialization
	void Start () {
    }

    public void moveHand1()
    {
        // 设置需要移动的位置
        Vector3 dirVec3 = new Vector3(-150,100,0);
        float time = 1.5f;

        // 记录需要移动的位置
        targetPos = originPos + dirVec3;

        // Each pass returns to the origin in 0.3 s, slides to the target in 1.5 s, then tweens
        // from target to target for 0.3 s, which holds the hand still before the next pass.
        Tweener t1 = transform.DOLocalMove(originPos, 0.3f);
        Tweener t2 = transform.DOLocalMove(targetPos, time);
        Tweener t3 = transform.DOLocalMove(targetPos, 0.3f);

        Sequence s = DOTween.Sequence();
        s.Append(t1);
        s.Append(t2);
        s.Append(t3);

        // 循环控制
        s.SetAutoKill(false);
        // -1 loops forever; with auto-kill off the sequence is kept after it completes.
        s.SetEase(Ease.Linear).SetLoops(-1);
        s.Pause();
        s.Play();
    }

    public void moveHand2()
    {
        Debug.Log("!$! NewPlayerGuideHand moveHand2 ====================");
        // 设置需要移动的位置
        Vector3 dirVec3 = new Vector3(250, 150, 0);
        float time = 1.5f;
        // Falls back to the fixed (250,150,0) offset when no entry carries that sprite name; the
        // first match wins.
        for (int i = 0; i < AssembleCenter.holo_ui.Length; i++)
        {
            string nameOfOne = AssembleCenter.holo_ui[i].GetComponent<UISprite>().spriteName;
            Debug.Log("name: " + nameOfOne);
            if (nameOfOne == "zhuangChe_kong_lunTai_2")
            {
                dirVec3 = AssembleCenter.holo_ui[i].transform.position - transform.position;
                dirVec3 *= 240.00385f;
                dirVec3.y -= 60;
                Debug.Log(dirVec3);
                break;
            }
        }

        // Corrects x for screen aspect relative to 1280x768: on 1920x1080 the factor is 1.6667 /
        // 1.7778 = 0.9375, so x shrinks by about 6%; at 1280x768 it is unchanged.
        dirVec3.x = dirVec3.x * (1280.0f / 768.0f) / ((float)Screen.width / (float)Screen.height);

        // 记录需要移动的位置
        targetPos = originPos + dirVec3;

        Tweener t1 = transform.DOLocalMove(originPos, 0.3f);
        Tweener t2 = transform.DOLocalMove(targetPos, time);
        Tweener t3 = transform.DOLocalMove(targetPos, 0.3f);

        Sequence s = DOTween.Sequence();
        s.Append(t1);
        s.Append(t2);
        s.Append(t3);

        // 循环控制
        s.SetAutoKill(false);
        s.SetEase(Ease.Linear).SetLoops(-1);

        s.Pause();
        s.Play();
    }

    public void moveFakeItem1(Vector3 dir, float time)
    {
        // Starts a drag of the item in itemList[3][1]; moveFakeItem2 uses [3][0] instead.
        UI_main.instance.OnItemDrag(UI_main.instance.itemList[3][1].gameObject, new Vector2(1.0f, 1.0f));
        fakeItem1 = true;
        fakeItem2 = false;
    }

    public void moveFakeItem2(Vector3 dir, float time)
    {
        UI_main.instance.OnItemDrag(UI_main.instance.itemList[3][0].gameObject, new Vector2(1.0f, 1.0f));
        fakeItem1 = false;
        fakeItem2 = true;
        Debug.Log("moveFakeItem2");
    }

    public void controlFakeItem1()
    {
        if (fakeItem1)
        {
            // Recomputed every frame from the hand's current local position, so the fake drag
            // follows the hand while its tween runs.
            Vector3 parentPos = transform.localPosition;
            Vector3 wheelPos = parentPos +new Vector3(370,420,0);
            adjustScreenVector3(ref wheelPos);
            TouchControl.instance.touchDrag(wheelPos);
        }
    }

    public void controlFakeItem2()
    {
        if (fakeItem2)
        {
            Vector3 parentPos = transform.localPosition;
            Vector3 wheelPos = parentPos + new Vector3(280, 420, 0);
            adjustScreenVector3(ref wheelPos);
            TouchControl.instance.touchDrag(wheelPos);
        }
    }

    private void adjustScreenVector3(ref Vector3 pos)
    {
        // Scales from the standard layout to the actual screen: a screen twice the standard width
        // doubles x.
        pos.x = pos.x * Screen.width / Doodle.DConsts.STANDARD_SCREEN_WIDTH;
        pos.y = pos.y * Screen.height / Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
    }

    public void stopFakeItem1()
    {
        fakeItem1 = false;
        fakeItem2 = false;

        AssembleCenter.isItemRePut = false;
        // Drags and then releases at a point far from any on-screen position, ending the touch
        // before the moving item is cleared.
        TouchControl.instance.touchDrag(new Vector3(-10000, -1000, 0));
        TouchControl.instance.touchUp(new Vector3(-10000, -1000, 0));
        AssembleCenter.movingItem = null;
    }

    void Update()
    {
        controlFakeItem1();
        controlFakeItem2();
    }

    void updateAnim()
    {

    }

    public void playMove(Vector3 dura)
    {
        // 记录需要移动的位置
        targetPos = originPos + dura;

        TweenPosition.Begin(gameObject, 0.3f, targetPos);
    }
}
