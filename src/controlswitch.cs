using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the vehicle controller between steering wheel and touch screen and swaps the button
/// sprite to match.
/// </summary>
public class controlswitch : MonoBehaviour
{
    public GameObject controls;

    /// <summary>
    /// Needs at least two sprites. Index 0 is shown while the steering wheel is active, index 1
    /// while touch screen is active.
    /// </summary>
    public Sprite[] changeimage;

    private int i;

    private void Start()
    {
        this.i = 0;
    }

    private void Update()
    {
    }

    public void Switch()
    {
        if (this.i == 0)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            this.controls.GetComponent<Image>().sprite = this.changeimage[0];
            this.i = 1;
        }
        else if (this.i == 1)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            this.controls.GetComponent<Image>().sprite = this.changeimage[1];
            this.i = 0;
        }
        else if (this.i == 2)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            base.gameObject.GetComponent<Image>().sprite = this.changeimage[2];
            this.i = 0;
        }
    }
}
