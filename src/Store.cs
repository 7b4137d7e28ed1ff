/*
 * Runs a weapon shop that shows Items one at a time by index. Each frame the selected item is spun
 * and pulled toward targetPos, and every item snaps back to its ItemsPos slot on navigation. Next
 * and Previous clamp index to the item range and show the buy controls only when Data's owned-gun
 * list lacks that index. Buy deducts coins, then either adds ammo (indices 5–7) or records a gun
 * as owned and hands the list to the weapon controller. GunsResetPostion opens the shop at index
 * 0, and Close returns to the main camera.
 */
using System.Collections.Generic;
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    /// <summary>
    /// Items, ItemName, price, ItemsPos and sprit_Detail are read at the same index, so each needs
    /// at least as many entries as Items.
    /// </summary>
    public GameObject[] Items;
    public string[] ItemName;
    public int[] price;
    public Transform[] ItemsPos;
    public Sprite[] sprit_Detail;
    int index;
    public GameObject BtnNext;
    public GameObject BtnPrevious;
    public GameObject errorPannel;
    public GameObject buyButton;
    public GameObject pricePannel;
    public Text totalCoins;

    public Text priceText;

    public Transform targetPos;
    public float frontGunrange = 10;
    SoundManger soundManager;
    public GameObject MainCamera, weaponCamera;

    public GameObject weaponMenu, MainControl;

    public TouchController touchControl;
    public WeaponController weaponController;
    /// <summary>
    /// Working copy of owned gun indices, which is reloaded from Data before each append and saved
    /// back whole.
    /// </summary>
    public List<int> purcaseItemindexList = new List<int>();
    public int[] purchasedItemList;

    public Text item_name, ammo;
    public Image imageDetail;
    /// <summary>
    /// Holds the same SoundManger found in Start as soundManager; Close uses this one.
    /// </summary>
    SoundManger soundmanager;

    public GameObject WatchVideoPannel, gunStor;


    // Use this for initialization
    void Start()
    {
        soundmanager = FindObjectOfType<SoundManger>();

        item_name.text = ItemName[0];
        imageDetail.sprite = sprit_Detail[0];
        GlobalConstant.isbuyItem = false;
        purcaseItemindexList = Data.Instance.GetPurchaseGunsList().ToList();
        totalCoins.text = Data.Instance.GetCoins() + string.Empty;
        soundManager = FindObjectOfType<SoundManger>();


    }


    public void nextButton()
    {
        // Stepping past the last item restores index and returns without refreshing the display or
        // playing the click.
        index++;
        if (index > Items.Length - 1)
        {
            index = Items.Length - 1;
            return;
        }
        imageDetail.sprite = sprit_Detail[index];
        print(index);
        // Every item, including the one just left, snaps back to its slot, and Update then pulls
        // only Items[index] toward targetPos.
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }


        purchasedItemList = Data.Instance.GetPurchaseGunsList();


        // IndexOf returns -1 when the gun isn't owned. For example, with owned {0,2} at index 1,
        // the price panel shows price[1].
        int exist = System.Array.IndexOf(purchasedItemList, index);
        if (exist == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);

            priceText.text = price[index] + string.Empty;
        }
        else
        {
            buyButton.SetActive(false);

            pricePannel.SetActive(false);


        }
        soundManager.BtnClickSound();
    }

    public void PreviousButton()
    {

        index--;
        if (index < 0)
        {
            index = 0;
            return;
        }
        imageDetail.sprite = sprit_Detail[index];
        print(index);
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }
        print(Data.Instance.GetPlayer() + "PlayerIndex");


        purchasedItemList = Data.Instance.GetPurchaseGunsList();



        int exist = System.Array.IndexOf(purchasedItemList, index);

        if (exist == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);

            priceText.text = price[index] + string.Empty;
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);


        }
        soundManager.BtnClickSound();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, turning Items[index] at 20 degrees per second and closing 5·deltaTime
        // of its remaining distance to targetPos.
        Items[index].transform.Rotate((Vector3.down) * Time.deltaTime * 20);
        totalCoins.text = Data.Instance.GetCoins() + string.Empty;
        item_name.text = ItemName[index];
        ammo.text = GlobalConstant.ammoCount + string.Empty;
        Items[index].transform.position = Vector3.Lerp(Items[index].transform.position, targetPos.transform.position, Time.deltaTime * 5);

    }

    public void Buy()
    {

        // If the price exceeds the coin balance, the method only shows the error panel and deducts
        // nothing.
        if (price[index] > Data.Instance.GetCoins())
        {
            errorPannel.SetActive(true);
        }
        else
        {
            int temp = Data.Instance.GetCoins();
            temp -= price[index];
            Data.Instance.SetCoins(temp);

            // Indices 5, 6 and 7 are ammo packs of 100, 500 and 1000 rounds. They stay buyable and
            // aren't added to the owned list.
            if (index > 4)
            {
                if (index == 5)
                {
                    GlobalConstant.ammoCount = GlobalConstant.ammoCount + 100;
                }
                else if (index == 6)
                {
                    GlobalConstant.ammoCount = GlobalConstant.ammoCount + 500;
                }
                else if (index == 7)
                {
                    GlobalConstant.ammoCount = GlobalConstant.ammoCount + 1000;
                }
                // When no gun is owned yet, buying ammo also enables touch zone 2's button.
                if (purcaseItemindexList.Count <= 0)
                {
                    touchControl.touchZones[2].disableGui = false;
                    touchControl.touchZones[2].enableGetButton = true;
                }

            }
            else
            {
                // for setting item purchase item
                buyButton.SetActive(false);
                pricePannel.SetActive(false);

                Data.Instance.SetGuns(index);

                touchControl.touchZones[2].disableGui = false;
                touchControl.touchZones[2].enableGetButton = true;





                //weapon purchase

                purcaseItemindexList = Data.Instance.GetPurchaseGunsList().ToList();
                // The list is re-read from Data first so the append builds on what's stored. The
                // weapon controller then gets the updated list, with the first owned gun as
                // current.
                purcaseItemindexList.Add(index);
                Data.Instance.SetPurchaseGunsList(purcaseItemindexList.ToArray());
                GlobalConstant.isbuyItem = true;
                purchasedItemList = Data.Instance.GetPurchaseGunsList();
                weaponController.purchaseWeaponList = Data.Instance.GetPurchaseGunsList();
                weaponController.CurrentWeapon = purchasedItemList[0];

                // Each gun purchase also grants 50 rounds.
                GlobalConstant.ammoCount = GlobalConstant.ammoCount + 50;

            }



        }
        soundManager.BtnClickSound();
    }

    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();
    }

    public void WatchVideo()
    {
        WatchVideoPannel.SetActive(true);
        GlobalConstant.isGunStor = true;
        gunStor.SetActive(false);
    }

    /// <summary>
    /// Switches back to the main camera and controls, clears the shop-point flag and returns every
    /// item to its slot.
    /// </summary>
    public void Close()
    {
        weaponCamera.SetActive(false);
        MainCamera.SetActive(true);
        weaponMenu.SetActive(false);
        MainControl.SetActive(true);
        GlobalConstant.isOnGunShopingPoint = false;
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }
        soundmanager.BtnClickSound();

    }

    /// <summary>
    /// Opening the shop switches to the weapon camera, starts at item 0 and sets its buy controls
    /// the same way the navigation buttons do.
    /// </summary>
    public void GunsResetPostion()
    {
        MainCamera.SetActive(false);
        weaponCamera.SetActive(true);
        purchasedItemList = Data.Instance.GetPurchaseGunsList();
        index = 0;


        int exist = System.Array.IndexOf(purchasedItemList, index);

        if (exist == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);

            priceText.text = price[index] + string.Empty;
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);


        }

        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }


    }
}
