/*
 * Turns a UI click into a purchase request. Start finds the scene object named MyIAPManager and
 * takes its component. Clicked switches on inappNumber: 0 and 1 send cash amounts of 100 and 200,
 * and 5 requests a product ID.
 */
using UnityEngine;
using UnityEngine.UI;
public class InAppPurchased : MonoBehaviour
{
    public int inappNumber;
    private MyIAPManager inAppScript;
    void Start()
    {
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Clicked()
    {
        // Cases 2-4, 6 and 7 do nothing, and so does any other value.
        switch (inappNumber)
        {
            case 0:
                inAppScript.CashInApp(inappNumber, 100);
                break;
            case 1:
                inAppScript.CashInApp(inappNumber, 200);
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[2].purchaseID, 0);
                break;
            case 6:
                break;
            case 7:
                break;
        }
    }
}
