using UnityEngine;

/// <summary>
/// The player's health: shows each hit on the HUD and pulses the HP bar while health is low.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float maxHealth = 100;
    public float health = 100;
    //低血量
    public float lowHealth = 30;

    /// <summary>
    /// dir points from the player to the blast.
    /// </summary>
    public void ExplosionDamage(float damage, float force, Vector3 dir)
    {
        health = Mathf.Max(health - damage, 0);
        GamePanel.Instance.Hit(dir);
        UpdateHp();
    }

    /// <summary>
    /// Returns the health gained.
    /// </summary>
    public float Heal(float hp)
    {
        float gain = Mathf.Min(hp, maxHealth - health);
        health += gain;
        UpdateHp();
        return gain;
    }

    void UpdateHp()
    {
        GamePanel.Instance.imgHp.fillAmount = health / maxHealth;
        GamePanel.Instance.HPBar(health <= lowHealth);
    }
}
