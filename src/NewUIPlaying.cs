/*
 * Runs the in-game HUD. It covers a six-slot quick bar that mirrors the world's item package,
 * magic and mount buttons whose colours and cooldown masks follow the player's skill manager and
 * hand holder, money labels, mission and boss indicators, and an editable village name. Show
 * caches the item package and refreshes every part, while Hide stops movement and camera control
 * and cancels any item drop. Quick bar selection is held in currentSelect and passed to the world
 * through SetSelect. The village name field saves on each change to player prefs and to the world
 * info.
 */
using UnityEngine;

public class NewUIPlaying : NewUIBase
{
	public UIPanel uiPanel;
	public JoyStick joyStick;
	public NewUIItemPackageEntry[] itemEntrys;
	public UIButton btPackage;
	public ItemPackage itemPackage;
	public UILabel txtBiome;
	public UISprite dropPercentageMask;
	public UIButton btShoot;
	public UIButton btGain;
	public UIButton[] btMountGroup;
	public UISprite btShootMask;
	public UISprite btGainMask;
	public UISprite[] imgShootMagic;
	public UISprite[] imgGainMagic;
	public UISprite missionHint;
	public UITweener missionHintTweener;
	public GameObject statusHealth;
	public GameObject statusArmour;
	public GameObject statusFood;
	public GameObject statusMagic;
	public UILabel txtCoin;
	public UILabel txtGem;
	public GameObject objBtShoot;
	public GameObject objBtGain;
	public GameObject objBtMount;
	public GameObject objBtJump;
	public UISprite imgSummon;
	public UISprite imgDismount;
	public UISprite bossHealthBack;
	public UISprite bossHealthFore;
	public GameObject btPause;
	public GameObject shortPackage;
	public GameObject buttonMask;
    public UISprite imgPackage;
	public Transform btDismountTr;
	public GameObject objPlayerStatus;
	public UISprite imgHealth;
	public UISprite imgHealthBack;
	public UISprite imgHealthContainer;
	public UISprite imgFood;
	public UISprite imgFoodBack;
	public UISprite imgFoodContainer;
	public GameObject testView;
	public GameObject money;
	public GameObject buttons;
	
	public UIInput uiInput;
	
	/// <summary>
	/// Index of the selected quick bar slot, or -1 when none is selected.
	/// </summary>
	public int currentSelect = -1;
	
	public static NewUIPlaying _instance;
	/// <summary>
	/// Counts ShowUIPackage calls; the third call requests an ad and resets it to 0.
	/// </summary>
	public static int ADNumbers =0; 
	private void Start()
	{
		_instance=this;
		
		// Hooked to onChange, so the name is saved on every edit, not only on submit.
		uiInput.onChange.Add(new EventDelegate(OnInputFinished));
	}
	
	public void WorldName()
	{
	}
	
	public void ClearMissionHint()
	{
		missionHint.enabled = false;
	}
	
	public NewUIItemPackageEntry GetItemEntry(int itemID)
	{
		// Only the first six package slots appear in the quick bar, and slot i maps to
		// itemEntrys[i]; slots that are null or hold a negative id are skipped.
		for(int i=0; i< 6 ; i++)
		{
			ItemPackageEntry entry=itemPackage.GetItemPackageEntry(i);
			if(entry != null && entry.id >= 0)
			{
				if(entry.id==itemID)
				{
					return itemEntrys[i];
				}
			}
		}
		return null;
	}
	// index of the selected short package entry
	public int IsCurrentSelected(){
		
		for(int i=0;i<6;i++){
			
			if(itemEntrys[i].IsSelected()){
				return i;
			}
		}
		
		// When no slot reports being selected, 0 is returned.
		return 0;
	}
	
	// slot holding the item or the first empty slot
	public int IsEmptyPack(int id){
		// Reads the world's package directly and returns the first slot that either holds the id
		// or is empty (-1): for ids [5,-1,7] and id 7 it returns 1.
		for(int i=0;i<6;i++){
			if(World.instance.itemPackage.itemEntrys[i].id == id)
			{
				return i;
			}
			
			if(World.instance.itemPackage.itemEntrys[i].id == -1)
			{
				return i;
			}
		}
		// Reached only when all six slots hold other items.
		return 77;
	}
	
