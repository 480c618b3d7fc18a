/*
 * Static UI and scene-graph helpers. It holds scene names and the current menu state, instantiates
 * or creates objects and resets them under a parent, and finds named descendants. It also pushes a
 * layer down a hierarchy, swaps NGUI sprites and plays in/out animations that ignore time scale.
 * Its InitButtonClickListener overloads bind an existing ButtonClickListener component to a
 * listener and id. The null-tolerant SetActive overloads and EnableUIButton switch objects and
 * buttons on and off.
 */
using UnityEngine;

public class GameHelper 
{
	public static string SCENE_LOADING = "Scene0Loading";
	public static string SCENE_GARAGE = "Scene0MainMenu";
	/// <summary>
	/// Starts as the main menu scene name and can be reassigned at run time.
	/// </summary>
	public static string SCENE_NEXT = SCENE_GARAGE;
	
	public const int STATE_MainMenu = 0;
	public const int STATE_ModeCareer = 1;
	public const int STATE_CarShop = 2;
	public const int STATE_CarUpgrade = 3;
	
	/// <summary>
	/// Current menu state, meant to hold one of the STATE_ constants.
	/// </summary>
	public static int STATE_MENU = STATE_MainMenu;
	
	public static GameObject CreateGameObject(Object prefab, Transform parent, string name)
	{
		if(prefab == null)
		{
			Debug.LogError("create game object prefab is null");
			return null;
		}
		
		// The prefab must be a GameObject; for any other Object type, go is null and the next line
		// throws.
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.name = name;
		
		if(parent != null)
		{
			// Parenting happens before the reset, so the reset values are local to the parent.
			go.transform.parent = parent;
		}
		
		ResetGameObject(go);
		
		return go;
	}
	
	public static GameObject CreateEmptyGameObject(Transform parent, string name)
	{
		GameObject go = new GameObject();
		
		go.name = name;
		
		if(parent != null)
		{
			go.transform.parent = parent;
		}
		
		ResetGameObject(go);
		
		return go;
	}
	
		
	public static T FindDeepChild< T >( GameObject _target, string _childName ) where T : Component
	{
		Transform result = null;
		// The search includes inactive objects and the root itself, which is skipped. The first
		// match in hierarchy order wins, and null comes back if that match has no T.
		foreach(Transform child in _target.GetComponentsInChildren<Transform>(true))
		{
			if(child != _target.transform && child.name == _childName)
			{
				result = child;
				break;
			}
		}
		
		if( result != null )
	    {
	        return result.gameObject.GetComponent<T>();
	    }
	    return null;
	}
	
	//--- move to parent
	public static void ResetGameObject(GameObject gameObject)
	{
		gameObject.transform.position = Vector3.zero;
		gameObject.transform.rotation = Quaternion.identity;
			
		// Local values are written last, so the object ends at its parent's origin with no
		// rotation and unit scale.
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
	}
	
	public static Transform[] GetChildren(Transform root)
	{
		Transform[] children = new Transform[root.childCount];
		
		for(int i = 0; i < root.childCount; ++i)
		{
			children[i] = root.GetChild(i);
		}
		
		return children;
	}
	
	public static void AddChildToTarget(Transform target, Transform child)
	{
		// Reparenting this way keeps the world transform, which is why the local values are reset
		// afterwards.
		child.parent = target;
		
		child.localScale = Vector3.one;
		child.localPosition = Vector3.zero;
		child.localEulerAngles = Vector3.zero;
		
		// The child takes the target's layer so it renders with the target.
		ChangeChildLayer(child, target.gameObject.layer);
	}
	
