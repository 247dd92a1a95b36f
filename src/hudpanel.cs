/*
 * Points a HUD image at the object named "mec_Mortimer(Clone)" while its mesh is not visible. A
 * coroutine looks the object up again every three seconds, so a respawned clone is picked up.
 * LateUpdate places the image at the object's projected screen position, optionally clamped inside
 * the border, or hides it while the mesh is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class hudpanel : MonoBehaviour
{

    private RectTransform myRectTransform;
    private Camera mainCamera;

    public Transform currentTarget;


    [SerializeField]
    private Vector2 clampBorderSize;
    public Vector3 offset;
    public bool clampToScreen = true;


    void OnEnable()
    {
        StartCoroutine("CheckForTarget");
    }
    private IEnumerator CheckForTarget()
    {
        // Delay so the spawned clone exists; while it is missing the target stays null.
        yield return new WaitForSeconds(1);
        myRectTransform = GetComponent<RectTransform>();
        mainCamera = Camera.main;
        currentTarget = GameObject.Find("mec_Mortimer(Clone)")?.GetComponent<Transform>();
        for (; ; )
        {

            currentTarget = GameObject.Find("mec_Mortimer(Clone)")?.GetComponent<Transform>();
            Debug.Log("------------");
            yield return new WaitForSeconds(3f);
        }



    }
    void LateUpdate()
    {

        // Stays null during the first second, which also covers myRectTransform and mainCamera
        // still being unset.
        if (currentTarget)
        {
            if (!currentTarget.GetComponentInChildren<SkinnedMeshRenderer>().isVisible)
            {
                GetComponent<Image>().enabled = true;
                Vector3 screenPos = mainCamera.WorldToScreenPoint(currentTarget.position + offset);

                // Clamping keeps the image clampBorderSize inside each edge: on a 1920-wide screen
                // with border x 50, x 2100 becomes 1870.
                Vector3 clampedScreenPos = new Vector3(Mathf.Clamp(screenPos.x, clampBorderSize.x, Screen.width - clampBorderSize.x), Mathf.Clamp(screenPos.y, clampBorderSize.y, Screen.height - clampBorderSize.y), screenPos.z);

                myRectTransform.position = clampToScreen ? clampedScreenPos : screenPos;
            }
            else
            {
                     GetComponent<Image>().enabled = false;
            }
        }
    }
}
