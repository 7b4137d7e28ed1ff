/*
 * Stretches this object's sprite once at start to fill the main orthographic camera's view, and
 * skips objects without a SpriteRenderer.
 */
using UnityEngine;

public class SpriteResize : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Resize();
    }

    void Resize()
    {


        SpriteRenderer p_SpriteRenderer = GetComponent<SpriteRenderer>();
        if (p_SpriteRenderer == null)
        {
            return;
        }
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        float p_SpriteWidth = p_SpriteRenderer.sprite.bounds.size.x;
        float p_SpriteHeight = p_SpriteRenderer.sprite.bounds.size.y;
        //Fit to screen extent
        float p_WorldScreenHeight = Camera.main.orthographicSize * 2.0f;
        // View height is twice orthographicSize, and width follows the screen aspect. For example,
        // size 5 on a 1920×1080 screen gives 10 by about 17.78 world units.
        float p_WorldScreenWidth = p_WorldScreenHeight / Screen.height * Screen.width;
        Vector3 p_Scale = transform.localScale;
        // The extra 0.02 slightly overscales the width.
        p_Scale.x = (p_WorldScreenWidth / p_SpriteWidth) + 0.02f;
        transform.localScale = p_Scale;
        //Fit to Y extent.
        Vector3 p_ScaleY = transform.localScale;
        p_ScaleY.y = p_WorldScreenHeight / p_SpriteHeight;
        transform.localScale = p_ScaleY;
    }
}
