/*
 * Turns a trigger volume into one step of a guided tour, choosing branches by tag ("Player" or
 * "P_Vehicle") and by inspector flags; the branches are separate ifs, so several can run on one
 * entry. Door, gym, club and exercise points record the player and call FadeIn, which fades the
 * screen and schedules FadeOut three seconds later. FadeOut then swaps interiors, moves the
 * player, toggles touch zones and starts animations. The player, playerAnim, arrowManager and body
 * fields carry state from the trigger to FadeOut, so FadeOut depends on the matching trigger
 * branch having set them.
 */
using DG.Tweening;
using UnityEngine;


public class GuideText : MonoBehaviour
{
    // The ID of the guide point
    public int Id;

    // a list of sentence which will be appear in the pannel
    public string[] sentenceList;
    /// <summary>
    /// Hidden when a dialogue or vehicle point fires, as is this object's SphereCollider.
    /// </summary>
    public GameObject particle;
    /// <summary>
    /// Receives this point's sentenceList and optional dialogue camera, then ShowText is called on
    /// it.
    /// </summary>
    public GuidController guidController;
    public GameObject continubtn;

    // to check that the guide point is on money plate 
    public bool isMoneyRecieve;

    //to check that the guide point is passenger spawening 
    public bool isPassengerPoint;


    /// <summary>
    /// On a dialogue entry, BagOn is called on the player's ArrowManager.
    /// </summary>
    public bool isPizzaShop;

    // to check that the guide point is satisfiy the criteria of passenger drop trigiger 
    public bool isPassengerDrop;

    // to check that the guide point is fading effect point
    public bool isFadeScreen;

    // to check the guide point is the point of getting weapon
    public bool isWeaoponPickUpPoint;

    /// <summary>
    /// Shares the entry path with isGymDoor; in FadeOut it also shows clubInterior, starts the club
    /// sound, hides touch zones 0 to 6 and 8, and shows zone 9.
    /// </summary>
    public bool isClubePoint;
    /// <summary>
    /// In FadeOut, re-enables touch zones 3 to 6 and hides zone 9; zone 2 is enabled only when the
    /// saved purchased-guns list is not empty.
    /// </summary>
    public bool isMainControl;

    // to check that the guide point is the point of exercise area
    public bool isExercisePoint;

    // the array of next guide point
    public GameObject[] nextPoint;


    /// <summary>
    /// Enabled at a passenger pickup and given the door, seat and handle transforms of the entering
    /// vehicle's second side.
    /// </summary>
    public AIPassenger aiPassenger;


    //the variable of fade in and fade out logic component.
    public FadeInFadeOut fadeInOut;

    //the is player is hit this variable for rigidbody control of player vehicle.
    Rigidbody body;

    // the variable of player position reference component
    public bl_MiniMapItem mapIcon;

    // this variable for hide the point of exercise area parent's arrow.
    public bool isArrowHide;

    // the variable of touch control class.
    public TouchController touchControl;

    /// <summary>
    /// Each exercise flag, when set with isExercisePoint, places the player at exercisePoint[0] and
    /// sets its animator bool in FadeOut; gym and club entry and exit also teleport to
    /// exercisePoint[0].
    /// </summary>
    [Header("Exercise_Config")]
    public bool isBicep;
    public bool isRunning;
    public bool isWeight;
    public bool isPushUp;
    public Transform[] exercisePoint;
    /// <summary>
    /// Set by the trigger branches and read in FadeOut; it stays null until one of those branches
    /// has run, and FadeOut's teleports need it.
    /// </summary>
    private Transform player;
    /// <summary>
    /// Set only by the exercise branch; FadeOut's bicep, weight and running cases need it.
    /// </summary>
    Animator playerAnim;


    [Header("GymDoor_Config")]
    // to check that the guide point is entering point of gym
    public bool isGymDoor;
    
    // to check that the guide point is exit point of gym
    public bool isGymDoorExit;
    /// <summary>
    /// Shown after gym entry and hidden after gym exit.
    /// </summary>
    public GameObject GymInterior;
    /// <summary>
    /// Its CompleteScene object is hidden while inside the gym, club or house and shown again on
    /// gym or club exit.
    /// </summary>
    public GameController gameController;
    public GameObject AIcontroller;
    /// <summary>
    /// Disabled on gym or club entry and re-enabled on exit.
    /// </summary>
    public CreateAI creatAI;


