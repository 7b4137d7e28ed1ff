/*
 * Holds shared static game state that scripts read and write directly. Being static, the values
 * outlive scene loads, so flags such as isGameOver and isGameSuccess must be reset when play
 * starts, as GameController.Awake does.
 */
using UnityEngine;

public static class GlobalConstant {

	public static bool isAttack;
	public static bool shootPos;
	public static bool isGameOver;
	public static bool runOnFire;

	public static float firtFireTime = 0.8f;
	public static bool isShootControlOn;
	public static bool isRife;
	public static bool isPistol;
	public static int CurrrentGun ; 
	public static bool isSwitchButtonPress;
	public static bool isReloadingTime;
	public static bool isEnemyFight;

	public static bool isFastRunnig;
	public static float playerStamina;

	/// <summary>
	/// Store purchases set this to 25, 50 or 100, and a tier is only sold when health is below that
	/// value.
	/// </summary>
	public static float playerHealth = 100f;
	public static float enemyHealth = 100f;

	public static float HpDecRatioPlayer = 2f;
	public static float HpDecRatioEnemy = 100f;
	public static float hitPower = 5f;
	public static bool  isFightControlOn = true;
	// ==== gunshop
	public static bool isOnGunShopingPoint;
	public static bool isbuyItem;
	/// <summary>
	/// Raised by ammo purchases and saved through Data.SetAmmo.
	/// </summary>
	public static int ammoCount;
	public static bool isAmmoOut;
	// ====
	public static bool isguide;
	public static bool isChangeControllToFire;
	public static bool isPause;
	public static int watchVideo = 1;
	//=====
	public static bool isOnVehicle;
	public static bool isHumanFireOnCar;
	public static bool enemyOnFront;
	//=====
	public static bool isFireing;
	//=====
	public static bool inCar;
	public static bool InAPP;
	public static bool isGunStor;
	public static bool policeManActive;
	public static bool isOnBike;
	public static bool passengerInCar;
	public static bool isTagChanged;
	public static bool isSwmming;
	public static bool isSwmingSoundOn;
	public static bool isWalkOnWater;
	public static bool isPowerShifting;
	public static int carIndex;
	public static bool isBicepEquipment;
	public static bool isWeightEquipment;
	public static bool isCarInWater;
	public static bool isGunHide;
	// Notification 
	public static int notificationCount;
	public static bool isStoreWatch;
	public static int StoreWatchVideoCount;
	public static int money;
	/// <summary>
	/// Chooses the setup in GameController.Start: 1 is chase, 2 mega ramp, 3 shooting, 4 racing and
	/// 6 open world.
	/// </summary>
	public static int Mode;
	/// <summary>
	/// Index into the per-level arrays of the chase and shooting handlers.
	/// </summary>
	public static int currentLevel;
	public static bool isGameSuccess;
	public static int playerRank;
	public static bool isWorngWay;
	//vehicle Type
	public static int vehicleType;

	public static int totalKill;
	public static int targetKill;
	public static int totalBulletSM;
	public static float totalTime;
	public static int UnlockAllItemNum;
	/// <summary>
	/// Indexes the ramp prefabs; the values 1 and 2 also move the ramp environment.
	/// </summary>
	public static int rampNum;
	public static bool bikeselection;

	//Toys Ramp
	public static Transform player;
	public static bool playerdie;
	public static int cargoitems;
	public static int pricemoney;
	public static int totalcargoitems;
	public static bool unlockforgameplay;
}
