using UnityEngine;

/// <summary>
/// Shows a drive trigger or a buy particle for each showroom car by its index. ParticleBuy must
/// have at least as many entries as triggerHandler.
/// </summary>
public class CarActivationController : MonoBehaviour
{
    //disable the trigger point since the car is not purchased
    public GameObject[] triggerHandler;
    public GameObject[] ParticleBuy;
    public int[] purchasedCarList;
    public GameObject[] AllCars;

    // Start is called before the first frame update
    void Start()
    {
        //get the purchased car list
        purchasedCarList = Data.Instance.GetPurchaseCarList();
        for(int i=0; i< triggerHandler.Length; i++)
        {
            //if purchased car list array contain the array index then this mean purchased car
            int index = System.Array.IndexOf(purchasedCarList, i);
            if(index == -1)
            {
                //this mean not purchased car
                //set the trigger point to false that dont let player to drive the car
                triggerHandler[i].SetActive(false);
                //active the buy particle to attract player to buy to drive the car
                ParticleBuy[i].SetActive(true);
            }
            else
            {
                //this means bought car
                //set the trigger point to true that let player to drive the car
                triggerHandler[i].SetActive(true);
                //deactive the buy particle because the car is already bought
                ParticleBuy[i].SetActive(false);
            }
        }
        // All cars are shown four seconds after Start.
        Invoke("ActiveAllCar",4);
    }
    /// <summary>
    /// for performance to load the scene and trigger point we set all the active cars to false,
    /// and then active back the trigger collider and active all the car to show in showroom after
    /// some second
    /// </summary>
    void ActiveAllCar()
    {
        for (int i = 0; i < AllCars.Length; i++)
        {
            AllCars[i].SetActive(true);
        }
    }
    /// <summary>
    /// Repeats the Start check against the current saved list, so the showroom reflects a purchase
    /// made since Start.
    /// </summary>
    public void ShowBuyPoint()
    {
        purchasedCarList = Data.Instance.GetPurchaseCarList();
        for (int i = 0; i < triggerHandler.Length; i++)
        {
            //if purchased car list array contain the array index then this mean purchased car
            int index = System.Array.IndexOf(purchasedCarList, i);
            if (index == -1)
            {
                //this mean not purchased car
                //set the trigger point to false that dont let player to drive the car
                triggerHandler[i].SetActive(false);
                //active the buy particle to attract player to buy to drive the car
                ParticleBuy[i].SetActive(true);
            }
            else
            {
                //this means bought car
                //set the trigger point to true that let player to drive the car
                triggerHandler[i].SetActive(true);
                //deactive the buy particle because the car is already bought
                ParticleBuy[i].SetActive(false);
            }
        }
    }

}
