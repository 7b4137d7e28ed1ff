/*
 * Runs a store screen with tabs for vehicles, guns, characters and in-app cash, plus bundle packs.
 * A tab change goes through BtnClick, which hides every scroll view and model, sets the panel
 * flags and reselects that tab's stored item. Each select method records the tapped index in
 * buttonIndex and shows its model, glow, price text and buy, equip or go buttons, based on the
 * purchased lists read from Data.Instance. Buy, Equipped and UnlockItem then act on buttonIndex
 * for whichever flag is set, so a select call must run first. Coin totals are mirrored into
 * GlobalConstant.money, and Update copies that value into the money text.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
/// <summary>
/// Other scripts reach this store through the static Instance. All item data is looked up by plain
/// integer index into parallel inspector arrays.
/// </summary>
public class ObjectSelection : MonoBehaviour
{
    /// <summary>
    /// Inspector data for the vehicle tab. Every array is indexed by the item index that
    /// VehicleSelectBtn receives. vehicleMesh, vehicl_Price, Glow and targetWatch must each have an
    /// entry for every selectable vehicle.
    /// </summary>
    [System.Serializable]
    public class Vehicle
    {
        /// <summary>
        /// Picks which purchased list and which stored selection in Data.Instance the vehicle tab
        /// reads and writes. Each Buy, Equipped, UnlockItem and select call branches on this one
        /// value.
        /// </summary>
        public VehicleType vehicleType;
        public GameObject[] vehicleMesh;
        public int[] vehicl_Price;
        public GameObject scrollView;
        public GameObject[] ButtonsList;
        public GameObject[] Glow;

        [Header("[Watch Video Requirements]")]
        public int[] targetWatch;

        [Header("[Detail]")]
        public string[] title;
        public string[] description;
    }

    /// <summary>
    /// Inspector data for the gun tab, indexed like Vehicle by the value GunSelectBtn receives.
    /// Glow must be at least as long as gunsMesh, because HideGunsGlowButton loops over the mesh
    /// count.
    /// </summary>
    [System.Serializable]
    public class Guns
    {

        public GameObject[] gunsMesh;
        public int[] gun_Price;
        public GameObject scrollView;
        public GameObject[] ButtonsList;
        public GameObject[] Glow;


        [Header("[Watch Video Requirements]")]
        public int[] targetWatch;

        [Header("[Detail]")]
        public string[] title;
        public string[] description;
    }

    /// <summary>
    /// Inspector data for the character tab, indexed by the value CharaterSelectBtn receives. Glow
    /// and charater_Price must cover every index of charater_Mesh.
    /// </summary>
    [System.Serializable]
    public class Charaters
    {

        public GameObject[] charater_Mesh;
        public int[] charater_Price;
        public GameObject scrollView;
        public GameObject[] ButtonsList;
        public GameObject[] Glow;

        [Header("[Watch Video Requirements]")]
        public int[] targetWatch;


        [Header("[Detail]")]
        public string[] title;
        public string[] description;
    }
    /// <summary>
    /// Tab highlight images. BtnClick enables index 0 for vehicles, 1 for guns, 2 for characters
    /// and 3 for both the pack and cash tabs, so at least four entries are needed.
    /// </summary>
    [System.Serializable]
    public class SpriteChnage
    {
        public UnityEngine.UI.Image[] highlitedBgBtn;
    }
    /// <summary>
    /// Inspector data for real-money coin items. These are never marked as owned; selecting one
    /// always shows the buy panel.
    /// </summary>
    [System.Serializable]
    public class InAppMoney
    {
        public GameObject[] cashModel;
        /// <summary>
        /// Shown with a leading dollar sign by InAppCashSelectBtn; for example, 1.99 displays as
        /// $1.99. It is never compared with coins.
        /// </summary>
        public float[] cash_Price;
        public GameObject scrollView;
        public GameObject[] ButtonsList;
        public GameObject[] Glow;
        /// <summary>
        /// Coin amount for each cash item, passed with its index to the purchase manager through
        /// InApp.
        /// </summary>
        public int[] reward;


        [Header("[Detail]")]
        public string[] title;
        public string[] description;
    }

    public enum VehicleType
    {
        MonsterTruck,
        FunnyVehicle,
        Cars
    }

    public SpriteChnage spriteChanger;
    public Vehicle vehicle;
    public Guns guns;
    public Charaters charaters;
    public InAppMoney inAppCash;
    public int[] price;
    int index;
    public GameObject errorPannel;
    public SoundManger soundManager;
    int t_Coins;
    /// <summary>
    /// Looked up by object name in Start. InApp and UnlockAllBtn need Start to have run first.
    /// </summary>
    MyIAPManager inAppScript;
    /// <summary>
    /// Local copies of the purchased index lists. Each one is read again from Data.Instance before
    /// it is searched, so the stored lists stay authoritative.
    /// </summary>
    int[] purchasedGunsList;
    int[] purchasedCharacterList;
    int[] purchasedVehicleList;
    int[] purchasedVehicleMonsterList;
    int[] purchasedVehicleFunnyList;

    /// <summary>
    /// BtnClick and OnEnable set exactly one of these four flags to true. The pack tab leaves all
    /// four unchanged. Buy, Equipped and UnlockItem use them to decide which catalog buttonIndex
    /// refers to.
    /// </summary>
    bool isVehiclePannel;
    bool isGunsPannel;
    bool isCharaterPannel;
    bool isInAppCash;

    [Header("[Price Pannel]")]
    public Text g_priceText;
    public GameObject pricePannel;

    [Header("[Detail]")]
    public GameObject buyPannel;
    public Text moneyText;

    [Header("[Equiped]")]
    public GameObject equippedButton;
    public GameObject gobtn;
    public GameObject packPannel;
    public GameObject[] packInAppBtn;

    public LevelSelection levelSelection;

    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static ObjectSelection Instance;
    public bool gamplay;
    public GameObject unlockAllButton;


    /// <summary>
    /// Each time the store is shown, it reloads coins and purchase lists, resets to the vehicle
    /// tab, reselects the stored vehicle for the configured type, and hides pack buttons that are
    /// already bought.
    /// </summary>
    private void OnEnable()
    {
        moneyText.text = Data.Instance.GetCoins() + "";

        GlobalConstant.money = Data.Instance.GetCoins();
        // Setting tempMoney to the same value stops the next Update from rebuilding text that was
        // just written.
        tempMoney = GlobalConstant.money;
        purchasedGunsList = Data.Instance.GetPurchaseGunsList();
        purchasedCharacterList = Data.Instance.GetPurchaseCharacterList();
        purchasedVehicleList = Data.Instance.GetPurchaseVehicleList();
        purchasedVehicleMonsterList = Data.Instance.GetPurchaseMonsterTruckList();
        purchasedVehicleFunnyList = Data.Instance.GetPurchaseFunnyVehicleList();
        // Cleared so that a finished ad counts as a store reward only after WatchVideoBtn sets it
        // again.
        GlobalConstant.isStoreWatch = false;
        AllPressImageHide();

        // The vehicle tab highlight is turned on after all highlights are cleared, matching the
        // vehicle scroll view opened below.
        spriteChanger.highlitedBgBtn[0].enabled = true;

        HideAllScroll();
        vehicle.scrollView.SetActive(true);
        isGunsPannel = false;
        isCharaterPannel = false;
        isVehiclePannel = true;
        isInAppCash = false;
        // Vehicle meshes are hidden here before selection, and VehicleSelectBtn then shows only
        // the chosen one.
        HideVehicleMesh();
        if (vehicle.vehicleType == VehicleType.MonsterTruck)
        {
            VehicleSelectBtn(Data.Instance.GetSelectedVehicleMonster());
            // This compares counts, not contents. With 6 meshes, a stored list of 6 entries hides
            // the unlock-all button.
            if (purchasedVehicleMonsterList.Length >= vehicle.vehicleMesh.Length)
            {
                unlockAllButton.SetActive(false);
            }
        }
        else if (vehicle.vehicleType == VehicleType.FunnyVehicle)
        {
            VehicleSelectBtn(Data.Instance.GetSelectedVehicleFunny());
            if (purchasedVehicleFunnyList.Length >= vehicle.vehicleMesh.Length)
            {
                unlockAllButton.SetActive(false);
            }
        }
        else if (vehicle.vehicleType == VehicleType.Cars)
        {
            VehicleSelectBtn(Data.Instance.GetSelectedVehicle());
            if (purchasedVehicleList.Length >= vehicle.vehicleMesh.Length)
            {
                unlockAllButton.SetActive(false);
            }
        }
        HideCharaterMesh();
        HideGunsMesh();




        // Each pack flag hides its button by position. packInAppBtn needs at least four entries,
        // in the same order Unlockpack uses.
        if (Data.Instance.GetPack1())
        {
            packInAppBtn[0].SetActive(false);
        }
       

        if (Data.Instance.GetPack2())
        {
            packInAppBtn[1].SetActive(false);
        }

        if (Data.Instance.GetPack3())
        {
            packInAppBtn[2].SetActive(false);
        }

        if (Data.Instance.GetPack4())
        {
            packInAppBtn[3].SetActive(false);
        }
    }


    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // GameObject.Find matches by name, so an object with exactly this name must exist when
        // Start runs.
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
        t_Coins = Data.Instance.GetCoins();
    }


    public void ResetCameraPos()
    {

    }

    /// <summary>
    /// Hides the three catalog scroll views and the pack panel. Every tab switch calls it before
    /// opening its own view.
    /// </summary>
    public void HideAllScroll()
    {
        charaters.scrollView.SetActive(false);
        vehicle.scrollView.SetActive(false);
        guns.scrollView.SetActive(false);
        packPannel.SetActive(false);

    }

    void HideCharaterMesh()
    {
        // Deactivates every character model so the next select call can show exactly one.
        for (int i = 0; i < charaters.charater_Mesh.Length; i++)
        {
            charaters.charater_Mesh[i].SetActive(false);
        }
    }

    void HideVehicleMesh()
    {
        for (int i = 0; i < vehicle.vehicleMesh.Length; i++)
        {
            vehicle.vehicleMesh[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides every cash model before InAppCashSelectBtn shows the chosen one.
    /// </summary>
    void HideCasMesh()
    {

        for (int i = 0; i < inAppCash.cashModel.Length; i++)
        {
            inAppCash.cashModel[i].SetActive(false);
        }
    }
    void HideGunsMesh()
    {
        for (int i = 0; i < guns.gunsMesh.Length; i++)
        {
            guns.gunsMesh[i].SetActive(false);
        }
    }

    /// <summary>
    /// Loops over the character mesh count, so Glow needs at least that many entries or an
    /// IndexOutOfRangeException is thrown.
    /// </summary>
    void HideCharaterGlowButton()
    {
        for (int i = 0; i < charaters.charater_Mesh.Length; i++)
        {
            charaters.Glow[i].SetActive(false);
        }
    }

    /// <summary>
    /// Loops over vehicleMesh.Length, so vehicle.Glow must be at least as long.
    /// </summary>
    void HideVehicleGlowButton()
    {
        for (int i = 0; i < vehicle.vehicleMesh.Length; i++)
        {
            vehicle.Glow[i].SetActive(false);
        }
    }
    /// <summary>
    /// Loops over gunsMesh.Length, so guns.Glow must be at least as long.
    /// </summary>
    void HideGunsGlowButton()
    {

        for (int i = 0; i < guns.gunsMesh.Length; i++)
        {
            guns.Glow[i].SetActive(false);
        }
    }

    /// <summary>
    /// Loops over cashModel.Length, so inAppCash.Glow must be at least as long.
    /// </summary>
    void HideCashGlowButton()
    {
        for (int i = 0; i < inAppCash.cashModel.Length; i++)
        {
            inAppCash.Glow[i].SetActive(false);
        }
    }


    /// <summary>
    /// The last money value written to moneyText. Update compares against it so the text is rebuilt
    /// only when the value changes.
    /// </summary>
    int tempMoney;
    void Update()
    {
        // For example, after Buy lowers GlobalConstant.money from 500 to 300, the next frame sets
        // tempMoney to 300 and shows "300".
        if (tempMoney != GlobalConstant.money)
        {
            tempMoney = GlobalConstant.money;
            moneyText.text = GlobalConstant.money + "";
        }
    }

    /// <summary>
    /// Shared result of Array.IndexOf. A value of -1 means the index is not in the purchased list.
    /// </summary>
    int find;
    /// <summary>
    /// Copy of buttonIndex taken at the start of Buy, Equipped and UnlockItem.
    /// </summary>
    int id;


    /// <summary>
    /// Shows one of three states. If the item is not purchased, the price and buy panel appear. If
    /// it is purchased but not the stored selection, "Unlocked" and the equip button appear. If it
    /// is the stored selection, "Selected" and the go button appear. Example: purchased {0,2},
    /// selected 0, tapping 2 shows "Unlocked".
    /// </summary>
    public void CharaterSelectBtn(int indexNum)
    {
        buttonIndex = indexNum;

        // Read again on every tap, so purchases made by Buy, UnlockItem or packs show at once.
        purchasedCharacterList = Data.Instance.GetPurchaseCharacterList();

        find = System.Array.IndexOf(purchasedCharacterList, indexNum);
        if (find == -1)
        {
            g_priceText.text = "" + charaters.charater_Price[indexNum];
            buyPannel.SetActive(true);
            equippedButton.SetActive(false);
            gobtn.SetActive(false);
        }
        else
        {

            // The item is owned at this point, so the only question is whether it is the stored
            // selection.
            if (Data.Instance.GetSelectedCharacter() != indexNum)
            {
                g_priceText.text = "Unlocked";
                equippedButton.SetActive(true);
                gobtn.SetActive(false);
            }
            else
            {
                g_priceText.text = "Selected";
                equippedButton.SetActive(false);
                gobtn.SetActive(true);
            }
            buyPannel.SetActive(false);

        }


        // Glows and meshes are cleared before one is shown, so exactly one highlight and one model
        // stay active.
        HideCharaterGlowButton();
        charaters.Glow[indexNum].SetActive(true);
        HideCharaterMesh();
        charaters.charater_Mesh[indexNum].SetActive(true);
        soundManager.BtnClickSound();
    }

    /// <summary>
    /// Index of the last tapped item in the current tab. It is -1 until a select method sets it.
    /// Buy, Equipped, UnlockItem and WatchVideoBtn all read it, so it refers to whichever tab was
    /// last selected.
    /// </summary>
    int buttonIndex = -1;
    /// <summary>
    /// Uses the same three-state display as CharaterSelectBtn. The purchased list and stored
    /// selection come from the getters matching vehicle.vehicleType. Only one of the three type
    /// blocks runs, because the type holds a single value.
    /// </summary>
    public void VehicleSelectBtn(int indexNum)
    {
        print("index" + indexNum);
        buttonIndex = indexNum;
        if (vehicle.vehicleType == VehicleType.MonsterTruck)
        {
            purchasedVehicleMonsterList = Data.Instance.GetPurchaseMonsterTruckList();
            // Searches the monster truck list only. An index owned in the Cars list still shows as
            // unpurchased here.
            find = System.Array.IndexOf(purchasedVehicleMonsterList, indexNum);

            if (find == -1)
            {
                g_priceText.text = "" + vehicle.vehicl_Price[indexNum];
                buyPannel.SetActive(true);
                equippedButton.SetActive(false);
                gobtn.SetActive(false);
            }
            else
            {

                if (Data.Instance.GetSelectedVehicleMonster() != indexNum)
                {
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
                else
                {
                    g_priceText.text = "Selected";
                    equippedButton.SetActive(false);
                    gobtn.SetActive(true);
                }
                buyPannel.SetActive(false);

            }
        }


        // These are separate ifs rather than else-ifs. Only the block matching vehicleType changes
        // anything.
        if (vehicle.vehicleType == VehicleType.FunnyVehicle)
        {
            purchasedVehicleFunnyList = Data.Instance.GetPurchaseFunnyVehicleList();
            find = System.Array.IndexOf(purchasedVehicleFunnyList, indexNum);

            if (find == -1)
            {
                g_priceText.text = "" + vehicle.vehicl_Price[indexNum];
                buyPannel.SetActive(true);
                equippedButton.SetActive(false);
                gobtn.SetActive(false);
            }
            else
            {

                if (Data.Instance.GetSelectedVehicleFunny() != indexNum)
                {
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
                else
                {
                    g_priceText.text = "Selected";
                    equippedButton.SetActive(false);
                    gobtn.SetActive(true);
                }
                buyPannel.SetActive(false);

            }
        }


        if (vehicle.vehicleType == VehicleType.Cars)
        {
            purchasedVehicleList = Data.Instance.GetPurchaseVehicleList();
            find = System.Array.IndexOf(purchasedVehicleList, indexNum);

            if (find == -1)
            {
                g_priceText.text = "" + vehicle.vehicl_Price[indexNum];
                buyPannel.SetActive(true);
                equippedButton.SetActive(false);
                gobtn.SetActive(false);
            }
            else
            {

                if (Data.Instance.GetSelectedVehicle() != indexNum)
                {
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
                else
                {
                    g_priceText.text = "Selected";
                    equippedButton.SetActive(false);
                    gobtn.SetActive(true);
                }
                buyPannel.SetActive(false);

            }
        }

        // indexNum must be valid for Glow and vehicleMesh. Otherwise an exception is thrown after
        // the price text and buttons have already been updated.
        HideVehicleGlowButton();
        vehicle.Glow[indexNum].SetActive(true);
        HideVehicleMesh();
        vehicle.vehicleMesh[indexNum].SetActive(true);
        soundManager.BtnClickSound();
    }


    /// <summary>
    /// Uses the same three-state display as CharaterSelectBtn, applied to the stored gun list and
    /// selected gun.
    /// </summary>
    public void GunSelectBtn(int indexNum)
    {
        buttonIndex = indexNum;
        // Written before the ownership check. Both branches below replace this text.
        g_priceText.text = "" + guns.gun_Price[buttonIndex];



        purchasedGunsList = Data.Instance.GetPurchaseGunsList();

        find = System.Array.IndexOf(purchasedGunsList, indexNum);
        if (find == -1)
        {
            g_priceText.text = "" + guns.gun_Price[indexNum];
            buyPannel.SetActive(true);
            equippedButton.SetActive(false);
            gobtn.SetActive(false);
        }
        else
        {

            if (Data.Instance.GetSelectedGun() != indexNum)
            {
                g_priceText.text = "Unlocked";
                equippedButton.SetActive(true);
                gobtn.SetActive(false);
            }
            else
            {
                g_priceText.text = "Selected";
                equippedButton.SetActive(false);
                gobtn.SetActive(true);
            }
            buyPannel.SetActive(false);

        }
        HideGunsGlowButton();
        guns.Glow[indexNum].SetActive(true);
        HideGunsMesh();
        guns.gunsMesh[indexNum].SetActive(true);
        soundManager.BtnClickSound();
    }

    /// <summary>
    /// Cash items have no owned state. The buy panel always shows with a dollar price, and buying
    /// goes through Buy's isInAppCash branch with buttonIndex.
    /// </summary>
    public void InAppCashSelectBtn(int indexNum)
    {
        buttonIndex = indexNum;
        // The leading empty string makes the concatenation produce text; for example, price 0.99
        // shows "$0.99".
        g_priceText.text = "" + "$" + inAppCash.cash_Price[indexNum];
        buyPannel.SetActive(true);

        gobtn.SetActive(false);
        HideCashGlowButton();
        inAppCash.Glow[indexNum].SetActive(true);
        HideCasMesh();
        inAppCash.cashModel[indexNum].SetActive(true);
        soundManager.BtnClickSound();
    }

    void AllPressImageHide()
    {
        for (int i = 0; i < spriteChanger.highlitedBgBtn.Length; i++)
        {
            spriteChanger.highlitedBgBtn[i].enabled = false;

        }
    }


    /// <summary>
    /// name must exactly match one of the five case labels. Any other string does nothing.
    /// </summary>
    public void BtnClick(string name)
    {
        switch (name)
        {
            case "btnCar":
                AllPressImageHide();
                spriteChanger.highlitedBgBtn[0].enabled = true;

                HideAllScroll();
                vehicle.scrollView.SetActive(true);
                HideGunsMesh();
                HideCharaterMesh();
                isGunsPannel = false;
                isCharaterPannel = false;
                isVehiclePannel = true;
                isInAppCash = false;
                // Reselecting the stored item for the configured vehicle type rebuilds the price
                // text and buttons, and sets buttonIndex for Buy and Equipped.
                VehicleSelectBtn(vehicle.vehicleType == VehicleType.MonsterTruck ? Data.Instance.GetSelectedVehicleMonster()
                    : vehicle.vehicleType == VehicleType.FunnyVehicle ? Data.Instance.GetSelectedVehicleFunny() : Data.Instance.GetSelectedVehicle());


                // pricePannel is turned back on because the pack tab hides it.
                packPannel.SetActive(false);
                pricePannel.SetActive(true);
                packPannel.SetActive(false);
                break;

            case "btnGuns":
                AllPressImageHide();
                spriteChanger.highlitedBgBtn[1].enabled = true;

                HideAllScroll();
                HideCharaterMesh();
                HideVehicleMesh();
                guns.scrollView.SetActive(true);
                isGunsPannel = true;
                isCharaterPannel = false;
                isVehiclePannel = false;
                isInAppCash = false;
                packPannel.SetActive(false);
                // Selecting the stored gun sets buttonIndex and the buy or equip state for this
                // tab.
                GunSelectBtn(Data.Instance.GetSelectedGun());
                pricePannel.SetActive(true);
                break;

            case "btnCharacter":

                AllPressImageHide();
                spriteChanger.highlitedBgBtn[2].enabled = true;

                HideAllScroll();
                HideGunsMesh();
                HideVehicleMesh();
                charaters.scrollView.SetActive(true);
                isGunsPannel = false;
                isCharaterPannel = true;
                isVehiclePannel = false;
                isInAppCash = false;
                packPannel.SetActive(false);
                // Selecting the stored character sets buttonIndex and the buy or equip state for
                // this tab.
                CharaterSelectBtn(Data.Instance.GetSelectedCharacter());
                pricePannel.SetActive(true);
                break;
            // The pack tab leaves the panel flags and buttonIndex unchanged. It hides the price,
            // buy and equip UI so that only pack buttons remain to press.
            case "btnInAppPack":
                AllPressImageHide();
                HideAllScroll();
                HideGunsMesh();
                HideCharaterMesh();
                HideVehicleMesh();
                spriteChanger.highlitedBgBtn[3].enabled = true;

                packPannel.SetActive(true);
                equippedButton.SetActive(false);
                buyPannel.SetActive(false);
                pricePannel.SetActive(false);
                soundManager.BtnClickSound();
                break;
            // InAppCashSelectBtn(0) selects the first cash item and plays the click sound. No
            // separate sound call is needed here.
            case "btnInAppCash":
                HideGunsMesh();
                HideCharaterMesh();
                HideVehicleMesh();
                AllPressImageHide();
                spriteChanger.highlitedBgBtn[3].enabled = true;
                HideAllScroll();
                inAppCash.scrollView.SetActive(true);
                isGunsPannel = false;
                isCharaterPannel = false;
                isVehiclePannel = false;
                isInAppCash = true;
                equippedButton.SetActive(false);
                InAppCashSelectBtn(0);
                break;
        }
    }


    /// <summary>
    /// Closes the error panel shown when coins are short, when there is no connection, or by the ad
    /// buttons.
    /// </summary>
    public void ok()
    {
        errorPannel.SetActive(false);
    }



    /// <summary>
    /// For coin items, if the price exceeds the coin total the error panel is shown. Otherwise the
    /// price is subtracted and stored, id is appended to the matching purchased list, and the UI
    /// switches to the unlocked/equip state. Example: 500 coins and price 300 leave 200, and
    /// GlobalConstant.money becomes 200. Cash items skip the coin check and go to InApp.
    /// </summary>
    public void Buy()
    {
        try
        {
            // id is fixed once, so every branch below acts on the same item.
            id = buttonIndex;
            if (isVehiclePannel == true)
            {
                Debug.Log("ok");
                // A price equal to the coin total is allowed and leaves 0 coins.
                if (vehicle.vehicl_Price[id] > Data.Instance.GetCoins())
                {
                    errorPannel.SetActive(true);
                }
                else
                {
                    int moneyy = Data.Instance.GetCoins();
                    moneyy -= vehicle.vehicl_Price[id];
                    Data.Instance.SetCoins(moneyy);
                    // Setting GlobalConstant.money makes Update refresh the money text on the next
                    // frame.
                    GlobalConstant.money = Data.Instance.GetCoins();
                    // Exactly one of these three type blocks matches, so id is appended to one
                    // vehicle list.
                    if (vehicle.vehicleType == VehicleType.MonsterTruck)
                    {
                        // Rebuilt from the stored array each time, so earlier contents of
                        // purchaseItem have no effect.
                        purchaseItem = Data.Instance.GetPurchaseMonsterTruckList().ToList();
                        purchaseItem.Add(id);
                        Data.Instance.SetPurchaseMonsterTruckList(purchaseItem.ToArray());
                        purchasedVehicleMonsterList = Data.Instance.GetPurchaseMonsterTruckList();
                        Debug.Log("ok");
                    }

                    if (vehicle.vehicleType == VehicleType.FunnyVehicle)
                    {
                        purchaseItem = Data.Instance.GetPurchaseFunnyVehicleList().ToList();
                        purchaseItem.Add(id);
                        Data.Instance.SetPurchaseFunnyVehicleList(purchaseItem.ToArray());
                        purchasedVehicleFunnyList = Data.Instance.GetPurchaseFunnyVehicleList();
                    }

                    if (vehicle.vehicleType == VehicleType.Cars)
                    {
                        purchaseItem = Data.Instance.GetPurchaseVehicleList().ToList();
                        purchaseItem.Add(id);
                        Data.Instance.SetPurchaseVehicleList(purchaseItem.ToArray());
                        purchasedVehicleList = Data.Instance.GetPurchaseVehicleList();

                        // Buying index 1 from the Cars list reports the achievement with a value
                        // of 1.
                        if(id == 1)
                        {
                            AchievementUpdater.Instance.Add("UNLOCK 2ND CAR", 1f);
                        }
                    }

                    buyPannel.SetActive(false);
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
            }

            // This is a separate if, but tab switches keep only one flag true, so only one
            // purchase block runs.
            if (isGunsPannel == true)
            {
                if (guns.gun_Price[id] > Data.Instance.GetCoins())
                {
                    errorPannel.SetActive(true);
                }
                else
                {
                    int moneyy = Data.Instance.GetCoins();
                    moneyy -= guns.gun_Price[id];
                    Data.Instance.SetCoins(moneyy);
                    GlobalConstant.money = Data.Instance.GetCoins();
                    buyPannel.SetActive(false);
                    purchaseItem = Data.Instance.GetPurchaseGunsList().ToList();
                    purchaseItem.Add(id);
                    Data.Instance.SetPurchaseGunsList(purchaseItem.ToArray());
                    purchasedGunsList = Data.Instance.GetPurchaseGunsList();
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
            }

            if (isCharaterPannel == true)
            {
                if (charaters.charater_Price[id] > Data.Instance.GetCoins())
                {
                    errorPannel.SetActive(true);
                }
                else
                {
                    int moneyy = Data.Instance.GetCoins();
                    moneyy -= charaters.charater_Price[id];
                    Data.Instance.SetCoins(moneyy);
                    GlobalConstant.money = Data.Instance.GetCoins();
                    buyPannel.SetActive(false);
                    purchaseItem = Data.Instance.GetPurchaseCharacterList().ToList();
                    purchaseItem.Add(id);
                    Data.Instance.SetPurchaseCharacterList(purchaseItem.ToArray());
                    purchasedCharacterList = Data.Instance.GetPurchaseCharacterList();
                    g_priceText.text = "Unlocked";
                    equippedButton.SetActive(true);
                    gobtn.SetActive(false);
                }
            }

            if (isInAppCash == true)
            {
                // reward[id] is the coin amount handed to the purchase manager. No coins are added
                // in this class on this path.
                InApp(id, inAppCash.reward[id]);
            }

            if (soundManager != null)
            {
                soundManager.BtnClickSound();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// For cash buttons that pass their own index instead of relying on buttonIndex.
    /// </summary>
    public void InAppButton(int id)
    {
        InApp(id, inAppCash.reward[id]);
    }

    public void InApp(int id, int coins)
    {
        inAppScript.CashInApp(id, coins);
    }

    /// <summary>
    /// Stores buttonIndex as the selection for the active panel and switches the UI to "Selected"
    /// with the go button. It does not check ownership; that depends on the equip button only
    /// appearing for owned items.
    /// </summary>
    public void Equipped()
    {
        id = buttonIndex;
        if (isVehiclePannel == true)
        {
            g_priceText.text = "Selected";
            equippedButton.SetActive(false);
            gobtn.SetActive(true);
            // Each vehicle type has its own stored selection, so equipping a monster truck leaves
            // the Cars selection unchanged.
            if (vehicle.vehicleType == VehicleType.MonsterTruck)
            {
                Data.Instance.SetSelectedVehicleMonster(id);
            }
            else if (vehicle.vehicleType == VehicleType.FunnyVehicle)
            {
                Data.Instance.SetSelectedVehicleFunny(id);
            }
            else if (vehicle.vehicleType == VehicleType.Cars)
            {
                Data.Instance.SetSelectedVehicle(id);
            }
        }
        else if (isGunsPannel == true)
        {
            g_priceText.text = "Selected";
            Data.Instance.SetSelectedGun(id);
            equippedButton.SetActive(false);
            gobtn.SetActive(true);
        }
        else if (isCharaterPannel == true)
        {
            g_priceText.text = "Selected";
            Data.Instance.SetSelectedCharacter(id);
            equippedButton.SetActive(false);
            gobtn.SetActive(true);
        }
    }


    int WatchVideoIndex;
    /// <summary>
    /// Without a connection it shows the error panel and no ad. With a connection it sets
    /// isStoreWatch, so a finished Unity Ads video reaches the store reward branch of
    /// HandleShowResult.
    /// </summary>
    public void WatchVideoBtn()
    {
        // Copied into WatchVideoIndex when the ad is requested.
        WatchVideoIndex = buttonIndex;
        print(WatchVideoIndex + "WatchVideoIndex");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPannel.SetActive(true);
        }
        else
        {
            GlobalConstant.isStoreWatch = true;
            ShowRewardedAd();
        }
        soundManager.BtnClickSound();
    }

    /// <summary>
    /// Stored watch counts read before each increment.
    /// </summary>
    int watchCountVehicle;
    int watchCountGun;
    int watchCountCharacter;
    /// <summary>
    /// Increments the stored watch count for buttonIndex in the active panel. It unlocks only when
    /// the new count equals targetWatch exactly. With a target of 3, counts 1 and 2 only store the
    /// count and 3 unlocks. A count already past the target never unlocks again.
    /// </summary>
    public void UnlockItem()
    {
        id = buttonIndex;
        if (isVehiclePannel == true)
        {
            watchCountVehicle = Data.Instance.GetTotalWatchVideoVehicle(id);
            Data.Instance.SetTotalWatchVideoVehicle(id, watchCountVehicle + 1);
            // The count is read back after storing, so the comparison uses the value Data.Instance
            // now holds.
            if (Data.Instance.GetTotalWatchVideoVehicle(id) == vehicle.targetWatch[id])
            {
                // Only the buy panel is hidden. The price text and equip button keep their
                // previous state until the next select call.
                buyPannel.SetActive(false);
                if (vehicle.vehicleType == VehicleType.MonsterTruck)
                {
                    purchaseItem = Data.Instance.GetPurchaseMonsterTruckList().ToList();
                    purchaseItem.Add(id);
                    Data.Instance.SetPurchaseMonsterTruckList(purchaseItem.ToArray());
                }
                else if (vehicle.vehicleType == VehicleType.FunnyVehicle)
                {
                    purchaseItem = Data.Instance.GetPurchaseFunnyVehicleList().ToList();
                    purchaseItem.Add(id);
                    Data.Instance.SetPurchaseFunnyVehicleList(purchaseItem.ToArray());
                }
                else
                {
                    purchaseItem = Data.Instance.GetPurchaseVehicleList().ToList();
                    purchaseItem.Add(id);
                    Data.Instance.SetPurchaseVehicleList(purchaseItem.ToArray());
                }
            }
        }
        if (isGunsPannel == true)
        {
            watchCountGun = Data.Instance.GetTotalWatchVideoGuns(id);
            Data.Instance.SetTotalWatchVideoGuns(id, watchCountGun + 1);
            if (Data.Instance.GetTotalWatchVideoGuns(id) == guns.targetWatch[id])

            {
                buyPannel.SetActive(false);
                purchaseItem = Data.Instance.GetPurchaseGunsList().ToList();
                purchaseItem.Add(id);
                Data.Instance.SetPurchaseGunsList(purchaseItem.ToArray());
            }
        }
        if (isCharaterPannel == true)
        {
            watchCountCharacter = Data.Instance.GetTotalWatchVideoCharacter(id);
            Data.Instance.SetTotalWatchVideoCharacter(id, watchCountCharacter + 1);
            if (Data.Instance.GetTotalWatchVideoCharacter(id) == charaters.targetWatch[id])
            {
                buyPannel.SetActive(false);
                purchaseItem = Data.Instance.GetPurchaseCharacterList().ToList();
                purchaseItem.Add(id);
                Data.Instance.SetPurchaseCharacterList(purchaseItem.ToArray());
            }
        }

    }

    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();
    }

    /// <summary>
    /// Scratch list reused by every purchase path. Each use rebuilds it from a fresh array with
    /// ToList before adding.
    /// </summary>
    List<int> purchaseItem = new List<int> { };

    public void WatchVideo()
    {

    }

    public void SelectBtn()
    {
        soundManager.BtnClickSound();
        isLoading = true;
    }
    /// <summary>
    /// Clears isStoreWatch so a finished Unity Ads video takes the general reward branch. It also
    /// sets GlobalConstant.watchVideo to 5, then tries the ad services and closes the error panel.
    /// </summary>
    public void BtnWatchVideo()
    {
        GlobalConstant.watchVideo = 5;
        GlobalConstant.isStoreWatch = false;

        ShowRewardedAd1();


        errorPannel.SetActive(false);
    }

    /// <summary>
    /// Tries the Unity Ads "rewardedVideo" placement first, then AppLovin, then Vungle. If none is
    /// ready, nothing is shown and no callback runs. Only the Unity Ads path registers
    /// HandleShowResult.
    /// </summary>
    public void ShowRewardedAd1()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            // The global audio volume is set to 0 while the Vungle ad plays. This class never
            // restores it.
            AudioListener.volume = 0f;
        }
    }

    private void HandleShowResult1(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (GlobalConstant.isStoreWatch)
                {
                    InAppsData.StoreRewardedAdWathced();
                }
                else
                {
                    InAppsData.RewardedAdWatched();
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    /// <summary>
    /// Adds every index from 0 to vehicleMesh.Length-1 that is missing from the stored monster
    /// truck list, writing the list back after each addition. Example: 4 meshes and stored {0,2}
    /// become {0,2,1,3}. The UI is then set to the unlocked state and the unlock-all button is
    /// hidden.
    /// </summary>
    public void UnlockAllMonsterTruck()
    {
        purchasedVehicleMonsterList = Data.Instance.GetPurchaseMonsterTruckList();
        for (int i = 0; i < vehicle.vehicleMesh.Length; i++)
        {
            // Checked against the snapshot taken on entry. Each i is distinct, so no index is
            // added twice within the loop.
            find = System.Array.IndexOf(purchasedVehicleMonsterList, i);
            if (find == -1)
            {
                // Read again from Data.Instance each time, so earlier additions in this loop are
                // kept.
                purchaseItem = Data.Instance.GetPurchaseMonsterTruckList().ToList();
                purchaseItem.Add(i);
                Data.Instance.SetPurchaseMonsterTruckList(purchaseItem.ToArray());
            }
        }
        buyPannel.SetActive(false);
        g_priceText.text = "Unlocked";
        equippedButton.SetActive(true);
        gobtn.SetActive(false);
        unlockAllButton.SetActive(false);
    }
    /// <summary>
    /// Same procedure as UnlockAllMonsterTruck, applied to the stored funny vehicle list.
    /// </summary>
    public void UnlockAllFunnVehicle()
    {
        purchasedVehicleFunnyList = Data.Instance.GetPurchaseFunnyVehicleList();
        for (int i = 0; i < vehicle.vehicleMesh.Length; i++)
        {
            find = System.Array.IndexOf(purchasedVehicleFunnyList, i);
            if (find == -1)
            {
                purchaseItem = Data.Instance.GetPurchaseFunnyVehicleList().ToList();
                purchaseItem.Add(i);
                Data.Instance.SetPurchaseFunnyVehicleList(purchaseItem.ToArray());
            }
        }
        buyPannel.SetActive(false);
        g_priceText.text = "Unlocked";
        equippedButton.SetActive(true);
        gobtn.SetActive(false);
        unlockAllButton.SetActive(false);
    }

    /// <summary>
    /// Same procedure as UnlockAllMonsterTruck, applied to the stored Cars list.
    /// </summary>
    public void UnlockAllCars()
    {
        purchasedVehicleList = Data.Instance.GetPurchaseVehicleList();
        for (int i = 0; i < vehicle.vehicleMesh.Length; i++)
        {
            find = System.Array.IndexOf(purchasedVehicleList, i);
            if (find == -1)
            {
                purchaseItem = Data.Instance.GetPurchaseVehicleList().ToList();
                purchaseItem.Add(i);
                Data.Instance.SetPurchaseVehicleList(purchaseItem.ToArray());
            }
        }
        buyPannel.SetActive(false);
        g_priceText.text = "Unlocked";
        equippedButton.SetActive(true);
        gobtn.SetActive(false);
        unlockAllButton.SetActive(false);
    }

    /// <summary>
    /// Hands the request to the purchase manager. None of the UnlockAll methods above is called
    /// from here.
    /// </summary>
    public void UnlockAllBtn()
    {
        inAppScript.UnlockAll();
    }

    /// <summary>
    /// Clears isStoreWatch and sets GlobalConstant.watchVideo to 5, the same as BtnWatchVideo, but
    /// shows the ad through ShowRewardedAd.
    /// </summary>
    public void WatchVideo1()
    {

        errorPannel.SetActive(false);
        GlobalConstant.isStoreWatch = false;
        GlobalConstant.watchVideo = 5;
        ShowRewardedAd();
    }

    /// <summary>
    /// Uses the same service order as ShowRewardedAd1: Unity Ads, then AppLovin, then Vungle. If
    /// nothing is ready, nothing happens.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            // Audio is muted while the Vungle ad plays. Restoring it is not done in this class.
            AudioListener.volume = 0f;
        }
    }

    /// <summary>
    /// Only a finished ad grants a reward. isStoreWatch, set by WatchVideoBtn and cleared by the
    /// other watch buttons, chooses between the store reward and the general reward. Skipped and
    /// failed results grant nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (GlobalConstant.isStoreWatch)
                {
                    InAppsData.StoreRewardedAdWathced();
                }
                else
                {
                    InAppsData.RewardedAdWatched();
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void BtnInAppPack(int num)
    {

    }

    /// <summary>
    /// Unlockpack reads only each array's Length. Its loops run from 0 up to Length inclusive, so
    /// pack1 covers indexes 0–1, pack2 and pack3 cover 0–2, and pack4 covers 0–3.
    /// </summary>
    int[] pack1 = { 1 };
    int[] pack2 = { 1, 2 };
    int[] pack3 = { 1, 2 };
    int[] pack4 = { 1, 2, 3 };
    /// <summary>
    /// Working copies that collect additions and are written back to Data.Instance after each one.
    /// </summary>
    List<int> purchaseCarList;
    List<int> purchaseChList;
    List<int> purchaseGunList;
    int findVehicle;
    int findCh;
    int findGun;

    /// <summary>
    /// Grants a pack. It adds the covered indexes to the Cars, character and gun purchased lists
    /// where missing, adds 1000, 2000, 3000 or 4000 coins for packs 0–3, sets the pack flag and
    /// hides that pack's button. Example, pack 1: Cars 0 and 1; characters and guns 0, 1 and 2;
    /// plus 2000 coins. Any other packNum does nothing.
    /// </summary>
    public void Unlockpack(int packNum)
    {
        // Snapshots used for the presence checks. Indexes added during the loop are not in them,
        // but each i is distinct, so nothing is added twice.
        purchasedVehicleList = Data.Instance.GetPurchaseVehicleList();
        purchasedCharacterList = Data.Instance.GetPurchaseCharacterList();
        purchasedGunsList = Data.Instance.GetPurchaseGunsList();
        switch (packNum)
        {
            case 0:
                purchaseCarList = Data.Instance.GetPurchaseVehicleList().ToList();
                purchaseChList = Data.Instance.GetPurchaseCharacterList().ToList();
                purchaseGunList = Data.Instance.GetPurchaseGunsList().ToList();
                for (int i = 0; i <= pack1.Length; i++)
                {
                    findVehicle = System.Array.IndexOf(purchasedVehicleList, i);
                    if (findVehicle == -1)
                    {
                        purchaseCarList.Add(i);
                        Data.Instance.SetPurchaseVehicleList(purchaseCarList.ToArray());
                    }

                    findCh = System.Array.IndexOf(purchasedCharacterList, i);
                    if (findCh == -1)
                    {
                        purchaseChList.Add(i);
                        Data.Instance.SetPurchaseCharacterList(purchaseChList.ToArray());
                    }

                    findGun = System.Array.IndexOf(purchasedGunsList, i);
                    if (findGun == -1)
                    {
                        purchaseGunList.Add(i);
                        Data.Instance.SetPurchaseGunsList(purchaseGunList.ToArray());
                    }
                }
                // Setting GlobalConstant.money makes Update show the new total on the next frame.
                Data.Instance.SetCoins(Data.Instance.GetCoins() + 1000);
                GlobalConstant.money = Data.Instance.GetCoins();
                Data.Instance.SetPack1(true);
                // packNum indexes packInAppBtn, the same positions OnEnable hides when the
                // matching pack flag is set.
                packInAppBtn[packNum].SetActive(false);
                break;
            case 1:
                purchaseCarList = Data.Instance.GetPurchaseVehicleList().ToList();
                purchaseChList = Data.Instance.GetPurchaseCharacterList().ToList();
                purchaseGunList = Data.Instance.GetPurchaseGunsList().ToList();
                for (int i = 0; i <= pack2.Length; i++)
                {
                    // In this pack, Cars index 2 is skipped while characters and guns still
                    // receive index 2.
                    if (i != 2)
                    {
                        findVehicle = System.Array.IndexOf(purchasedVehicleList, i);
                        if (findVehicle == -1)
                        {
                            purchaseCarList.Add(i);
                            Data.Instance.SetPurchaseVehicleList(purchaseCarList.ToArray());
                        }
                    }
                    findCh = System.Array.IndexOf(purchasedCharacterList, i);
                    if (findCh == -1)
                    {
                        purchaseChList.Add(i);
                        Data.Instance.SetPurchaseCharacterList(purchaseChList.ToArray());
                    }

                    findGun = System.Array.IndexOf(purchasedGunsList, i);
                    if (findGun == -1)
                    {
                        purchaseGunList.Add(i);
                        Data.Instance.SetPurchaseGunsList(purchaseGunList.ToArray());
                    }
                }
                Data.Instance.SetCoins(Data.Instance.GetCoins() + 2000);
                GlobalConstant.money = Data.Instance.GetCoins();
                Data.Instance.SetPack2(true);
                packInAppBtn[packNum].SetActive(false);
                break;
            case 2:
                purchaseCarList = Data.Instance.GetPurchaseVehicleList().ToList();
                purchaseChList = Data.Instance.GetPurchaseCharacterList().ToList();
                purchaseGunList = Data.Instance.GetPurchaseGunsList().ToList();
                for (int i = 0; i <= pack3.Length; i++)
                {
                    findVehicle = System.Array.IndexOf(purchasedVehicleList, i);
                    if (findVehicle == -1)
                    {
                        purchaseCarList.Add(i);
                        Data.Instance.SetPurchaseVehicleList(purchaseCarList.ToArray());
                    }

                    findCh = System.Array.IndexOf(purchasedCharacterList, i);
                    if (findCh == -1)
                    {
                        purchaseChList.Add(i);
                        Data.Instance.SetPurchaseCharacterList(purchaseChList.ToArray());
                    }

                    findGun = System.Array.IndexOf(purchasedGunsList, i);
                    if (findGun == -1)
                    {
                        purchaseGunList.Add(i);
                        Data.Instance.SetPurchaseGunsList(purchaseGunList.ToArray());
                    }
                }
                Data.Instance.SetCoins(Data.Instance.GetCoins() + 3000);
                GlobalConstant.money = Data.Instance.GetCoins();
                Data.Instance.SetPack3(true);
                packInAppBtn[packNum].SetActive(false);
                break;
            case 3:
                purchaseCarList = Data.Instance.GetPurchaseVehicleList().ToList();
                purchaseChList = Data.Instance.GetPurchaseCharacterList().ToList();
                purchaseGunList = Data.Instance.GetPurchaseGunsList().ToList();
                for (int i = 0; i <= pack4.Length; i++)
                {
                    // In this pack, Cars index 3 is skipped while characters and guns still
                    // receive index 3.
                    if (i != 3)
                    {
                        findVehicle = System.Array.IndexOf(purchasedVehicleList, i);
                        if (findVehicle == -1)
                        {
                            purchaseCarList.Add(i);
                            Data.Instance.SetPurchaseVehicleList(purchaseCarList.ToArray());
                        }
                    }
                    findCh = System.Array.IndexOf(purchasedCharacterList, i);
                    if (findCh == -1)
                    {
                        purchaseChList.Add(i);
                        Data.Instance.SetPurchaseCharacterList(purchaseChList.ToArray());
                    }

                    findGun = System.Array.IndexOf(purchasedGunsList, i);
                    if (findGun == -1)
                    {
                        purchaseGunList.Add(i);
                        Data.Instance.SetPurchaseGunsList(purchaseGunList.ToArray());
                    }

                }
                // Pack 3 adds 4000 coins. For example, 250 coins become 4250.
                Data.Instance.SetCoins(Data.Instance.GetCoins() + 4000);
                GlobalConstant.money = Data.Instance.GetCoins();
                Data.Instance.SetPack4(true);
                packInAppBtn[packNum].SetActive(false);
                break;
        }
    }

    public GameObject megaRampSelection;
    bool isLoading;
}