    [Header("Club_Config")]
    public GameObject clubInterior;    
    public bool isClubePointExit;
    public bool isShowRoomPoint;
    /// <summary>
    /// Only ShowBuyPoint is called, when a show room dialogue point fires.
    /// </summary>
    public CarActivationController carActivationController;
    /// <summary>
    /// Made kinematic (frozen) while the player is inside an interior and released on exit; every
    /// loop over it requires the array to be assigned.
    /// </summary>
    public Rigidbody[] cars;
    /// <summary>
    /// Switches to club sound on club entry and back to GamePlay on club exit.
    /// </summary>
    public SoundManger soundManager;

    [Header("House_Config")]
    public bool isDoorPoint;
    public bool isExitDoor;
    public bool isEnterDoor;
    public GameObject houseInetrior;
    /// <summary>
    /// playerPosition[0] is where the player is placed after a house door fade.
    /// </summary>
    public Transform[] playerPosition;


    //The variable of money which when player enter in a point
    public int moneyGive = 200;

    /// <summary>
    /// Defaults to true, so every point runs the dialogue branch for a "Player" entry unless this
    /// is cleared in the inspector.
    /// </summary>
    public bool isDialoguePoint = true;
    //arrow manager variable
    ArrowManager arrowManager;
    /// <summary>
    /// Optional; when set it replaces the main camera during the dialogue.
    /// </summary>
    public GameObject dailougeCamera;

