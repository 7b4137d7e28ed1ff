// Stand-in for the minimap package (bl_MiniMapItem).
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool shown = true;

    public void HideItem()
    {
        shown = false;
    }
}