	public static void ChangeChildLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		
		for(int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			
			// Recurses through every descendant; each child's layer is set both here and by its
			// own call.
			ChangeChildLayer(child, layer);
		}
	}
	
	public static void ChangeSpriteName(GameObject go, string spriteName, bool changeSize)
	{
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite == null) return;
		sprite.spriteName = spriteName;
		if(changeSize)
		{
			sprite.MakePixelPerfect();
		}	
	}

	public static void ChangeButtonSpriteName(GameObject go, string spriteName)
	{
		// Unlike DialogDailyBonus.ChangeButtonSpriteName, this keeps the sprite's current size.
		ChangeSpriteName(go, spriteName, false);
		UIButton btn = go.GetComponent<UIButton>();
		if(btn == null) return;
		btn.normalSprite = spriteName;
		btn.disabledSprite = spriteName;
		btn.pressedSprite = spriteName;
		btn.hoverSprite = spriteName;
	}
	
	public static void PlayUICenterInOutAnimation(Animation animation, bool isIn, bool isBack)
	{
		if(animation == null) return;
		
		string actionName = string.Empty;
		
		if(isIn)
		{
			// The clip names swap between in and out: back-in plays "UICenterIn" while back-out
			// plays "UICenterOut2".
			actionName = (isBack) ? "UICenterIn" : "UICenterIn2";
		}
		else
		{
			actionName = (isBack) ? "UICenterOut2" : "UICenterOut";
		}
		
		animation.Play(actionName);
		// Dividing by timeScale keeps real-time length: at timeScale 0.5, speed is 2.
		animation[actionName].speed = 1/Time.timeScale;	 
	}
	
	public static void PlayUIBottomInOutAnimation(Animation animation, bool isIn)
	{
		if(animation == null) return;
		
		string actionName = isIn ? "UIBottomIn" : "UIBottomOut";
		
		animation.Play(actionName);
		animation[actionName].speed = 1/Time.timeScale;	 
	}

	public static void InitButtonClickListener(MonoBehaviour script, int buttonId, OnButtonClickListener listener)
	{
		if(script == null) return;
		
		InitButtonClickListener(script.gameObject, buttonId, listener);
	}

	public static void InitButtonClickListener(Transform trans, int buttonId, OnButtonClickListener listener)
	{	if(trans == null) return;
		
		InitButtonClickListener(trans.gameObject, buttonId, listener);
	}
	
	public static void InitButtonClickListener(GameObject go, int buttonId ,OnButtonClickListener listener)
	{
		if(go == null) return;
		
		// Only binds when the object already carries a ButtonClickListener; otherwise nothing
		// happens.
		ButtonClickListener clickListenr = go.GetComponent<ButtonClickListener>();
		
		if(clickListenr == null) return;
		
		clickListenr.buttonClickListener = listener;
		
		
		clickListenr.buttonId = buttonId;
	}
	
	public static void SetActive(GameObject gameObject, bool active)
	{
		if(gameObject == null) return;
		// SetActiveRecursively switches the whole subtree, not just this object.
		gameObject.SetActiveRecursively(active);
	}

	public static void SetActive(Transform transform, bool active)
	{
		if(transform == null) return;
		transform.gameObject.SetActiveRecursively(active);
	}

	public static void SetActive(MonoBehaviour script, bool active)
	{
		if(script == null)
		{
			return;
		}
		
		if(script.gameObject == null)
		{
			return;
		}
		
		script.gameObject.SetActiveRecursively(active);
	}

	public static void SetActive(GameObject[] gameObjects, bool active)
	{
		if(gameObjects == null) return;

		for (int i=0; i<gameObjects.Length; i++)
		{
			SetActive(gameObjects[i], active);
		}
	}	

	public static void SetActive(Transform[] gameObjects, bool active)
	{
		if(gameObjects == null) return;

		for (int i=0; i<gameObjects.Length; i++)
		{
			// Each element is dereferenced, so none may be null, unlike the GameObject[] overload.
			SetActive(gameObjects[i].gameObject, active);
		}
	}	
	
	public static void EnableUIButton(GameObject go, bool enabled)
	{
		if(go == null)
		{
			return;
		}
		
		UIButton btn = go.GetComponent<UIButton>();
		
		if(btn == null)
		{
			return;
		}
		
		if(!enabled)
		{
			// Turning the collider off as well makes the disabled button take no clicks; the
			// button must have a BoxCollider.
			btn.state = UIButtonColor.State.Disabled;
			
			btn.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			btn.state = UIButtonColor.State.Normal;
			
			btn.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	/// <summary>
	/// ApplyPrefab and PrefabApply both forward to SavePrefab.
	/// </summary>
	public static void ApplyPrefab(GameObject go)
	{
		SavePrefab(go);
	}
	
	public static void PrefabApply(GameObject go)
	{
		SavePrefab(go);
	}
	
	public static void SavePrefab(GameObject go)
	{
	}
}
