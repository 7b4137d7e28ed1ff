// Stand-in for the touch controls package (TouchController, its zones and sticks, CFInput).
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones;
    public TouchStick[] sticks;
}

[System.Serializable]
public class TouchZone
{
    public bool disableGui;
    public bool enableGetButton;
}

[System.Serializable]
public class TouchStick
{
    public bool disableGui;
    public bool enableGetAxis;
}

// reads the engine's Input
public static class CFInput
{
    public static float GetAxis(string axisName)
    {
        return Input.GetAxis(axisName);
    }

    public static bool GetButton(string buttonName)
    {
        return Input.GetButton(buttonName);
    }

    public static bool GetButtonDown(string buttonName)
    {
        return Input.GetButtonDown(buttonName);
    }
}
