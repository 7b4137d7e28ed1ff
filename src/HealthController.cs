using UnityEngine;
using HWRWeaponSystem;
using System;
public class HealthController : MonoBehaviour
{
    Animator animator;
    ThirdPersonUserControl controler;

    // INGAME CASH THE COINS AMOUNT WILL BE IN ARRAY OF THREE INDEX
    int[] coins = new int[3] { 20, 30, 40 };
    public float HP = 100;

    public GameObject bloodparticle;
    public Transform particlePos;

    SoundManger soundManager;
    bool isDead = false;
    bool ishited = false;
    // Start is called before the first frame update
    void Start()
    {
        // we have defieded the global constant
        animator = GetComponent<Animator>();
        controler = GetComponent<ThirdPersonUserControl>();
        GlobalConstant.playerHealth = HP;
        soundManager = FindObjectOfType<SoundManger>();
        GlobalConstant.playerHealth = 100;
        GlobalConstant.isFastRunnig = false;
    }
    /// <summary>
    /// In this Method to Show Dead Animation When Player Died
    /// </summary>
    void PlayerDead()
    {
        animator.SetBool("isDead", true);
        controler.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        HP = GlobalConstant.playerHealth;
        if (HP <= 0)
        {
            if (isDead == false)
            {
                GlobalConstant.isGameOver = true;
                PlayerDead();
                isDead = true;
                GetComponent<HeadLookController>().enabled = false;
                GetComponent<ThirdPersonUserControl>().enabled = false;
            }
              
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "EnemyfightingOrgan" && GlobalConstant.isEnemyFight == true)
        {
            soundManager.PlayerHitedSound();
            print("istriggerCall");
            GlobalConstant.playerHealth--;
            

            if (WeaponSystem.Pool != null)
            {
                WeaponSystem.Pool.Instantiate(bloodparticle, particlePos.transform.position,
                particlePos.transform.rotation, 1);
            }
        }
        // to check healtpack is collided
        if (other.gameObject.tag == "healthBag")
        {
            if (GlobalConstant.playerHealth < 100)
            {
                GlobalConstant.playerHealth = 100;
                Destroy(other.gameObject);
            }

        };
        // this code is for recieving coins
        if (other.gameObject.tag == "money")
        {
            int coin = Data.Instance.GetCoins();
            coin += coins[UnityEngine.Random.Range(0, coins.Length)];
            Data.Instance.SetCoins(coin);
            GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + string.Empty;
            Destroy(other.gameObject);


        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "GunShopingPoint")
        {
            GlobalConstant.isOnGunShopingPoint = true;            
        }

    }

    private void OnTriggerExit()
    {
        GlobalConstant.isOnGunShopingPoint = false;
    }

    //this code for recover the player's animaton and Character controller
    private void RecoverPlayer()
    {
        animator.enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<ThirdPersonCharacter>().enabled = true;
        GetComponent<ThirdPersonUserControl>().enabled = true;
    }
}
