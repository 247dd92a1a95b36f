/*
 * Keeps two HUD images tracking this object. A target marker is shown only while the object
 * projects into the middle half of the screen. An optional edge marker takes over when the object
 * is off screen or behind the camera, with its out-of-range coordinates clamped 20 pixels inside
 * the screen. Start clones both images onto the "HUD Control" canvas and LateUpdate places them
 * every frame; disabling destroys the clones and re-enabling rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour
{
    public Canvas canvas;
    public GameObject TargetObj;
    public Image TargetSprite;
    public Image OffScreenSprite;
    public bool displayOffscreen = false;

    Image targetSprite;
    Image offSprite;
    /// <summary>
    /// Computed once when the component is created, so a later change of screen size is reflected
    /// neither here nor in centerRect.
    /// </summary>
    Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0) * 0.5f;

    /// <summary>
    /// Parking spot outside the screen; moving an image here hides it without disabling it.
    /// </summary>
    Vector3 offScreen = new Vector3(-100, -100, 0);

    Rect centerRect;

    void Start()
    {
        canvas = GameObject.Find("HUD Control").GetComponent<Canvas>();

        targetSprite = Instantiate(TargetSprite, offScreen, Quaternion.Euler(new Vector3(0, 0, 0)));
        offSprite = Instantiate(OffScreenSprite, offScreen, Quaternion.Euler(new Vector3(0, 0, 0)));

        targetSprite.rectTransform.parent = canvas.transform;
        targetSprite.rectTransform.SetAsFirstSibling();


        offSprite.rectTransform.parent = canvas.transform;
        offSprite.rectTransform.SetAsFirstSibling();

        // Half the screen in each direction, centred: on 1920x1080 the rect spans x 480 to 1440
        // and y 270 to 810.
        centerRect.width = Screen.width / 2;
        centerRect.height = Screen.height / 2;
        centerRect.position = new Vector2(screenCenter.x - centerRect.width / 2, screenCenter.y - centerRect.height / 2);
    }

    void LateUpdate()
    {
        PlaceIndicators();
    }

    void PlaceIndicators()
    {
        Vector3 screenpos = Camera.main.WorldToScreenPoint(transform.position);

            // z > 0 means in front of the camera; points behind it can still project to in-range x
            // and y, and this test excludes them.
            if (screenpos.z > 0 && screenpos.x < Screen.width && screenpos.x > 0 && screenpos.y < Screen.height && screenpos.y > 0)
            {

                offSprite.rectTransform.position = offScreen;
                if (centerRect.Contains(screenpos))
                {
                    targetSprite.rectTransform.position = screenpos;
                }
                else
                {
                    targetSprite.rectTransform.position = offScreen;
                }
            }
            else
            {

                if (displayOffscreen)
                {
                    PlaceOffscreen(screenpos);
                }
                targetSprite.rectTransform.position = offScreen;
            }
    }


    void PlaceOffscreen(Vector3 screenpos)
    {
        float border = 20f;

        float angle = 0;
        Color c = Color.magenta;

        if (screenpos.z < 0)
        {
            // Behind the camera the projection is mirrored, so the whole vector is negated: (300,
            // 400, -5) becomes (-300, -400, 5), which the clamps below place at (20, 20).
            screenpos = -screenpos;
        }
        float x = screenpos.x;
        float y = screenpos.y;

        // Each axis is clamped on its own, so a point past a corner pins to that corner: (2500,
        // 1300) on 1920x1080 becomes (1900, 1060).
        if (screenpos.x > Screen.width)
        {
            angle = 0f;
            x = Screen.width - border;
        }
        if (screenpos.x < 0)
        {
            angle = 0f;
            x = border;
        }
        if (screenpos.y > Screen.height)
        {
            angle = 0f;
            y = Screen.height - border;
        }
        if (screenpos.y < 0)
        {
            y = border;
        }
        Vector3 pos = new Vector3(x, y, 0);
        offSprite.rectTransform.position = pos;
        offSprite.rectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    /// <summary>
    /// Enabled again after a disable removed the sprites (Start has set centerRect): they are made again.
    /// </summary>
    void OnEnable()
    {
        if (centerRect.width > 0) Start();
    }

    void OnDisable()
    {
        // The clones live on the shared canvas, not under this object, so they would stay on
        // screen unless destroyed here.
        if (targetSprite) DestroyImmediate(targetSprite.gameObject);
        if (offSprite) DestroyImmediate(offSprite.gameObject);
    }
}