	public bool GetItemEntry2(int itemID)
	{
		for(int i=0; i< 6 ; i++)
		{
			ItemPackageEntry entry=itemPackage.GetItemPackageEntry(i);
			if(entry != null && entry.id >= 0)
			{
				if(entry.id==itemID)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public override void Hide ()
	{
		// The joystick and player are stopped so no movement goes on while the HUD is hidden;
		// camera control and any pending item drop are ended as well.
		joyStick.Hide();
		World.instance.player.StopMove();
		base.Hide();
		CameraController.instance.enabled=false;
		World.instance.CancelDropItem();
		if(World.instance.isTutorial)
			NGUITools.SetActive(TutorialManager.instance.btSkip, false);
	}
	
	public void HideDropPercentage()
	{
		dropPercentageMask.enabled=false;
	}
	
	public void HideShortPackage()
	{
		NGUITools.SetActive(shortPackage,false);
	}
	
	public void InitialItemPackage()
	{
		itemPackage = World.instance.itemPackage;
	}
	
	private void RefreshButtonState()
	{
		// A usable button gets white normal and hover colours with grey when pressed; an unusable
		// one gets grey with dark grey when pressed, applied at once through UpdateColor.
		if(World.instance.player.skillManager.CanUseShootMagic())
		{
			btShoot.defaultColor = Color.white;
			btShoot.hover = Color.white;
			btShoot.pressed = Color.grey;
			btShoot.UpdateColor(true, true);
		}
		else
		{
			btShoot.defaultColor = Color.grey;
			btShoot.hover = Color.grey;
			btShoot.pressed = new Color(0.25f,0.25f,0.25f,1.0f);
			btShoot.UpdateColor(true, true);
		}
		
		if(World.instance.player.skillManager.CanUseGainMagic())
		{
			btGain.defaultColor = Color.white;
			btGain.hover = Color.white;
			btGain.pressed = Color.grey;
			btGain.UpdateColor(true, true);
		}
		else
		{
			btGain.defaultColor = Color.grey;
			btGain.hover = Color.grey;
			btGain.pressed = new Color(0.25f,0.25f,0.25f,1.0f);
			btGain.UpdateColor(true, true);
		}
		
		// Filled from the mount button object when not assigned.
		if(btMountGroup == null || btMountGroup.Length == 0)
			btMountGroup=objBtMount.GetComponents<UIButton>();

		// Mount buttons look usable only outside a boss stage, when the skill allows mounting and
		// a tamed entity is selected (index >= 0).
		if(!World.instance.isInBossStage && World.instance.player.skillManager.CanUseMount() && World.instance.tamedEntityManager.selectedEntity >=0 )
		{
			foreach(UIButton btn in btMountGroup)
			{
				btn.defaultColor = Color.white;
				btn.hover = Color.white;
				btn.pressed = Color.grey;
				btn.UpdateColor(true, true);
			}
		}
		else
		{
			foreach(UIButton btn in btMountGroup)
			{
				btn.defaultColor = Color.grey;
				btn.hover = Color.grey;
				btn.pressed = new Color(0.25f,0.25f,0.25f,1.0f);
				btn.UpdateColor(true, true);
			}
		}
	}
	
	// 魔法按钮
	public void RefreshMagicButton()
	{
		// A cooldown ratio of 1 or more means ready. Otherwise the mask covers the remaining part,
		// so a ratio of 0.25 gives a fill of 0.75. isEnabled is only written when it changes.
		float f = World.instance.player.handHolder.MagicCoolTimeRatio;
		if(f >= 1.0f)
		{
			if(!btShoot.isEnabled)
				btShoot.isEnabled = true;
			btShootMask.fillAmount = 0;
			btShootMask.enabled = false;
		}
		else
		{
			if(btShoot.isEnabled)
				btShoot.isEnabled = false;
			btShootMask.enabled = true;
			btShootMask.fillAmount = 1.0f - f;
		}
		
		f = World.instance.player.handHolder.GainCoolTimeRatio;
		if(f >= 1.0f)
		{
			if(!btGain.isEnabled)
				btGain.isEnabled = true;
			btGainMask.fillAmount = 0;
			btGainMask.enabled = false;
		}
		else
		{
			if(btGain.isEnabled)
				btGain.isEnabled = false;
			btGainMask.enabled = true;
			btGainMask.fillAmount = 1.0f - f;
		}
	}
	
	public void RefreshMoney()
	{
		txtCoin.text = GlobalData.coins.ToString();
		txtGem.text = GlobalData.gems.ToString();
	}
	
	public void RefreshPanel()
	{
		uiPanel.RebuildAllDrawCalls();
	}
	
	// 刷新快捷背包
	public void RefreshShortPackage()
	{
		for(int i=0;i<6;i++)
		{
			ItemPackageEntry entry=itemPackage.GetItemPackageEntry(i);
			// A slot is hidden when it is empty (null or negative id) or when its item has no icon
			// sprite name.
			if(entry == null || entry.id < 0)
			{
				itemEntrys[i].Hide();
			}
			else if(!string.IsNullOrEmpty(UIItemIconFactory.instance.spriteNames[entry.id]))
			{
				itemEntrys[i].Show();
				itemEntrys[i].txtNum.text=entry.count.ToString();
				itemEntrys[i].imgBt.spriteName=UIItemIconFactory.instance.spriteNames[entry.id];
				if(itemEntrys[i].durabilityBar != null)
				{
					// The durability bar appears only for items that have durability and are worn:
					// 30 of 60 shows 0.5, while full or non-durable items hide it.
					if(entry.maxDurability > 0 && entry.maxDurability != entry.durability)
					{
						itemEntrys[i].durabilityBar.Show();
						itemEntrys[i].durabilityBar.SetDurability((float)entry.durability/entry.maxDurability);
					}
					else
					{
						itemEntrys[i].durabilityBar.Hide();
					}
				}
			}
			else
			{
				itemEntrys[i].Hide();
			}
		}
	}
	
	private void ResetDropPercentagePosition(Vector3 position)
	{
		dropPercentageMask.transform.localPosition=position;
	}
	
	// 重置魔法按妞
	private void ResetMagicButtons()
	{
		bool hasUnlockedShootMagic = false;
		bool hasUnlockedGainMagic = false;
		// Icons 1 to 3 match the current shoot and gain magic types, and icon 0 shows when the
		// type matches none of them; both arrays need at least four entries.
		for(int i = 1; i < 4; i++)
		{
			imgShootMagic[i].enabled = (i == (int)World.instance.player.skillManager.magicType);
			if(imgShootMagic[i].enabled)
				hasUnlockedShootMagic = true;
			imgGainMagic[i].enabled = (i == (int)World.instance.player.skillManager.gainType);
			if(imgGainMagic[i].enabled)
				hasUnlockedGainMagic = true;
		}
		imgShootMagic[0].enabled = !hasUnlockedShootMagic;
		imgGainMagic[0].enabled = !hasUnlockedGainMagic;
	}
	
	public void ResetSelectItem()
	{
		// Clears the selection without a click sound and cancels any pending item drop.
		SetSelect(currentSelect,false);
		World.instance.CancelDropItem();
	}
	
	public void SetBossHealth(float ratio)
	{
		bossHealthFore.fillAmount = ratio;
	}
	
	public void SetBossHealthVisibility(bool visible)
	{
		bossHealthFore.enabled = visible;
		bossHealthBack.enabled = visible;
	}
	
	public enum MountState
	{
		Summon,
		Dismount,
	}
	
	public void SetMountButton(MountState state)
	{
		if(state == MountState.Summon)
		{
			imgSummon.enabled = true;
			imgDismount.enabled = false;
		}
		else
		{
			imgSummon.enabled = false;
			imgDismount.enabled = true;
		}
	}
	
	/// <summary>
	/// The world is told of the new index first. A negative index unselects every slot; otherwise
	/// the drop percentage mask moves onto the new slot and the previous slot is unselected.
	/// </summary>
	public void SetSelect(int index,bool playSound=true)
	{
		if(playSound)
			AudioManager.instance.PlayButtonSound();
		World.instance.OnSetItemSelect(index);
		if(index < 0)
		{
			currentSelect = index;
			for(int i=0;i<itemEntrys.Length;i++)
			{
				itemEntrys[i].SetUnselected();
			}
		}
		else
		{
			ResetDropPercentagePosition(itemEntrys[index].transform.localPosition);
			if(index < itemEntrys.Length && index >=0)
			{
				if(currentSelect >= 0)
					itemEntrys[currentSelect].SetUnselected();
				currentSelect = index;
				itemEntrys[index].SetSelected();
			}
		}
	}
	
	public override void Show ()
	{
		// The package is cached before RefreshShortPackage, which reads it.
		itemPackage = World.instance.itemPackage;
		base.Show();
		if(!World.instance.isTutorial)
		{
			// The button mask stays active during the tutorial.
			buttonMask.active = false;
		}
		RefreshShortPackage();
		CameraController.instance.enabled=true;
		joyStick.Show();
		RefreshMagicButton();
		RefreshMoney();
		GameSceneController.instance.adDisplayManager.ShowFullScreenAd(false);
	
		RefreshButtonState();
		ResetMagicButtons();
		
		// The village name is stored per world under a key built from the world id, with a default
		// text when none is saved.
		string tempName =PlayerPrefs.GetString("VILLAGE_G"+ GlobalData.worldID,"Your Village Name.");
		Debug.Log("temp name is=============="+tempName);
		
		uiInput.value = tempName;
	}
	
	public void OnInputFinished ()
	{
		WorldInfo curInfo=WorldInfoManager.GetCurWorldInfo(GlobalData.worldID);
		
		if(curInfo != null)
		{
			// The stored name is emptied and refilled in place, then both player prefs and the
			// world data are saved; nothing is saved when the world has no info.
			curInfo.name.Length = 0;
			curInfo.name.Append(uiInput.value);
		
			PlayerPrefs.SetString("VILLAGE_G"+GlobalData.worldID, uiInput.value);
			
			WorldInfoManager.SaveWorldData();
		}
	}
	
	public void ShowDropPercentage(float fillAmount)
	{
		dropPercentageMask.enabled=true;
		dropPercentageMask.fillAmount=fillAmount;
	}
	
	public void ShowFood()
	{
		objPlayerStatus.active = true;
		NGUITools.SetActive(statusFood, true);
	}
	
	public void ShowHealth()
	{
		objPlayerStatus.active = true;
		NGUITools.SetActive(statusHealth, true);
	}
	
	public void ShowInAppPurchaseCoin()
	{
		GameSceneController.instance.uiInAppPurchase.Show(MoneyType.Coin, RefreshMoney);
		Platform.FlurryPurchaseJump((int)JumpType.Coin);
	}
	
	public void ShowInAppPurchaseGem()
	{
		GameSceneController.instance.uiInAppPurchase.Show(MoneyType.Gem, RefreshMoney);
		Platform.FlurryPurchaseJump((int)JumpType.Gem);
	}
	
	public void ShowJumpButton()
	{
        NGUITools.SetActive(objBtJump, true);
	}
	
	public void ShowMissionHint()
	{
		// 如果主任务可以领取奖励就显示红色感叹号
		if(MissionController.instance.HasNotClaimed() && !GameSceneController.instance.uiPause.gameObject.active)
		{
			// The tween restarts from the beginning each time, and the hint stays off while the
			// pause screen is active.
			missionHint.enabled = true;
			missionHintTweener.ResetToBeginning();
			missionHintTweener.PlayForward();
		}
	}
	
	public void ShowMountButton()
	{
		NGUITools.SetActive(objBtMount, true);
		// The parent buttons object is switched on too if it was off.
		if (!buttons.activeSelf)
		{
			buttons.SetActive(true);
		}
	}
	
	public void ShowShortPackage()
	{
		NGUITools.SetActive(shortPackage, true);
		RefreshShortPackage();
	}
	
	public void ShowUIPackage()
	{ 
			// The third call requests an ad and sets the HomeKey flag before the package screen
			// opens.
			ADNumbers ++;
			if(ADNumbers == 3)
			{
				ADNumbers = 0;
				RiseSdk.Instance.ShowAd("custom");
				HomeKey.handAd=true;
			}
		Hide();
		GameSceneController.instance.uiPackage.Show();
	}
}
