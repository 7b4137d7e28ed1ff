using UnityEngine;

public class SceneSwitch : MonoBehaviour
{
    public int time;
    public int scene;
    // Use this for initialization
    void Start () {
        // Invoke delays by seconds, so the switch fires `time` whole seconds after Start.
        Invoke("Switch", time);

        
    }

    void Switch()
    {
        Application.LoadLevel(scene);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