    private void OnTriggerEnter(Collider other)
    {
        // this code for when player enter the door and fade effect show 
        if (other.gameObject.tag == "Player" && isDoorPoint == true)
        {
            // Cars are frozen before the fade so they stay still while the interior is shown.
            for (int i = 0;i<cars.Length;i++)
            {
                cars[i].isKinematic = true;
            }
            // The door action itself (entering or leaving the house) happens in FadeOut three
            // seconds later.
            FadeIn();
            player = other.transform;
        }
        if (other.gameObject.tag == "Player")
        {
            if (isGymDoor == true || isClubePoint == true)            
            {
                // this code for enter in gym  
                FadeIn();
                player = other.transform;
                // Shooting is switched off and guns hidden before entering the gym or club.
                GlobalConstant.isShootControlOn = false;
                other.GetComponent<ThirdPersonUserControl>().HideAllGuns();
                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
                // Indexes nextPoint[0] without a length check, so this point needs at least one
                // next point assigned.
                other.GetComponent<ArrowManager>().target = nextPoint[0].transform;
            }

        };
        // this code for when player is come out of the gym
        if (other.gameObject.tag == "Player")
        {
            if (isGymDoorExit == true || isClubePointExit == true)
            {

                FadeIn();
                player = other.transform;
                // Stored so FadeOut can point the arrow at nextPoint[0] after the exit fade.
                arrowManager = other.GetComponent<ArrowManager>();
            }
        };
        if (other.gameObject.tag == "Player")
        {
            if (isExercisePoint == true)
            {
                // this code for enter in gym  
                FadeIn();
               
                player = other.transform;
                // The animator must be cached here; FadeOut sets the exercise bools on it.
                playerAnim = other.GetComponent<Animator>();
                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
            }
        };

        if (other.gameObject.tag == "Player" && isDialoguePoint == true)
        {
            // Marks this Id's achievement point the first time any player enters; later entries
            // leave it as it is.
            if (Data.Instance.GetAchivementPoint(Id) == false)
            {
                Data.Instance.SetAchivementPoint(Id, true);
            }
            // Points flagged for passenger or weapon use are skipped here and handled in the
            // "P_Vehicle" branch instead.
            if (isPassengerPoint == false && isPassengerDrop == false && isWeaoponPickUpPoint == false)
            {
                mapIcon.HideItem();
                guidController.btnSkip.SetActive(true);
                // this for pause the ingame texts
                GlobalConstant.isguide = true;
                // Zeroing "Forward" stops the walk animation and the kinematic body stops
                // movement; this method never sets either back.
                other.GetComponent<Animator>().SetFloat("Forward", 0f);
                // this code for stop the player vehicle
                other.GetComponent<Rigidbody>().isKinematic = true;
                particle.SetActive(false);
                // Turning the collider off keeps the point from firing again on the next entry.
                GetComponent<SphereCollider>().enabled = false;
                if (dailougeCamera != null)
                {
                    dailougeCamera.SetActive(true);
                    // The main camera is disabled while the dialogue camera is active, and
                    // guidController keeps the reference.
                    GameController.Instance.mainCamera.enabled = false;
                    guidController.dailougeCamera = dailougeCamera;    
                }
                guidController.sentenceList = sentenceList;
                guidController.ShowText();
                // Unlike the gym branch, this retarget checks for an empty nextPoint array first.
                if (nextPoint != null && nextPoint.Length > 0)
                {
                    other.GetComponent<ArrowManager>().target = nextPoint[0].transform;
                }
                if (isMoneyRecieve == true)
                {
                    // Coins are read, increased by moneyGive, saved, and the label is refreshed
                    // from the saved value.
                    int coin = Data.Instance.GetCoins();
                    coin += moneyGive;
                    Data.Instance.SetCoins(coin);
                    GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + string.Empty;
                }


                // this code for setting up the next 
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }

                if (isShowRoomPoint == true)
                {
                    carActivationController.ShowBuyPoint();
                }
                if (isPizzaShop == true)
                {
                    other.GetComponent<ArrowManager>().BagOn();

                }


                // A fade here also schedules FadeOut, which runs whichever FadeOut cases this
                // point's flags select.
                if (isFadeScreen == true)
                {
                    FadeIn();
                }
            }
        }
        // Vehicle points fire only for the "P_Vehicle" tag, so a player on foot does not trigger
        // them.
        if (other.gameObject.tag == "P_Vehicle")
        {
            if (isPassengerPoint == true || isPassengerDrop == true || isWeaoponPickUpPoint == true)
            { 
                mapIcon.HideItem();
               

                if (isWeaoponPickUpPoint == true)
                {
                    // Weapon boxes are shown on the car, and its body is stored so FadeOut can
                    // release it; that release happens only if a fade runs, such as with
                    // isFadeScreen.
                    other.GetComponent<CarComponents>().weaponBoxes.SetActive(true);

                    body = other.GetComponent<Rigidbody>();

                }
                // The car is made kinematic and its velocity cleared so it stops at the point.
                other.GetComponent<Rigidbody>().isKinematic = true;
                particle.SetActive(false);
                GetComponent<SphereCollider>().enabled = false;
                other.GetComponent<Rigidbody>().velocity = Vector3.zero;
                if (isMoneyRecieve == true)
                {
                    int coin = Data.Instance.GetCoins();
                    coin += moneyGive;
                    Data.Instance.SetCoins(coin);
                    GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + string.Empty;
                }

                // this code for setting up the next 
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }

                // With isArrowHide the guide arrow is hidden rather than retargeted; otherwise it
                // points at nextPoint[0] if there is one.
                if (isArrowHide == true)
                {
                    GameController.Instance.arrowManager.arrow.SetActive(false);
                }
                else if (nextPoint != null && nextPoint.Length > 0)
                {
                    GameController.Instance.arrowManager.target = nextPoint[0].transform;
                }
                if (isPassengerPoint == true)
                {
                    // Global passenger flags are set, then the passenger is given the entering
                    // car's second-side door, seat and handle.
                    GlobalConstant.passengerInCar = true;
                    GlobalConstant.isTagChanged = true;
                    aiPassenger.enabled = true;
                    aiPassenger.doorPoint = other.GetComponent<CarComponents>().door2nd;
                    aiPassenger.sitPoint = other.GetComponent<CarComponents>().sitPoint2;
                    aiPassenger.triggerHandle = other.GetComponent<CarComponents>().handleTrigger2;

                }
                if (isPassengerDrop == true)
                {
                    // Enables the first AIPassenger the scene search returns, not the aiPassenger
                    // field, and clears the passenger flags.
                    FindObjectOfType<AIPassenger>().enabled = true;
                    GlobalConstant.passengerInCar = false;
                    GlobalConstant.isTagChanged = false;
                                       
                }

                if (isFadeScreen == true)
                {
                    FadeIn();
                }
            }

        };


    }


    /// <summary>
    /// Shows the fade and schedules FadeOut three seconds later through Invoke by name, so renaming
    /// FadeOut breaks the call without a compile error.
    /// </summary>
    void FadeIn()
    {
        fadeInOut.FadeIn();
        Invoke("FadeOut", 3f);
    }
    void FadeOut()
    {
        fadeInOut.FadeOut();
        // Releases a car frozen at a weapon pickup point, if one was stored.
        if (body != null)
        {
            body.isKinematic = false;
        }
        if(isMainControl == true)        
        {
            // Zone 2 is enabled only when at least one gun has been bought.
            int[] purchaseGuns = Data.Instance.GetPurchaseGunsList();
            if(purchaseGuns.Length > 0)
            {
                touchControl.touchZones[2].disableGui = false;
                touchControl.touchZones[2].enableGetButton = true;
            }
            
            touchControl.touchZones[3].disableGui = false;
            touchControl.touchZones[3].enableGetButton = true;

            touchControl.touchZones[4].disableGui = false;
            touchControl.touchZones[4].enableGetButton = true;

            touchControl.touchZones[5].disableGui = false;
            touchControl.touchZones[5].enableGetButton = true;

            touchControl.touchZones[6].disableGui = false;
            touchControl.touchZones[6].enableGetButton = true;


           
            touchControl.touchZones[9].disableGui = true;
            touchControl.touchZones[9].enableGetButton = false;
        }
        // Club entry hides the listed touch zones and enables zone 9.
        if (isClubePoint == true)
        {
            GlobalConstant.isShootControlOn = false;

            touchControl.touchZones[0].disableGui = true;
            touchControl.touchZones[0].enableGetButton = false;

            touchControl.touchZones[1].disableGui = true;
            touchControl.touchZones[1].enableGetButton = false;

            touchControl.touchZones[2].disableGui = true;
            touchControl.touchZones[2].enableGetButton = false;

            touchControl.touchZones[3].disableGui = true;
            touchControl.touchZones[3].enableGetButton = false;

            touchControl.touchZones[4].disableGui = true;
            touchControl.touchZones[4].enableGetButton = false;

            touchControl.touchZones[5].disableGui = true;
            touchControl.touchZones[5].enableGetButton = false;

            touchControl.touchZones[6].disableGui = true;
            touchControl.touchZones[6].enableGetButton = false;


            touchControl.touchZones[8].disableGui = true;
            touchControl.touchZones[8].enableGetButton = false;

            touchControl.touchZones[9].disableGui = false;
            touchControl.touchZones[9].enableGetButton = true;
        }
        // Gym entry hides the same zones as the club but leaves zone 9 unchanged.
        if (isGymDoor == true)
        {
            touchControl.touchZones[0].disableGui = true;
            touchControl.touchZones[0].enableGetButton = false;

            touchControl.touchZones[1].disableGui = true;
            touchControl.touchZones[1].enableGetButton = false;

            touchControl.touchZones[2].disableGui = true;
            touchControl.touchZones[2].enableGetButton = false;

            touchControl.touchZones[3].disableGui = true;
            touchControl.touchZones[3].enableGetButton = false;

            touchControl.touchZones[4].disableGui = true;
            touchControl.touchZones[4].enableGetButton = false;

            touchControl.touchZones[5].disableGui = true;
            touchControl.touchZones[5].enableGetButton = false;

            touchControl.touchZones[6].disableGui = true;
            touchControl.touchZones[6].enableGetButton = false;


            touchControl.touchZones[8].disableGui = true;
            touchControl.touchZones[8].enableGetButton = false;
        }
        // Gym or club entry: deactivates this point so it cannot fire again, moves the player to
        // exercisePoint[0], stops AI creation, freezes cars and shows the matching interior.
        if (isGymDoor == true || isClubePoint == true)
        {
            this.gameObject.SetActive(false);
            player.position = exercisePoint[0].transform.position;
            creatAI.enabled = false;
            for (int i=0;i<cars.Length;i++)
            {
                cars[i].isKinematic = true;
            }
            if (isClubePoint == true)
            {
                clubInterior.SetActive(true);
                soundManager.ClubePlay();
            }
            if (isGymDoor == true)
            {
                GymInterior.SetActive(true);
            }
            gameController.CompleteScene.SetActive(false);
            
        }
        // Gym or club exit reverses entry: AI creation and cars are restored, the interior is
        // hidden, next points are activated and the arrow is aimed at nextPoint[0].
        if (isGymDoorExit == true ||isClubePointExit ==true)
        {
            this.gameObject.SetActive(false);
            player.position = exercisePoint[0].transform.position;
            creatAI.enabled = true;
            gameController.CompleteScene.SetActive(true);
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = false;
            }
            if (isGymDoorExit == true)
            {
                GymInterior.SetActive(false);

                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
                arrowManager.target = nextPoint[0].transform;
            }
            if (isClubePointExit ==true)
            {
                clubInterior.SetActive(false);

                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
                arrowManager.target = nextPoint[0].transform;
                soundManager.GamePlay();
            }
            
        }

        // this is the logibc for exercise area 
        if (isExercisePoint == true)
        {
            // Every control zone and stick 0 are turned off except zone 10, which is the only zone
            // enabled.
            if (touchControl != null)
            {
                GlobalConstant.isShootControlOn = false;

                touchControl.touchZones[0].disableGui = true;
                touchControl.touchZones[0].enableGetButton = false;

                touchControl.touchZones[1].disableGui = true;
                touchControl.touchZones[1].enableGetButton = false;

                touchControl.touchZones[2].disableGui = true;
                touchControl.touchZones[2].enableGetButton = false;

                touchControl.touchZones[3].disableGui = true;
                touchControl.touchZones[3].enableGetButton = false;

                touchControl.touchZones[4].disableGui = true;
                touchControl.touchZones[4].enableGetButton = false;

                touchControl.touchZones[5].disableGui = true;
                touchControl.touchZones[5].enableGetButton = false;

                touchControl.touchZones[6].disableGui = true;
                touchControl.touchZones[6].enableGetButton = false;

                touchControl.touchZones[8].disableGui = true;
                touchControl.touchZones[8].enableGetButton = false;

                touchControl.touchZones[9].disableGui = true;
                touchControl.touchZones[9].enableGetButton = false;

                touchControl.touchZones[10].disableGui = false;
                touchControl.touchZones[10].enableGetButton = true;


                touchControl.sticks[0].disableGui = true;
                touchControl.sticks[0].enableGetAxis = false;
            }
            
            
            // Bicep and weight also set a global equipment flag, while running only moves the
            // player and starts its animation.
            if (isBicep == true)
            {
                player.position = exercisePoint[0].transform.position;
                player.rotation = exercisePoint[0].transform.rotation;
                playerAnim.SetBool("exbicep", true);
                GlobalConstant.isBicepEquipment = true;
            }

            if (isWeight == true)
            {
                player.position = exercisePoint[0].transform.position;
                player.rotation = exercisePoint[0].transform.rotation;
                playerAnim.SetBool("exweight", true);
                GlobalConstant.isWeightEquipment = true;
            }
            if (isRunning == true)
            {
                player.position = exercisePoint[0].transform.position;
                player.rotation = exercisePoint[0].transform.rotation;
                playerAnim.SetBool("exrunning", true);
            }            
        }
        // this is the logic for the exit point of home
        if (isExitDoor == true)
        {
            // it opens the next points
            for (int i = 0; i <= nextPoint.Length - 1; i++)
            {
                nextPoint[i].SetActive(true);
            }
            this.gameObject.SetActive(false);
            houseInetrior.SetActive(false);
            gameController.SceneActive();
            player.gameObject.transform.position = playerPosition[0].transform.position;
            for (int i=0;i<cars.Length;i++)
            {
                // Each car is raised 0.3 on y before being unfrozen; a car at y = 1.0 ends at 1.3.
                Vector3 position = cars[i].GetComponent<Transform>().position;
                position.y += 0.3f;
                cars[i].GetComponent<Transform>().position = position;
                cars[i].isKinematic = false;
            }
        }
        // this is the logic for entering point of home
        if (isEnterDoor == true)
        {
            // it opens the next points
            for (int i = 0; i <= nextPoint.Length - 1; i++)
            {
                nextPoint[i].SetActive(true);
            }
            this.gameObject.SetActive(false);
            houseInetrior.SetActive(true);
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = true;
            }
            gameController.CompleteScene.SetActive(false);
            player.gameObject.transform.position = playerPosition[0].transform.position;
        }
    }
}
