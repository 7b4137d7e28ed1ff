/*
 * Sets up a play session for the mode stored in GlobalConstant.Mode. Awake publishes the
 * singleton, clears the game-over and success flags, fixes the frame rate and touch input, and
 * activates the selected monster truck. Start then branches on the mode. For that mode it enables
 * the environment, spawns the chosen vehicle or character at the spawn point, aims the camera at
 * it and starts the music. Other scripts reach the spawned object through MainPlayer and the
 * active map through CompleteScene.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts can rely on it from their Start onward; if several
	/// controllers exist, the last one to wake wins.
	/// </summary>
	public static GameController Instance;

	public GameObject[] player;
	public GameObject[] playerCar;

	/// <summary>
	/// Scene references used only in mode 6: firstPoint becomes the arrow target, and every entry
	/// of vehicleFirst is switched on at start.
	/// </summary>
	[System.Serializable]
	public class OpenWorldHandler{
		//Add Open World map
		public GameObject enviorment;
		public Transform envPos;
		public Transform playerPos; //position     
		public GameObject AIControl;   
		public float player_y;
		public GameObject firstPoint;
		public GameObject[] vehicleFirst;   
	}public OpenWorldHandler openWorldHandler;

	/// <summary>
	/// Chase-mode references; playerCarPos, player_y and finisedPoint are indexed by
	/// GlobalConstant.currentLevel, so each needs an entry for every level that can be played.
	/// </summary>
	[System.Serializable]
	public class ChaseModeHandler{
		public GameObject enviornment;
		public Transform envPos;
		public Transform[] playerCarPos;
		public float[] player_y;
		public int[] numberOfPOliceCar;
		public GameObject[] finisedPoint;		
	}public ChaseModeHandler chaseModeHandler;

	/// <summary>
	/// Mega-ramp references; Ramps is indexed by GlobalConstant.rampNum, and monsterTruck and
	/// funnyVehicle by the player's saved vehicle selections.
	/// </summary>
	[System.Serializable]
	public class MegaRampHandler{
		public GameObject enviorment;
		public GameObject[] Ramps; 
		public Transform envPos;     
		public Transform playerCarPos;      
		public float player_y;
		public GameObject[] levelObject;
		public GameObject[] funnyVehicle;
		public GameObject[] monsterTruck;
		public float[] totaltime;
	}public MegaRampHandler megaRampHandler;

	/// <summary>
	/// Trucks is indexed by the saved monster selection in Awake whatever the mode; totaltime and
	/// levels are indexed by currentLevel in mode 3.
	/// </summary>
	[System.Serializable]
	public class ShootingModeHandler{
		public GameObject[] Trucks;   
		public float[] totaltime;
		public GameObject[] levels;
	}public ShootingModeHandler shootingModeHandler;

	/// <summary>
	/// Racing-mode references; infoItem is overwritten at start with the spawned car's InfoItem,
	/// and firstCheckPoint becomes its first target.
	/// </summary>
	[System.Serializable]
	public class RacingModeHandler{
		public GameObject enviornment;
		public Transform envPos;     
		public Transform playerPos;      
		public float player_y;
		public GameObject gamePlayUI;
		public InfoItem infoItem;
		public Transform firstCheckPoint;
		public GameObject postionManager;
	}public RacingModeHandler racingModeHandler;
	public GameObject Canvas;
	public GameObject mainControlPannel;
	public GameObject camera; 
	public Camera mainCamera;
	public TouchController touchController;


	[HideInInspector] public GameObject CompleteScene;
	[HideInInspector] public Transform MainPlayer;
	[HideInInspector] public ArrowManager arrowManager;

	/// <summary>
	/// Holds the truck activated in Awake until Start replaces it with a spawned object; modes that
	/// spawn nothing keep that truck here.
	/// </summary>
	private GameObject playerObj;
	private CarComponents carComponents; 

	private void Awake(){
		Instance = this;	
		GlobalConstant.isGameOver = false;
		GlobalConstant.isGameSuccess = false;
		Application.targetFrameRate = 30;
		RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
		// Start reads vehicleType in mode 2, so with this value the monster-truck branch is taken
		// unless another script changes it before then.
		GlobalConstant.vehicleType = 1;
		// Both lines use the same saved monster index, so the truck stored as the player is the
		// one made visible.
		playerObj = shootingModeHandler.Trucks [Data.Instance.GetSelectedVehicleMonster()];
		shootingModeHandler.Trucks [Data.Instance.GetSelectedVehicleMonster()].SetActive (true);
	}
	private void Start(){		
		// Each case enables its own content and spawns its own player; a mode value that matches
		// no case leaves MainPlayer unset.
		switch(GlobalConstant.Mode){
		case 1:
			//chase mode
			chaseModeHandler.enviornment.SetActive(true);
			GlobalConstant.isTagChanged = false;
			Canvas.SetActive (true);
			// For example, with currentLevel 2 the car spawns at playerCarPos[2], turned
			// player_y[2] degrees around the vertical axis.
			playerObj = Instantiate (playerCar [Data.Instance.GetSelectedVehicle()],chaseModeHandler.playerCarPos[GlobalConstant.currentLevel].transform.position , Quaternion.Euler (0, chaseModeHandler.player_y[GlobalConstant.currentLevel], 0));				
			MainPlayer = playerObj.transform;			
			carComponents = playerObj.GetComponent<CarComponents> ();
			chaseModeHandler.finisedPoint [GlobalConstant.currentLevel].SetActive (true);
			//Set Camera Refrence transform 
			AIContoller.manager.vehicleCamera.target = MainPlayer;
			AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
			AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
			AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;
			camera.SetActive(true);
			SoundManger.Instance.RaceModeSoundplay ();
			break;
		case 2:
			//mega ramp
			if (GlobalConstant.rampNum == 2) {
				megaRampHandler.enviorment.transform.localPosition = new Vector3 (5615, 1325, 850);
				megaRampHandler.enviorment.transform.localRotation = Quaternion.Euler (0, -300, 0);
			} else if (GlobalConstant.rampNum == 1) {
				megaRampHandler.enviorment.transform.localPosition = new Vector3 (5376.4f, 1325, -106);
				megaRampHandler.enviorment.transform.localRotation = Quaternion.Euler (0, -415.68f, 0);
			}
			CompleteScene = Instantiate (megaRampHandler.Ramps [GlobalConstant.rampNum], megaRampHandler.envPos.transform.position, megaRampHandler.envPos.transform.rotation);
			GlobalConstant.isTagChanged = false;
			Canvas.SetActive (true);
			switch (GlobalConstant.vehicleType) {
			case 1:
				playerObj = Instantiate (megaRampHandler.monsterTruck [Data.Instance.GetSelectedVehicleMonster()], megaRampHandler.playerCarPos.transform.position, Quaternion.Euler (0, megaRampHandler.player_y, 0));
				break;
			case 2:
				playerObj = Instantiate(megaRampHandler.funnyVehicle[Data.Instance.GetSelectedVehicleFunny()],megaRampHandler.playerCarPos.transform.position , Quaternion.Euler (0, megaRampHandler.player_y, 0));	
				break;
			case 3:
				playerObj = Instantiate(playerCar[Data.Instance.GetSelectedVehicle()],megaRampHandler.playerCarPos.transform.position , Quaternion.Euler (0, megaRampHandler.player_y, 0));	
				break;		
			}
			MainPlayer = playerObj.transform;	
			// Publishes the mega-ramp player globally so other scripts can reach it without this
			// controller.
			GlobalConstant.player = playerObj.transform;
			camera.GetComponent<VehicleCamera>().target = MainPlayer;
			Canvas.GetComponent<BikeCamera>().target = MainPlayer;
			camera.SetActive(true);
			megaRampHandler.enviorment.SetActive(true);
			SoundManger.Instance.RaceModeSoundplay ();
			break;
		case 3:
			//shooting mode
			Debug.Log("IS THIS MODE");
			GlobalConstant.totalTime = shootingModeHandler.totaltime [GlobalConstant.currentLevel];
			shootingModeHandler.levels [GlobalConstant.currentLevel].SetActive (true);
			SoundManger.Instance.GamePlay ();
			break;
		case 4:
			//Racing Mode
			racingModeHandler.enviornment.SetActive(true);		
			GlobalConstant.isTagChanged = false;
			Canvas.SetActive (true);
			playerObj = Instantiate (playerCar [Data.Instance.GetSelectedVehicle()],racingModeHandler.playerPos.transform.position , Quaternion.Euler (0, racingModeHandler.player_y, 0));				
			MainPlayer = playerObj.transform;
			racingModeHandler.infoItem = MainPlayer.GetComponent<InfoItem> ();
			// The car's InfoItem is stored in the handler and aimed at the first checkpoint before
			// the position manager is enabled.
			MainPlayer.GetComponent<InfoItem> ().target = racingModeHandler.firstCheckPoint;
			racingModeHandler.postionManager.SetActive (true);
			carComponents = playerObj.GetComponent<CarComponents> ();
			AIContoller.manager.vehicleCamera.target = MainPlayer;
			AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
			AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
			AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;
			camera.SetActive(true);
			// One second later, CarBodyStatic makes the car kinematic and shows the gameplay UI.
			Invoke ("CarBodyStatic", 1f);
			SoundManger.Instance.RaceModeSoundplay ();
			break;
		case 5:
			
			break;
		case 6:
			//open world
			if(!Data.Instance.GetMoneyReceivedOneTime ()){
				Data.Instance.SetMoneyReceivedOneTime (true);
				Data.Instance.SetCoins (Data.Instance.GetCoins () + 500);
			}
			SceneActive();
			GlobalConstant.isTagChanged = false;
			openWorldHandler.AIControl.SetActive (true);
			playerObj = Instantiate (player [Data.Instance.GetSelectedCharacter()],openWorldHandler.playerPos.transform.position , Quaternion.Euler (0, openWorldHandler.player_y, 0));				
			MainPlayer = playerObj.transform;
			arrowManager = MainPlayer.GetComponent<ArrowManager> ();
			arrowManager.target = openWorldHandler.firstPoint.transform;
			camera.SetActive(true);
			Canvas.SetActive (true);
			openWorldHandler.firstPoint.SetActive (true);
			for (int i = 0; i < openWorldHandler.vehicleFirst.Length; i++) {
				openWorldHandler.vehicleFirst[i].SetActive (true);
			}
			SoundManger.Instance.GamePlay ();
			break;
		}
	}
	/// <summary>
	/// Runs through Invoke in racing mode and needs MainPlayer to have a Rigidbody. While
	/// kinematic, physics no longer moves the car until isKinematic is cleared again.
	/// </summary>
	public void CarBodyStatic(){		
		MainPlayer.GetComponent<Rigidbody> ().isKinematic = true;
		racingModeHandler.gamePlayUI.SetActive (true);
	}
	public void SceneActive(){
		openWorldHandler.enviorment.SetActive (true);
		CompleteScene = openWorldHandler.enviorment;
	}
}
