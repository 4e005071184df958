/*
 * Draws the player's health, defense, food, magic, experience and oxygen bars as sprite fill
 * amounts, and repeats every value except oxygen on a second panel linked through
 * extraPlayerStatus.
 */
using UnityEngine;

public class NewUIPlayerStatus : MonoBehaviour {
	/// <summary>
	/// Optional second panel; every setter except SetOxygen repeats its value on it, so linked
	/// panels update as a chain.
	/// </summary>
	public NewUIPlayerStatus extraPlayerStatus;
	
	public UISprite healthLevel;
	public UISprite defenseLevel;
	public UISprite foodLevel;
	public UISprite magicValue;
	public UISprite expLevel;
	public UISprite oxygenBack;
	public UISprite oxygenLevel;
	public UILabel expValue;
	public UILabel HealthValue;
	
	/// <summary>
	/// Set in Start, so it stays null until this component has started.
	/// </summary>
	public static NewUIPlayerStatus _instance;
	/// <summary>
	/// Each fill amount is the value divided by 20, so 15 health fills 0.75 of the bar.
	/// </summary>
	private float MAX_FOOD_LEVEL = 20f;
	private float MAX_HEALTH_LEVEL = 20f;
 	private float MAX_DEFENSE_LEVEL = 20f;
	private float MAX_MAGIC_LEVEL = 20f;
	
	void Start () {
		_instance = this;
	}
	
	public void SetDefenseLevel(int defense){
		defenseLevel.fillAmount = defense / MAX_DEFENSE_LEVEL ;
		if(extraPlayerStatus != null)
			extraPlayerStatus.SetDefenseLevel(defense);
	}
	
	public void SetExp(int level, float experienceFillAmount){
		expValue.text = level.ToString();
		expLevel.fillAmount = experienceFillAmount;
		if(extraPlayerStatus != null)
			extraPlayerStatus.SetExp(level , experienceFillAmount);
	}
	
	public void SetFoodLevel(int food){
		foodLevel.fillAmount = food / MAX_FOOD_LEVEL;
		if(extraPlayerStatus != null)
			extraPlayerStatus.SetFoodLevel(food);
	}
	
	public void SetHealthLevel(int health){
		healthLevel.fillAmount = health / MAX_HEALTH_LEVEL;
		if(HealthValue != null)
			HealthValue.text = string.Empty + healthLevel.fillAmount*100;
		if(extraPlayerStatus != null)
			extraPlayerStatus.SetHealthLevel(health);
	}
	
	public void SetMagic(float magic){
		magicValue.fillAmount = magic / MAX_MAGIC_LEVEL;
		if(extraPlayerStatus != null)
			extraPlayerStatus.SetMagic(magic);
	}
	
	public void SetOxygen(int oxygen){
		// The oxygen bar and its background are hidden once oxygen reaches the maximum, and shown
		// only while it is below it.
		bool oxygenState = (oxygen < World.instance.player.skillManager.MaxOxygenLevel);
		oxygenLevel.enabled = oxygenState;
		oxygenBack.enabled = oxygenState;
		oxygenLevel.fillAmount = (float)oxygen / World.instance.player.skillManager.MaxOxygenLevel;
	}
	
}
