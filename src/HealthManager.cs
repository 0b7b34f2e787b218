using UnityEngine;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour
{

    public Image healthBar;
    public float healthAmounth;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        healthBar.fillAmount = healthAmounth / 100f;
    }

    public void TakeDmg(float damage)
    {
        healthAmounth -= damage;
        healthBar.fillAmount = healthAmounth / 100f;
    }

    public void Heal(float healingAmount)
    {
        healthAmounth += healingAmount;
        healthAmounth = Mathf.Clamp(healthAmounth, 0f, 100f);
        healthBar.fillAmount = healthAmounth / 100f;
    }
}
