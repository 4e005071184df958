/*
 * Each test drives the game HUD, status panels, crafting tab, package and store, then checks
 * widget state or the text of the printed screen. Some steps call methods directly. Others go
 * through the scene's typed commands, the same path the console host uses. Static data lives
 * outside any one scene: GlobalData, the ad counter, PlayerPrefs and worlds.txt. The constructor
 * clears part of it, so results do not depend on the order in which tests run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// 每个测试用 example 的 Scene 搭新场景, 并复原静态的游戏数据
public class GameTests
{
	readonly Scene s = new Scene();
	readonly ItemPackage pack;
	readonly NewUIPlaying hud;
	readonly NewUITabCrafting tab;
	/// <summary>
	/// Field initializers run in declaration order, so this reads the controller instance only
	/// after the new scene above has been built.
	/// </summary>
	readonly NewUIInAppPurchase store = GameSceneController.instance.uiInAppPurchase;

	public GameTests()
	{
		// The chained assignment zeroes all four statics at once. ADNumbers is the counter behind
		// the every-third-opening ad check.
		GlobalData.coins = GlobalData.gems = GlobalData.worldID = NewUIPlaying.ADNumbers = 0;
		// Other tests unlock drawing 0, so it is locked again here.
		GlobalData.drawingArray[0].unlocked = false;
		pack = s.world.itemPackage;
		hud = s.hud;
		tab = s.crafting;
	}

	NewUIItemCraftEntry Row(int i) { return tab.uiItemCraftEntrys[i]; }

	/// <summary>
	/// Gives the names of the rows that are active, in list order, which is the order the crafting
	/// tab chose.
	/// </summary>
	string[] Listed() { return tab.uiItemCraftEntrys.Where(r => r.gameObject.activeSelf).Select(r => r.txtName.text).ToArray(); }

	[Fact]
	public void ShowFillsHotbarMoneyMagicMountAndVillageName()
	{
		PlayerPrefs.SetString("VILLAGE_G0", "Oak Town");
		s.world.player.skillManager.magicType = MagicType.Ice;
		s.world.player.skillManager.canMount = true;
		s.world.tamedEntityManager.selectedEntity = 0;
		// These commands go through the same text path the console host uses. The durability of 4
		// out of 10 shows up below as fill=0.4.
		foreach (string command in new[] { "World itemPackage.AddItem 4 1", "World itemPackage.itemEntrys.0.maxDurability 10", "World itemPackage.itemEntrys.0.durability 4", "GlobalData coins 7", "NewUIPlaying Show" })
			s.Run(command);
		string screen = s.Screen();
		// The magic icons are picked by enum value: Ice is 2, giving imgShootMagic2, and the unset
		// gain type None is 0, giving imgGainMagic0. The village name is read from the key for
		// world 0.
		foreach (string line in new[] { "itemEntrys0/txtNum \"1\"", "itemEntrys0/imgBt sprite=pickaxe", "itemEntrys0/durabilityBar/bar sprite= fill=0.4", "txtCoin \"7\"", "imgShootMagic2", "imgGainMagic0", "uiInput \"Oak Town\"" })
			Assert.Contains("NewUIPlaying/" + line, screen);
		// Only one item was added, so no second hotbar slot is printed.
		Assert.DoesNotContain("itemEntrys1", screen);
		Assert.DoesNotContain("imgShootMagic0", screen);
		// canMount is true, so the whole mount group is drawn white.
		Assert.All(hud.btMountGroup, b => Assert.Equal(Color.white, b.defaultColor));
		Assert.True(hud.joyStick.gameObject.activeSelf && CameraController.instance.enabled);
	}

	[Fact]
	public void HideStopsPlayerCameraDropAndTutorialSkip()
	{
		s.world.isTutorial = s.world.player.isMoving = true;
		hud.ShowDropPercentage(0.5f);
		hud.Hide();
		Assert.False(hud.joyStick.gameObject.activeSelf || s.world.player.isMoving || CameraController.instance.enabled);
		// isTutorial was set, so Hide also hides the tutorial skip button.
		Assert.False(hud.dropPercentageMask.enabled || TutorialManager.instance.btSkip.activeSelf);
	}

	[Fact]
	public void HotbarSelectsSlotsAndAnswersFromPackage()
	{
		pack.AddItem(0, 3);
		pack.AddItem(1, 2);
		hud.Show();
		hud.SetSelect(1);
		Assert.Equal(1, hud.IsCurrentSelected());
		// Slot 0 holds an item and slot 5 does not.
		Assert.True(hud.GetItemEntry2(0) && !hud.GetItemEntry2(5));
		// With slots 0 and 1 filled, asking from slot 5 gives 2.
		Assert.Equal(2, hud.IsEmptyPack(5));
		s.world.player.handHolder.item = null;
		// The hand was cleared, so this puts back the item from the slot that is still selected
		// (slot 1).
		hud.ResetSelectItem();
		Assert.Same(pack.itemEntrys[1], s.world.player.handHolder.item);
		// An index of -1 clears every slot's highlight and leaves the hand empty.
		hud.SetSelect(-1);
		Assert.DoesNotContain(hud.itemEntrys, e => e.IsSelected());
		Assert.Null(s.world.player.handHolder.item);
		hud.HideShortPackage();
		Assert.False(hud.shortPackage.activeSelf);
	}

	[Fact]
	public void DropPercentageShowsAndHides()
	{
		hud.ShowDropPercentage(0.3f);
		Assert.True(hud.dropPercentageMask.enabled && hud.dropPercentageMask.fillAmount == 0.3f);
		hud.HideDropPercentage();
		Assert.False(hud.dropPercentageMask.enabled);
	}

	[Fact]
	public void TypedVillageNameIsSavedAndShownNextTime()
	{
		string file = Path.Combine(Application.persistentDataPath, "worlds.txt");
		// The file is deleted first so the check below sees only what this test wrote.
		File.Delete(file);
		hud.Show();
		s.Run("NewUIPlaying uiInput.value Stone Bay");
		// Each saved line is the world ID, a tab, then the name.
		Assert.Contains("0\tStone Bay", File.ReadAllLines(file));
		// A fresh scene in the same process has to show the saved name when its HUD opens.
		var next = new Scene();
		next.hud.Show();
		Assert.Equal("Stone Bay", next.hud.uiInput.value);
	}

	[Fact]
	public void VillageNameWithNoCurrentWorldIsNotSaved()
	{
		GlobalData.worldID = 404;
		hud.uiInput.value = "Nowhere";
		// Setting the value for a world ID with no world must not write its key, so the default
		// "none" comes back.
		Assert.Equal("none", PlayerPrefs.GetString("VILLAGE_G404", "none"));
	}

	[Fact]
	public void StoreOpensGemPageAndRefreshesMoneyOnClose()
	{
		hud.ShowInAppPurchaseGem();
		Assert.True(store.gemPage.activeSelf && !store.coinPage.activeSelf);
		GlobalData.gems = 9;
		// Closing the store refreshes the HUD money labels, so the gem count of 9 appears.
		store.Hide();
		Assert.Equal("9", hud.txtGem.text);
	}

	[Fact]
	public void PackageOpensInPlaceOfHudWithAdEveryThirdTime()
	{
		HomeKey.handAd = false;
		// Opening the package replaces the HUD, and closing it brings the HUD back.
		hud.ShowUIPackage();
		Assert.False(hud.gameObject.activeSelf);
		Assert.True(s.package.gameObject.activeSelf && tab.gameObject.activeSelf);
		s.package.Hide();
		Assert.True(hud.gameObject.activeSelf);
		hud.ShowUIPackage();
		// The counter starts at 0, so the second opening asks for no ad and the third one does.
		Assert.False(HomeKey.handAd);
		hud.ShowUIPackage();
		Assert.True(HomeKey.handAd);
	}

	[Fact]
	public void MagicButtonsShowCoolDownAndGreyWhenUnusable()
	{
		s.world.player.skillManager.gainType = MagicType.Fire;
		s.world.player.handHolder.MagicCoolTimeRatio = 0.25f;
		hud.Show();
		// The shoot type is still None, so the shoot button is disabled. The gain type is set and
		// its ratio is 1, so no gain mask shows.
		Assert.False(hud.btShoot.isEnabled || hud.btGainMask.enabled);
		// The mask fills by 1 minus the cooldown ratio: 1 − 0.25 = 0.75.
		Assert.Equal(0.75f, hud.btShootMask.fillAmount);
		// The shoot button is grey because it cannot be used; the gain button stays white.
		Assert.Equal(new[] { Color.grey, Color.white }, new[] { hud.btShoot.defaultColor, hud.btGain.defaultColor });
	}

	[Fact]
	public void BossHealthBarFillsAndHides()
	{
		hud.SetBossHealthVisibility(true);
		hud.SetBossHealth(0.6f);
		Assert.Equal(0.6f, hud.bossHealthFore.fillAmount);
		hud.SetBossHealthVisibility(false);
		Assert.False(hud.bossHealthFore.enabled || hud.bossHealthBack.enabled);
	}

	[Fact]
	public void MountButtonSwapsIconsAndShows()
	{
		// The group is hidden first, so the check can prove that showing the mount button turns
		// the group back on.
		hud.buttons.SetActive(false);
		hud.ShowMountButton();
		hud.SetMountButton(NewUIPlaying.MountState.Dismount);
		Assert.True(hud.objBtMount.activeSelf && hud.buttons.activeSelf);
		Assert.True(hud.imgDismount.enabled && !hud.imgSummon.enabled);
	}

	[Fact]
	public void MissionHintShowsOnlyWithUnclaimedRewardAndNoPause()
	{
		MissionController.instance.mainMissionFinished = true;
		// A finished, unclaimed mission still gets no hint while the pause screen is open.
		s.game.uiPause.Show();
		hud.ShowMissionHint();
		Assert.False(hud.missionHint.enabled);
		s.game.uiPause.Hide();
		hud.ShowMissionHint();
		Assert.True(hud.missionHint.enabled);
		hud.ClearMissionHint();
		Assert.False(hud.missionHint.enabled);
	}

	[Fact]
	public void HealthFoodAndJumpButtonComeIn()
	{
		hud.ShowHealth();
		hud.ShowFood();
		hud.ShowJumpButton();
		Assert.True(hud.objPlayerStatus.activeSelf && hud.statusHealth.activeSelf && hud.statusFood.activeSelf && hud.objBtJump.activeSelf);
	}

	[Fact]
	public void StatusBarsFillOnBothPanelsAndOxygenShowsBelowMaximum()
	{
		// Each level fills its bar as a share of 20: health 10 gives 0.5, defense 5 gives 0.25,
		// food 15 gives 0.75, and magic 2 gives 0.1. Health 10 also shows the text "50".
		s.status.SetHealthLevel(10);
		s.status.SetDefenseLevel(5);
		s.status.SetFoodLevel(15);
		s.status.SetMagic(2);
		s.status.SetExp(3, 0.7f);
		// Oxygen at the maximum of 20 hides both oxygen images; 5 is below the maximum and shows
		// them.
		s.status.SetOxygen(20);
		Assert.False(s.status.oxygenLevel.enabled || s.status.oxygenBack.enabled);
		s.status.SetOxygen(5);
		Assert.True(s.status.oxygenLevel.enabled && s.status.oxygenBack.enabled);
		// The extra panel has to mirror every value set on the main one.
		foreach (NewUIPlayerStatus p in new[] { s.status, s.status.extraPlayerStatus })
		{
			Assert.Equal(new[] { "50", "3" }, new[] { p.HealthValue.text, p.expValue.text });
			Assert.Equal(new[] { 0.5f, 0.25f, 0.75f, 0.1f, 0.7f }, new[] { p.healthLevel, p.defenseLevel, p.foodLevel, p.magicValue, p.expLevel }.Select(x => x.fillAmount));
		}
	}

	[Fact]
	public void CraftingListShowsCraftableFirstWithCounts()
	{
		GlobalData.drawingArray[0].unlocked = true;
		pack.AddItem(2, 3);
		pack.AddItem(1, 4);
		s.package.Show();
		// The unlocked Sword can be made from the three of item 2, so it is listed ahead of Stick,
		// which lacks its materials and is masked.
		Assert.Equal(new[] { "Sword", "Stick" }, Listed());
		Assert.Equal(new[] { "2", "sword" }, new[] { Row(0).txtNum.text, Row(0).imgIcon.spriteName });
		Assert.True(Row(1).imgMask.enabled && !Row(0).imgMask.enabled);
		// Opening the package leaves no row selected.
		Assert.False(Row(0).IsSelected() || Row(1).IsSelected());
		Assert.Same(Row(1), tab.GetCraftEntry(2));
	}

	[Fact]
	public void CraftingListFiltersByTableAndTab()
	{
		// At a crafting table all three recipes are listed. The tabs below narrow the list to a
		// subset of them.
		tab.isInCraftingTable = true;
		s.package.Show();
		Assert.Equal(new[] { "Stick", "Pickaxe", "Sword" }, Listed());
		tab.uiTabItemListHolder.SetSelect(2);
		Assert.Equal(new[] { "Pickaxe", "Sword" }, Listed());
		Assert.True(tab.uiTabItemListHolder.tabs[2].IsSelected() && !tab.uiTabItemListHolder.tabs[0].IsSelected());
		tab.uiTabItemListHolder.SetSelect(1);
		Assert.Equal(new[] { "Stick" }, Listed());
	}

	[Fact]
	public void TappingRowShowsMaterialsResultAndBook()
	{
		pack.AddItem(1, 5);
		s.package.Show();
		// The tap goes through the typed command to the row button's click handler.
		s.Run("uiTabCrafting uiItemCraftEntrys.1.imgBt.gameObject.OnClick");
		Assert.True(Row(1).IsSelected());
		// Each material shows as have/need: none of the first and 5 of the 2 needed of the second.
		Assert.Equal(new[] { "0/1", "5/2" }, tab.txtMaterialNums.Take(2).Select(t => t.text));
		// The third material slot stays hidden. With the first material missing, the craft button
		// stays hidden too.
		Assert.False(tab.imgMaterialIcons[2].enabled || tab.imgCraft.enabled);
		Assert.Equal(new[] { "sword", "x1", "Hits harder than a hand." }, new[] { tab.imgResult.spriteName, tab.resultTimes.text, tab.craftDescription.text });
		Assert.True(tab.imgBook.enabled);
	}

	[Fact]
	public void CraftTakesMaterialsAndAddsResultOnlyWhenEnough()
	{
		pack.AddItem(0, 1);
		s.package.Show();
		// Nothing is selected yet, so crafting changes nothing.
		tab.CraftCompound();
		Assert.Equal(1, pack.GetItemCount(0));
		Row(0).imgBt.GetComponent<UICompoundSelectButtonEvent>().OnClick();
		tab.CraftCompound();
		// One craft spends the single item 0 and adds one item 2, taking the count from 3 to 4.
		Assert.Equal(new[] { 0, 4 }, new[] { pack.GetItemCount(0), pack.GetItemCount(2) });
		Assert.Equal(new[] { "0/1", "0" }, new[] { tab.txtMaterialNums[0].text, Row(0).txtNum.text });
		// Crafting again with no material left leaves the count at 4.
		tab.CraftCompound();
		Assert.Equal(4, pack.GetItemCount(2));
	}

	[Fact]
	public void LockedRecipeBuysDrawingWithCoinsElseOpensStore()
	{
		GlobalData.coins = 49;
		s.package.Show();
		tab.SetSelectItem(Row(1));
		// Row 1 is the locked recipe here, so crafting it asks to buy the drawing at a price of
		// 50.
		tab.CraftCompound();
		Assert.Equal("50", s.confirmation.txtPrice.text);
		s.confirmation.OnOK();
		// 49 coins is short of 50, so confirming opens the store on its coin page and leaves the
		// drawing locked.
		Assert.True(store.coinPage.activeSelf && store.gameObject.activeSelf && !GlobalData.drawingArray[0].unlocked);
		GlobalData.coins = 60;
		tab.CraftCompound();
		s.confirmation.OnOK();
		// With 60 coins, confirming pays 50 and leaves 10. The drawing unlocks and the craft
		// button shows.
		Assert.Equal(10, GlobalData.coins);
		Assert.True(GlobalData.drawingArray[0].unlocked && tab.imgCraft.enabled);
	}

	[Fact]
	public void ConverterCountsTypesAndSorts()
	{
		Compound stick = CompundTable.GetCompund(0), sword = CompundTable.GetCompund(3);
		pack.AddItem(2, 3);
		pack.AddItem(1, 7);
		// Three of item 2 are counted as three possible Sword conversions.
		Assert.Equal(3, s.world.itemConverter.GetCanConvertCompoundCount(sword));
		Assert.Equal((int)ItemConverter.ConvertType.DrawingLocked, s.world.itemConverter.GetConvertType(sword, false));
		Assert.Equal((int)ItemConverter.ConvertType.MaterialShort, s.world.itemConverter.GetConvertType(stick, false));
		sword.UnlockDrawing();
		Compound[] list = { stick, CompundTable.GetCompund(1), sword };
		s.world.itemConverter.SortCompounds(list);
		// After the Sword drawing is unlocked, the sort puts Stick, which lacks its materials,
		// last.
		Assert.Equal(new[] { 1, 3, 0 }, list.Select(c => c.id));
	}

	[Fact]
	public void PackageStacksOnSameItemElseFirstEmptyAndEmptiesTakenSlot()
	{
		pack.AddItem(0, 2);
		pack.AddItem(1, 1);
		// An item already in the package stacks in its own slot: 2 + 3 = 5 in slot 0.
		pack.AddItem(0, 3);
		Assert.Equal(5, pack.itemEntrys[0].count);
		pack.TakeItem(0, 5);
		// Taking all 5 empties slot 0, so the new item goes there rather than into the next free
		// slot.
		pack.AddItem(3, 1);
		Assert.Equal(3, pack.itemEntrys[0].id);
		Assert.Equal(1, pack.GetItemCount(1));
	}
}
