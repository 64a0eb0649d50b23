/*
 * Resizes its own RectTransform every frame to realwidth by realheight, scaled by the smaller of
 * the parent's width/1920 and height/1080 ratios so the aspect is kept. For example, a 960x1080
 * parent gives min(0.5, 1) = 0.5, so a realwidth of 200 becomes 100.
 */
using UnityEngine;

public class BTScale : MonoBehaviour
{
    public RectTransform parentsize;
    public float realwidth;
    public float realheight;

    // Update is called once per frame
    void Update()
    {

        float currentWidthScale = parentsize.rect.width / 1920f;

        float currentHeightScale = parentsize.rect.height / 1080f;

        float finalScale = 0;

        if (currentWidthScale < currentHeightScale)
        {

            finalScale = currentWidthScale;

        }

        else
        {

            finalScale = currentHeightScale;

        }

        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth * finalScale, realheight * finalScale);
    }
}
