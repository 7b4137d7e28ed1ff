/*
 * Picks a quality level from device memory in MB at start: up to 1500 gets level 0, up to 2048
 * gets level 1, and anything more gets level 2.
 */
using UnityEngine;

public class SystemMemoryManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (SystemInfo.systemMemorySize <= 1500)
        {
            QualitySettings.SetQualityLevel(0, true);
        }

        else if (SystemInfo.systemMemorySize <= 2048)
        {
            QualitySettings.SetQualityLevel(1, true);
        }

        else if (SystemInfo.systemMemorySize <= 4096)
        {
            QualitySettings.SetQualityLevel(2, true);
        }
        else
        {
            QualitySettings.SetQualityLevel(2, true);
        }
    }
}
