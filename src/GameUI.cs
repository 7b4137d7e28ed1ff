/*
 * Exposes the last awakened GameUI through Instance, so other code can reach its money label and
 * track index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    [System.Serializable]
    public class Panels
    {
        public Text money;
    }
    public Panels panels;

    // in-car track index, set by SoundManger
    public int temp;

    void Awake()
    {
        Instance = this;
    }
}
