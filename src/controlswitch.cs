/*
 * Toggles the vehicle's mobile control mode between steering wheel and touch screen and swaps the
 * button sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class controlswitch : MonoBehaviour
{
    public GameObject controls;

    public Sprite[] changeimage;

    private int activeController;

    private void Start()
    {
        this.activeController = 0;
    }

    private void Update()
    {
    }

    public void Switch()
    {
        // activeController only takes 0 and 1 here: the first press selects SteeringWheel with
        // sprite 0, the second selects TouchScreen with sprite 1, and so on. changeimage needs at
        // least two sprites.
        if (this.activeController == 0)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            this.controls.GetComponent<Image>().sprite = this.changeimage[0];
            this.activeController = 1;
        }
        else if (this.activeController == 1)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            this.controls.GetComponent<Image>().sprite = this.changeimage[1];
            this.activeController = 0;
        }
        else if (this.activeController == 2)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            this.gameObject.GetComponent<Image>().sprite = this.changeimage[2];
            this.activeController = 0;
        }
    }
}
