/*
 * Stretches the UI container horizontally to fit the screen's aspect ratio. Awake caches the
 * camera statically and finds the container, then Start and each Update recompute the static ratio
 * and apply it as the container's x scale. setRatioNum refreshes ratio without scaling anything.
 */
using UnityEngine;

public class NuiCamera : MonoBehaviour
{

    private Transform trContainer1;
    private Transform trContainer2;

    public static Camera camera;

    //当前UI的比例值
    public static float ratio;

    void Awake()
    {
        camera = gameObject.GetComponent<Camera>();
        trContainer1 = GameObject.Find("UI Root/Container").transform;
    }

    void Start()
    {
        setRatio();
    }
    // Update is called once per frame
    void Update()
    {
        setRatio();
    }

    public static void setRatioNum() { //想外部提供ratio的实时值
        float designRatio = 1.6666666f;
        float setRatio = ((float)Screen.width / (float)Screen.height);
        ratio = setRatio / designRatio;
    }

    public void setRatio()
    {
        if (trContainer1 != null)
        {
            float designRatio = 1.6666666f;
            float setRatio = ((float)Screen.width / (float)Screen.height);
            // A 1920x1080 screen gives 1.778 / 1.667, about 1.067.
            ratio = setRatio / designRatio;

            trContainer1.localScale = new Vector3(ratio, 1, 1);
        }
    }


}
