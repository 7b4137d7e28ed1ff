/*
 * Runs the in-game shop, selling ammunition packs and health refills for saved coins, and pauses
 * or resumes play as the shop panel opens and closes. Each purchase reads coins from Data and
 * writes the new total back. It then updates GlobalConstant and refreshes the shop and HUD money
 * texts. UI buttons call itemBtnClick, HealthitemBtnClick or BtnClick with an index or a name
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayStore : MonoBehaviour {
	
	public int money;	
	public int[] priceItem;	
	public int[] itemStrength;
	public Text[] priceText;
	public Text[] strenthTextList;
	public GameObject notEnoghMoneyPannel;
	public GameObject gameplayStore;
	public GameObject mainPannel;
	public GameObject playerHeatlhNofiy;
	public GameObject purchaseMsg;
	public Text ammoText;
	public Text moneyText;
	private SoundManger soundmanager;

	void Start () {
		soundmanager = FindObjectOfType<SoundManger> ();
		money = Data.Instance.GetCoins ();
		// priceText, strenthTextList and itemStrength are read at priceItem's positions, so each
		// must be at least as long as priceItem.
		for (int i = 0; i <= priceItem.Length - 1; i++) {
			priceText [i].text = priceItem [i] + "";
			strenthTextList [i].text = "Bullet " + itemStrength [i] + "";
		}
	}



	/// <summary>
	/// Coins are re-read first, so a total changed elsewhere is honoured. Example: with 1000 coins,
	/// price 300 and strength 20, this leaves 700 coins and adds 20 rounds, and both are saved.
	/// </summary>
	public void itemBtnClick(int index){
		money = Data.Instance.GetCoins();
		if (money < priceItem [index]) {
			notEnoghMoneyPannel.SetActive (true);
		} else {
			money = money - priceItem [index];
			Data.Instance.SetCoins (money);
			GlobalConstant.ammoCount = GlobalConstant.ammoCount + itemStrength [index];
			Data.Instance.SetAmmo (GlobalConstant.ammoCount);
			moneyText.text = Data.Instance.GetCoins () + "";
			ammoText.text = GlobalConstant.ammoCount + "";
			GlobalConstant.money = Data.Instance.GetCoins();
			GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
			purchaseMsg.SetActive (true);
		}
		soundmanager.BtnClickSound();
	}
	/// <summary>
	/// Each tier checks coins before health, so a player short of coins sees the shortage panel
	/// even at full health. A tier only sells when health is below its level: Quater costs 500 and
	/// sets 25, Half costs 900 and sets 50, Full costs 1500 and sets 100. An unmatched name does
	/// nothing, not even the click sound.
	/// </summary>
	public void HealthitemBtnClick(string name){
		money = Data.Instance.GetCoins ();
		switch (name) {
		case "Quater":
			if (money < 500) {				
				notEnoghMoneyPannel.SetActive (true);
			} 
			else if (GlobalConstant.playerHealth < 25) {
				money = money -500;
				Data.Instance.SetCoins (money);
				GlobalConstant.playerHealth = 25;
				moneyText.text = Data.Instance.GetCoins () + "";
				GlobalConstant.money = Data.Instance.GetCoins();
				GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
				purchaseMsg.SetActive (true);
			}else {
				playerHeatlhNofiy.SetActive (true);
			}
			soundmanager.BtnClickSound();
			break;
		case "Half":
			if (money < 900) {				
				notEnoghMoneyPannel.SetActive (true);
			} 
			else if (GlobalConstant.playerHealth < 50) {
				money = money -900;
				Data.Instance.SetCoins (money);
				GlobalConstant.playerHealth = 50;
				moneyText.text = Data.Instance.GetCoins () + "";
				GlobalConstant.money = Data.Instance.GetCoins();
				GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
				purchaseMsg.SetActive (true);
			}else {
				playerHeatlhNofiy.SetActive (true);
			}
			soundmanager.BtnClickSound();
			break;
		case "Full":
			if (money < 1500) {				
				notEnoghMoneyPannel.SetActive (true);
			} 
			else if (GlobalConstant.playerHealth < 100) {
				money = money -1500;
				Data.Instance.SetCoins (money);
				GlobalConstant.playerHealth = 100;
				moneyText.text = Data.Instance.GetCoins () + "";
				GlobalConstant.money = Data.Instance.GetCoins();
				GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
				purchaseMsg.SetActive (true);
			}else {
				playerHeatlhNofiy.SetActive (true);
			}
			soundmanager.BtnClickSound();
			break;
		}
	}

	public void BtnClick(string name){
		switch (name) {
		case "btnClose":
			GlobalConstant.isPause = false;
			Time.timeScale = 1;
			gameplayStore.SetActive (false);
			mainPannel.SetActive (true);
			soundmanager.BtnClickSound();
			break;
		// Sets the shared watchVideo code to 6 before showing the rewarded ad.
		case "btnWatchVideo":
			GlobalConstant.watchVideo = 6;
			GlobalConstant.isStoreWatch = false;
			VideoAdsController.ShowRewardedAd ();
			soundmanager.BtnClickSound();
			break;
		case "btnNotNow":
			notEnoghMoneyPannel.SetActive (false);
			soundmanager.BtnClickSound();
			break;
		case "btnInGamePannel":
			// A time scale of 0 freezes time-based play while the store is open; btnClose and
			// btnCancel restore it to 1.
			Time.timeScale = 0;
			GlobalConstant.isPause = true;
			gameplayStore.SetActive (true);			
			mainPannel.SetActive (false);
			soundmanager.BtnClickSound();

			break;
		case "btnHealth":
			// A full heal for 50 coins; unlike the tier purchases, it does not refresh the money
			// texts.
			money = Data.Instance.GetCoins ();
			if (money < 50) {
				notEnoghMoneyPannel.SetActive (true);
			} else if (GlobalConstant.playerHealth < 100) {
				GlobalConstant.playerHealth = 100;
				money = money - 50;
				Data.Instance.SetCoins (money);
				GlobalConstant.money = Data.Instance.GetCoins();
				purchaseMsg.SetActive (true);
			} else {
				playerHeatlhNofiy.SetActive (true);
			}
			soundmanager.BtnClickSound();
			break;
		case "btnOk":
			playerHeatlhNofiy.SetActive (false);
			soundmanager.BtnClickSound();
			break;	
		case "btnContinue":				
			purchaseMsg.SetActive (false);
			soundmanager.BtnClickSound();
			break;
		case "btnCancel":
			GlobalConstant.isPause = false;
			purchaseMsg.SetActive (false);
			Time.timeScale = 1;
			gameplayStore.SetActive (false);
			mainPannel.SetActive (true);
			soundmanager.BtnClickSound();
			break;
		}
	}
	/// <summary>
	/// Refreshes the ammo and coin texts each time the panel is shown, because they may have
	/// changed while it was hidden.
	/// </summary>
	void OnEnable(){
		ammoText.text = GlobalConstant.ammoCount + "";
		moneyText.text = Data.Instance.GetCoins () + "";
	}
	/// <summary>
	/// Saves the current ammo count on the focus message.
	/// </summary>
	void OnApplicationFocus(){
		Data.Instance.SetAmmo (GlobalConstant.ammoCount);
	}

}
