using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
/// <summary>
/// One store per car for sale, on a trigger around that car.
/// </summary>
public class CarStoreManager : MonoBehaviour
{
    public GameObject btnBuy;
    public GameObject pricePanel;
    public Text priceText;
    public GameObject triggerHandler;
    public GameObject standHardle;
    public int price;
    public int carNum;
    public int[] purchasedCarList;
    public GameUI gameUI;
    private SoundManger soundmanager;
    List<int> purcaseCarindexList = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        soundmanager = FindObjectOfType<SoundManger>();
    }
    /// <summary>
    /// Stay rather than Enter keeps the buy button and price shown for as long as the player
    /// remains inside.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            btnBuy.SetActive(true);
            pricePanel.SetActive(true);
            priceText.text = price+ string.Empty;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            btnBuy.SetActive(false);
            pricePanel.SetActive(false);
            priceText.text = price + string.Empty;
        }
    }
    public void Buy()
    {
        // Buying needs coins at least equal to price; with 500 coins and a price of 300, 200
        // remain.
        if(price > Data.Instance.GetCoins())
        {
            //not enough coins
        }
        else
        {
            //remove the price from the player account
            int totalCoins = Data.Instance.GetCoins();
            totalCoins -= price;
            Data.Instance.SetCoins(totalCoins);
            gameUI.panels.money.text = Data.Instance.GetCoins() + string.Empty;
            //hide the buy button 
            btnBuy.SetActive(false);
            //hide the pirce panel
            pricePanel.SetActive(false);
            //get the car index and save the purchased car index to the saved list
            purcaseCarindexList = Data.Instance.GetPurchaseCarList().ToList();
            // carNum is appended to the saved list, which CarActivationController reads by car
            // index.
            purcaseCarindexList.Add(carNum);
            Data.Instance.SetPurchasedCarList(purcaseCarindexList.ToArray());
            //active the trigger point because the car is purchased  
            triggerHandler.SetActive(true);
            //deactive the stand handle that hold the car
            standHardle.SetActive(false);
            //deactive the car store 
            this.gameObject.SetActive(false);
        }

        // The click sound plays whether or not the purchase went through.
        soundmanager.BtnClickSound();
    }
}
