/*
 * Runs a shop trigger zone: while the player stands in its collider, E toggles a shop panel that
 * pauses the game and frees the cursor, and two buttons spend PlayerStat money on food or water.
 * BuyFood and BuyWater do not check the balance themselves; CheckBtns runs every frame and enables
 * each button only when the money covers that item's price. After a purchase, a confirmation
 * object is shown and a coroutine hides it two real-time seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;


public class ShopMenu : MonoBehaviour
{
    public TextMeshProUGUI pressTxt;
    public PlayerStat playerStat;
    public GameObject shopMenu;
    /// <summary>
    /// Static, so every ShopMenu and any other script share one open flag.
    /// </summary>
    public static bool ShopIsOpen = false;
    private bool triggerEntered = false; 

    public Button foodBtn;
    public Button waterBtn;
    public GameObject purchase;


    void Start()
    {
        foodBtn.onClick.AddListener(BuyFood);
        waterBtn.onClick.AddListener(BuyWater);
        pressTxt.enabled = false;
        purchase.SetActive(false);
    }

    void Update()
    {
       CheckBtns();
        
        if(Input.GetKeyDown(KeyCode.E) && triggerEntered == true)
        {
            if(ShopIsOpen == true)
            {
                CloseShop();
            }
            else
            {
                OpenShop();
            }
        }
    }

    /// <summary>
    /// Unity calls this on each physics step while a collider stays inside, so the prompt and flag
    /// keep being set until OnTriggerExit clears them.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        pressTxt.text = "Press \"E\" to open shop";
        pressTxt.enabled = true;
        triggerEntered = true;
    }

    void OnTriggerExit(Collider other)
    {
        pressTxt.enabled = false;
        triggerEntered = false;
    }

    public void CloseShop()
    {
        Cursor.lockState = CursorLockMode.Locked;
        shopMenu.SetActive(false);
        Time.timeScale = 1f;
        ShopIsOpen = false;
    }

    public void OpenShop()
    {
        pressTxt.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        shopMenu.SetActive(true);
        // A timeScale of 0 also freezes TimeController's clock, because that clock advances by
        // Time.deltaTime.
        Time.timeScale = 0f;
        ShopIsOpen = true;
    }

    void BuyFood()
    {
        playerStat.currentMoney = playerStat.currentMoney - 15;
        playerStat.food = playerStat.food + 1;
        playerStat.foodTxt.text = playerStat.food.ToString();
        purchase.SetActive(true);
        StartCoroutine(DeactivateSoundPurchase());
    }

    void BuyWater()
    {
        playerStat.currentMoney = playerStat.currentMoney - 10;
        playerStat.water = playerStat.water + 1;
        playerStat.waterTxt.text = playerStat.water.ToString();
        purchase.SetActive(true);
        StartCoroutine(DeactivateSoundPurchase());
    }

    void CheckBtns()
    {
        // The thresholds match the 15 and 10 that the Buy methods subtract; with 12 money, food is
        // disabled and water is enabled.
        if(playerStat.currentMoney > 14)
        {
            foodBtn.interactable = true;
        }

        if(playerStat.currentMoney < 15)
        {
            foodBtn.interactable = false;
        }

        if(playerStat.currentMoney > 9)
        {
            waterBtn.interactable = true;
        }

        if(playerStat.currentMoney < 10)
        {
            waterBtn.interactable = false;
        }
    }

    IEnumerator DeactivateSoundPurchase()
    {
        // This is a realtime wait, so it still finishes while OpenShop holds timeScale at 0.
        yield return new WaitForSecondsRealtime(2f);
        purchase.SetActive(false);
    }

}
