/*
 * Scrolls a RawImage's texture by moving its UV rectangle by animRate per second, so (1, 0) shifts
 * one full texture width each second.
 */
using UnityEngine;
using UnityEngine.UI;

public class rectScroll : MonoBehaviour {

    public Vector2 animRate = new Vector2(1.0f, 0.0f);

    // Update is called once per frame
     void Update()
    {
        RawImage image = GetComponent<RawImage>();

        if (image != null)
        {
            Rect uvRect = image.uvRect;
            uvRect.x += animRate.x * Time.deltaTime;
            uvRect.y += animRate.y * Time.deltaTime;

            image.uvRect = uvRect;
        }
    }
}
