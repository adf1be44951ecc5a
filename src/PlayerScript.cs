using UnityEngine;

/// <summary>
/// The player's health and shield. Health reaching 0 raises OnGameOver, once.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public static event System.Action OnShieldDisaled;
	public static event System.Action OnGameOver;

	public float playerCurrentHealth;
	public float MaxHealth;

	public GameObject GameItems;
	// Shown briefly on every hit.
	public GameObject hitSprite;
	public GameObject BloodSplat;

	private const float HIT_SHOW_TIME = 0.2f;
	private const float SHIELD_TIME = 10f;

	private bool dead;
	private bool shieldOn;

	void Awake()
	{
		MaxHealth = PreferenceManager.getPlayeHealth();
		playerCurrentHealth = MaxHealth;
	}

	public float getHealth()
	{
		return playerCurrentHealth;
	}

	public void setHealth(float health)
	{
		playerCurrentHealth = Mathf.Min(health, MaxHealth);
		updateHealthBar();
	}

	/// <summary>
	/// Not held off by the shield: an escape fail (999999) must always end the level.
	/// </summary>
	public void setDamage(float damage)
	{
		if (dead)
			return;

		playerCurrentHealth -= damage;
		hitSprite.SetActive(true);
		BloodSplat.SetActive(true);
		CancelInvoke("hideHit");
		Invoke("hideHit", HIT_SHOW_TIME);
		updateHealthBar();

		if (playerCurrentHealth <= 0f)
		{
			playerCurrentHealth = 0f;
			dead = true;
			if (OnGameOver != null)
				OnGameOver();
		}
	}

	void hideHit()
	{
		hitSprite.SetActive(false);
		BloodSplat.SetActive(false);
	}

	public bool isPlayerDead()
	{
		return dead;
	}

	/// <summary>
	/// Enemies hold fire while the shield is on. It goes off by itself after SHIELD_TIME.
	/// </summary>
	public void enableShield()
	{
		shieldOn = true;
		CancelInvoke("disableShield");
		Invoke("disableShield", SHIELD_TIME);
	}

	void disableShield()
	{
		shieldOn = false;
		if (OnShieldDisaled != null)
			OnShieldDisaled();
	}

	public bool isShieldOn()
	{
		return shieldOn;
	}

	/// <summary>
	/// Re-reads the stored health capacity, which the store may have upgraded.
	/// </summary>
	public void updatePlayerDetails()
	{
		MaxHealth = PreferenceManager.getPlayeHealth();
		playerCurrentHealth = Mathf.Min(playerCurrentHealth, MaxHealth);
		updateHealthBar();
	}

	void updateHealthBar()
	{
		FindObjectOfType<HudScript>().updateHealthBar();
	}
}
