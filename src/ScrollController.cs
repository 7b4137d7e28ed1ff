/*
 * While the mouse button is up, snaps the scroll content's vertical position once to a listed
 * stop, and a new press allows another snap.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollController : MonoBehaviour
{

    public RectTransform scrollContant;
    public float[] itemScroll_Posy;
    public bool isValueChange;

    public void Update()
    {
        // A new press clears the flag so one more snap can happen once the press ends.
        if (Input.GetMouseButtonDown(0))
        {
            isValueChange = false;
            Debug.Log("MouseDonw");
        }
        else if (!Input.GetMouseButton(0))
        {
            if (isValueChange == false)
            {
                // Scans from the last stop down and takes the first one at or below the current y;
                // with stops 0, 100, 200 and y at 150, it snaps to 100.
                for (int i = itemScroll_Posy.Length - 1; i >= 0; i--)
                {
                    if (scrollContant.anchoredPosition.y >= itemScroll_Posy[i])
                    {
                        scrollContant.anchoredPosition = new Vector2(scrollContant.anchoredPosition.x, itemScroll_Posy[i]);
                        // If y is below every stop, the flag stays false and the check repeats
                        // every frame.
                        isValueChange = true;
                        break;
                    }
                }
            }
        }

    }



    public void OnTriggerEnter2D(Collider2D collision)
    {
        print(collision.name + "name");
    }
}
