using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerStat : MonoBehaviour
{
    public TextMeshProUGUI moneyTxt;
    public TextMeshProUGUI healthTxt;
    public Text foodTxt;
    public Text waterTxt;

    public int food;
    public int water;

    public GameObject inventory;

    /// <summary>
    /// Static, so it is shared by every PlayerStat and can be read without a reference to one.
    /// </summary>
    public static bool InventoryIsOpen;

    public Button usefoodBtn;
    public Button usewaterBtn;

    public int currentMoney = 15;
    public int health = 100;

    public GameObject healthManager;
    public GameObject drinkWater;
    public GameObject eatingFood;

    public int introCounter = 0;

    public bool isOutside = false;
    private void Awake()
	{
        // Looked up by name in Awake, so a GameObject called HealthManager must be in the scene
        // before Update dereferences it.
        healthManager = GameObject.Find("HealthManager");
    }
	// Start is called before the first frame update
	void Start()
    {
        moneyTxt.text = "Money: " + currentMoney;
        
        usefoodBtn.onClick.AddListener(UseFood);
        usewaterBtn.onClick.AddListener(UseWater);

        drinkWater.SetActive(false);
        eatingFood.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        CheckBtns();

        moneyTxt.text = "Money: " + currentMoney;
        healthTxt.text = health.ToString();

        healthManager.GetComponent<HealthManager>().healthAmounth = health;

        // Update still runs while timeScale is 0, so the same keys can close the paused inventory.
        if (Input.GetKeyDown(KeyCode.I ) || Input.GetKeyDown(KeyCode.Tab))
        {
            CallInventory();
        }
    }

    void CallInventory()
    {
        if (InventoryIsOpen == true)
        {
            CloseInventory();
        }
        else
        {
            OpenInventory();
        }
    }

    public void CloseInventory()
    {

        Cursor.lockState = CursorLockMode.Locked;
        inventory.SetActive(false);
        Time.timeScale = 1f;
        InventoryIsOpen = false;
    }
    public void OpenInventory()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        inventory.SetActive(true);
        Time.timeScale = 0f;
        InventoryIsOpen = true;
    }

    void CheckBtns()
    {
        // The buttons are usable only with at least one item and health below 100; the second test
        // of each pair overrides the first, so health of 100 always disables both.
        if (food >= 1 && health < 100)
        {
            usefoodBtn.interactable = true;
        }

        if (food <= 0 || health >= 100)
        {
            usefoodBtn.interactable = false;
        }

        if (water >= 1 && health < 100)
        {
            usewaterBtn.interactable = true;
        }

        if (water <= 0 || health >= 100)
        {
            usewaterBtn.interactable = false;
        }
    }

    void UseFood()
    {
        food -= 1;
        foodTxt.text = food.ToString();

        // Example: health 80 plus 50 would be 130, so health is capped at 100, while Heal still
        // receives the full 50.
        if (health + 50 > 100)
        {
            health = 100;
            healthTxt.text = health.ToString();
                
            healthManager.GetComponent<HealthManager>().Heal(50);

            eatingFood.SetActive(true);
            // WaitForSeconds counts scaled time, so the sound object is hidden only because
            // CloseInventory below restores timeScale to 1.
            StartCoroutine(DeactivateSoundFood());
            CloseInventory();

        }
        else
        {
            health += 50;
            healthTxt.text = health.ToString();

            healthManager.GetComponent<HealthManager>().Heal(50);

            eatingFood.SetActive(true);
			StartCoroutine(DeactivateSoundFood());
			CloseInventory();
        }
    }

    void UseWater()
    {
        water -= 1;
        waterTxt.text = water.ToString();

        if (health + 25 > 100)
        {
            health = 100;
            healthTxt.text = health.ToString();

            healthManager.GetComponent<HealthManager>().Heal(25);


            drinkWater.SetActive(true);
            StartCoroutine(DeactivateSoundWater());
            CloseInventory();

        }
        else
        {
            health += 25;
            healthTxt.text = health.ToString();

            healthManager.GetComponent<HealthManager>().Heal(25);


            drinkWater.SetActive(true);
			StartCoroutine(DeactivateSoundWater());
			CloseInventory();

		}
    }

	IEnumerator DeactivateSoundWater()
	{
        yield return new WaitForSeconds(2);
        drinkWater.SetActive(false);
	}
	IEnumerator DeactivateSoundFood()
	{
		yield return new WaitForSeconds(2);
		eatingFood.SetActive(false);
	}

    /// <summary>
    /// Each entry counts again, so walking back into the same collider adds another point.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "IntroCol" || other.gameObject.name == "IntroCol2" || other.gameObject.name == "IntroCol3" || other.gameObject.name == "IntroCol4" || other.gameObject.name == "IntroCol5")
        {
            introCounter = introCounter + 1;
            print(introCounter);
        }
    }
}
