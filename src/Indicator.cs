/*
 * Keeps a UI marker over this object's screen position, and shows or hides the marker along with
 * this component.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
    public RectTransform canvasRectT;
    public RectTransform rectTransform;
    public Camera cam;
    private void OnEnable() 
    {   
        rectTransform.gameObject.SetActive(true);
    }
    void Update() 
    {
        Vector2 posOBJ = cam.WorldToViewportPoint(transform.position);

        // Viewport coordinates from 0 to 1 are scaled to the canvas size and shifted by half, so
        // viewport (0.5, 0.5) lands at (0, 0).
        Vector2 posUI = new Vector2( posOBJ.x * canvasRectT.sizeDelta.x - canvasRectT.sizeDelta.x * 0.5f,
        posOBJ.y * canvasRectT.sizeDelta.y - canvasRectT.sizeDelta.y * 0.5f);

        rectTransform.anchoredPosition = posUI;
    }

    private void OnDisable() {
        if (rectTransform)
        {
            rectTransform.gameObject.SetActive(false);
        }
    }
}
