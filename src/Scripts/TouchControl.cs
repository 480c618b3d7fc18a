/*
 * Turns FingerGestures touch events into actions on the static assembly state held in
 * AssembleCenter. Finger down, drag-move and up go to touchDown, touchDrag and touchUp, and the
 * other gesture handlers are empty. Each of these three first rescales the position to the
 * standard resolution, so every later threshold is in standard units. touchDown stores a start
 * point. touchDrag either moves the selected item or rotates the camera from that point. touchUp
 * drops the selected item, either swapping in a new car body or committing a re-placed part to its
 * slot, and then saves the blueprint.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so with more than one TouchControl the one whose Awake ran last is kept.
    /// </summary>
    public static TouchControl instance;
    public static bool carItemTouched;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
    void OnEnable()
    {
        // Simplest way is to just hook up your event handler directly to the right event

        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;
        FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
        FingerGestures.OnFingerSwipe += OnFingerSwipe;
        FingerGestures.OnFingerTap += OnFingerTap;
        FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;
        FingerGestures.OnFingerLongPress += OnFingerLongPress;
    }

    /// <summary>
    /// Must remove exactly the handlers added in OnEnable, since the FingerGestures events are
    /// static and outlive this component.
    /// </summary>
    void OnDisable()
    {
        // Always make sure to unhook event handlers to prevent memory leaks and other unexpected events
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;
        FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
        FingerGestures.OnFingerTap -= OnFingerTap;
        FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;
        FingerGestures.OnFingerLongPress -= OnFingerLongPress;
    }

    void OnFingerDown( int fingerIndex, Vector2 fingerPos )
    {
        touchDown(fingerPos);
    }

    void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
    {
        touchUp(fingerPos);
    }

    void OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
    {
    }

    void OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
    {
    }

    void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
    {
        // Drag begin does nothing, so the first camera step measures from the point that touchDown
        // stored.
        touchDrag(fingerPos);
    }

    void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
    {
    }

    void OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
    {
    }

    void OnFingerStationaryBegin( int fingerIndex, Vector2 fingerPos )
    {
    }

    void OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
    {
    }

    void OnFingerStationaryEnd( int fingerIndex, Vector2 fingerPos, float elapsedTime )
    {
    }

    void OnFingerLongPress( int fingerIndex, Vector2 fingerPos )
    {
    }

    //#Fingers   end
    Vector3 GetWorldPos( Vector2 screenPos )
    {
        Camera camera = Camera.main;
        // The depth is the absolute z distance from the camera to this object, so the point lands
        // on this object's plane; with the object at z 0 and the camera at z -10 the depth is 10.
        return camera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - camera.transform.position.z ) ) );
    }
    
    public void touchDown( Vector3 pos)
    {
        adjustScreenVector3(ref pos);
        // Seeds the previous point that touchDrag compares against when rotating the camera.
        AssembleCenter.first = pos;
        Debug.Log( "old+++++++++++++++++++++++++++++++++++++++++++++++++++++++" );
    }


    /// <summary>
    /// unity const resolution = 800*480;
    /// </summary>
    /// <param name="pos"></param>
    public void touchDrag( Vector3 pos )
    {
        adjustScreenVector3(ref pos);
        Debug.Log("old+++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        if (AssembleCenter.itemSelected)
        {
             // The item is shifted 50 standard units above the finger after scaling, so the offset
             // is the same on any screen size.
             pos.y = pos.y + 50;
            AssembleCenter.movingItemLogic(pos);
        }
        else
        {
            // Camera rotation happens only on the edit screen with an idle camera; these early
            // returns leave first unchanged.
            if (MyGameData.currentScreen != MyScreen.edit)
            {
                return;
            }
            if (MyGameData.mainCameraState != MainScreenCameraState.idle)
            {
                return;
            }
              
                AssembleCenter.second = pos;
                AssembleCenter.newRotateCamera(AssembleCenter.first,AssembleCenter.second, AssembleCenter.horizontalSpeed,AssembleCenter.verticalSpeed);
                // Advancing first makes each call rotate by the movement since the previous drag
                // event rather than since the touch began.
                AssembleCenter.first = AssembleCenter.second;
         
        }
     
    }


    /// <summary>
    /// unity const resolution = 800*480;
    /// pos == screenResolution
    /// </summary>
    /// <param name="pos"></param>
    public void touchUp( Vector3 pos)
    {

        adjustScreenVector3(ref pos);
        // Nothing happens on release unless an item was being dragged; everything below, including
        // the blueprint save, runs only in that case.
        if (AssembleCenter.itemSelected)
        {
            AssembleCenter.itemSelected = false;
            Destroy(AssembleCenter.movingItem);
            Destroy(AssembleCenter.movingItem_holo_ui);


            if (AssembleCenter.isMovingNewBody)
            {


                // The bounds are strict and in standard units: a release at x 400, y 250 swaps the
                // body, while x 200 or y 400 does not. Outside the rectangle isMovingNewBody stays
                // true.
                if (pos.x > 200 && pos.x < 600 && pos.y > 100 && pos.y < 400)
                {

                    Debug.Log("=======DestroyBody========");

                    // For the first holoNum slots, clears each slot's placed item, hologram,
                    // hologram UI and re-put copy before the old car is destroyed.
                    for (int i = 0; i < AssembleCenter.holoNum; i++)
                    {
                        Destroy(AssembleCenter.hasPutItem[i]);
                        Destroy(AssembleCenter.holo_ob[i]);
                        Destroy(AssembleCenter.holo_ui[i]);
                        Destroy(AssembleCenter.rePutItem[i]);
                    }
                    Destroy(AssembleCenter.car);
                    AssembleCenter.car = new GameObject();
                    AssembleCenter.car.active = true;
                    AssembleCenter.car.transform.name = "car";
                    AssembleCenter.car.transform.parent = AssembleCenter.player.transform;

                    Debug.Log("=======NewBody========");
                    AssembleCenter.createBodyByInfo(AssembleCenter.movingCarBodyInfo, AssembleCenter.movingItemStage);
                    // The current blueprint slot is overwritten with one built from the new body
                    // info, and currentBluePrint is reloaded from it further down.
                    AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum] = new BluePrint(AssembleCenter.movingCarBodyInfo);
                    AssembleCenter.isMovingNewBody = false;

                }


            }
            else
            {

                // Only the slot at currentHoloNum takes its re-put copy; the copies in every other
                // slot are destroyed.
                if (AssembleCenter.isItemRePut)
                {
                    for (int i = 0; i < AssembleCenter.holoNum; i++)
                    {
                        if (i == AssembleCenter.currentHoloNum)
                        {
                            Destroy(AssembleCenter.hasPutItem[i]);
                            AssembleCenter.hasPutItem[i] = AssembleCenter.rePutItem[i];
                            // The copy takes the dragged item's name, which is then passed to the
                            // factory and stored in holoInfo.
                            AssembleCenter.hasPutItem[i].name = AssembleCenter.movingItem.name;

                            // Column 2 of the component's data row is parsed as the part type;
                            // int.Parse throws a FormatException if that text is not an integer.
                            int type = int.Parse(MyGameData.totalCompData[AssembleCenter.movingItemTypeID][2]);
                            Debug.Log("type: " +  type);

                            // Types other than 1 give the factory the first child of the placed
                            // item, so the object needs at least one child. Type 1 passes the slot
                            // entry itself by ref, which lets the call reassign it.
                            if (type != 1)
                            {
                                GameObject part = AssembleCenter.hasPutItem[i].transform.GetChild(0).gameObject;
                                AssembleCenter.CarComponents[i] = WeaponFactory.producePlayerWeapon(AssembleCenter.player,
                                    AssembleCenter.currentPlayerItemID,
                                    AssembleCenter.movingItemTypeID,
                                    type,
                                    part.name,
                                    ref part);
                            }
                            else
                            {
                                AssembleCenter.CarComponents[i] = WeaponFactory.producePlayerWeapon(AssembleCenter.player,
                                    AssembleCenter.currentPlayerItemID,
                                    AssembleCenter.movingItemTypeID,
                                    type,
                                    AssembleCenter.hasPutItem[i].name,
                                    ref AssembleCenter.hasPutItem[i]);
                            }

                            // The holo info takes the placed item's local position and uses
                            // currentTypeID as its ID, while the weapon above was built with
                            // movingItemTypeID.
                            AssembleCenter.CarComponents[i].setHoloID(i);

                            AssembleCenter.holoInfo[i].setAlreadyPut(true);
                            AssembleCenter.holoInfo[i].setName(AssembleCenter.hasPutItem[i].name);
                            AssembleCenter.holoInfo[i].setPos(AssembleCenter.hasPutItem[i].transform.localPosition);
                            AssembleCenter.holoInfo[i].setID(AssembleCenter.currentTypeID);

                            AssembleCenter.currentBluePrint.setWeaponTypeID(i, AssembleCenter.currentTypeID);
                            AssembleCenter.currentBluePrint.setItemID(i, AssembleCenter.currentPlayerItemID);
                        }
                        else
                        {
                            Destroy(AssembleCenter.rePutItem[i]);

                        }

                    }
                }
                else
                {

                    // The drop did not re-place an item, so all re-put copies are discarded.
                    for (int i = 0; i < AssembleCenter.holoNum; i++)
                    {

                        Destroy(AssembleCenter.rePutItem[i]);

                    }
                }
                for (int i = 0; i < AssembleCenter.holoNum; i++)
                {
                    if (AssembleCenter.hasPutItem[i].gameObject != null)
                    {
                        AssembleCenter.hasPutItem[i].SetActiveRecursively(true);
                    }
                }
            }
            // currentBluePrint is re-read from the array before saving, so in the body-swap case
            // the newly built blueprint is the one written.
            AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
            MyPrefsControl.writeBluePrint();
            AssembleCenter.upDataBluePrintProperty();

        }

    }
    void adjustScreenVector3(ref Vector3 pos)
    {
        // Maps the position linearly onto the standard resolution: x 800 on a 1600-pixel-wide
        // screen becomes half of STANDARD_SCREEN_WIDTH. The z value is left as given.
        pos.x = pos.x / Screen.width * Doodle.DConsts.STANDARD_SCREEN_WIDTH;
        pos.y = pos.y / Screen.height * Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
    }


}
