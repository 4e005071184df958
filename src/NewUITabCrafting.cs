/*
 * Fills the crafting tab with one row per available compound, filtered by the selected item-type
 * tab and by whether the player is at a crafting table, and shows the chosen compound's materials
 * and result. Rows are created once and then rebound on each refresh: itemIdList and
 * itemConvertTypeList hold the compound id and convert state of each visible row, and
 * itemListSelect holds the chosen row. Crafting goes through the world's item converter, and a
 * compound with a locked drawing offers a purchase whose confirmation unlocks it. Show must run
 * before any tab change, since it sets the converter and creates the rows.
 */
using UnityEngine;

public class NewUITabCrafting : NewUITabBase
{
	public NewUIPackage uiPackage;
	public ItemConverter itemConverter;
	public NewUITabHolder uiTabItemListHolder;
	public UIScrollView itemList;
	public Transform itemFirstPos;
	public float itemRelativeHeight = 0.168f;
	public float itemListOffset;

	public GameObject prefabItemList;
	public NewUIItemCraftEntry[] uiItemCraftEntrys;
	public int itemListSelect = -1;
	public UISprite[] imgMaterialIcons;
	public UILabel[] txtMaterialNums;
	public UISprite imgResult;
	public UILabel resultTimes;
	public string[] numberSpriteNames;
	public UISprite imgBook;
	public UISprite imgCraft;
	public UILabel craftDescription;

	public int[] itemIdList;
	public int[] itemConvertTypeList;
	public int currentItemListTabIndex;
	public bool isInCraftingTable;
	
	private Compound[] allCompounds;
	private Compound[] currentCompounds;
	private int currentCompoundsCount;
	public GameObject buttonMask;
	public UISprite imgCrafting;
	public UISprite imgCraftingTitle;
	private bool hasInstanceItem=false;
	
	protected void Awake()
	{
		// Tab changes in the item list holder call OnChangeItemListTab.
		uiTabItemListHolder.eventChangeTab=OnChangeItemListTab;
	}
	
	// 合成物品
	public void CraftCompound()
	{
		AudioManager.instance.PlayButtonSound();
		if(itemListSelect >= 0)
		{
			// itemIdList holds compound ids, not item ids, indexed by row.
			int compoundId=itemIdList[itemListSelect];
			
			 Compound compound = CompundTable.GetCompund(compoundId);
			if(itemConvertTypeList[itemListSelect] == (int)ItemConverter.ConvertType.CraftOK)
			{
				// After crafting, the list is refreshed without sorting so the selected row keeps
				// its place, and selecting it again updates the material counts.
				itemConverter.Convert(compound);
				RefreshItemList(false);
				ResetItemListActive();
				SetItemListSelect(itemListSelect);
			}
			else if(!compound.IsDrawingOK() && compound.drawingID >= 0)
			{
				CompoundDrawing drawing = GlobalData.drawingArray[compound.drawingID];
				GameSceneController.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_buy_drawing"],drawing.price,drawing.moneyType,UnlockCurrentSelectCompound,JumpType.Drawing);
			}
			
		}
	}
	
	public NewUIItemCraftEntry GetCraftEntry(int craftID)
	{
		for(int i=0;i<uiItemCraftEntrys.Length;i++)
		{
			// Matches on the item the compound produces, not on the compound id.
			if(CompundTable.GetCompund(itemIdList[i]).itemTo == craftID)
			{
				return uiItemCraftEntrys[i];
			}
		}
		return null;
	}
	
	// 实例化物品栏
	public override void InstanceItems()
	{
		// Runs once per instance. A row is created for every available compound, spaced
		// itemListOffset apart from itemFirstPos, and each icon gets a listener that points back
		// to this tab.
		if(uiPackage.itemPackage != null && !hasInstanceItem)
		{
			hasInstanceItem = true;
			uiItemCraftEntrys=new NewUIItemCraftEntry[CompundTable.GetAvailableCount()];
			itemIdList = new int[CompundTable.GetAvailableCount()];
			itemConvertTypeList = new int[itemIdList.Length];

			for(int i=0;i<uiItemCraftEntrys.Length;i++)
			{
	
				GameObject obj = NGUITools.AddChild(itemList.gameObject,prefabItemList);
				obj.transform.localPosition=itemFirstPos.localPosition+new Vector3(0,itemListOffset*i,0);
				NewUIItemCraftEntry entry=obj.GetComponent<NewUIItemCraftEntry>();
				UICompoundSelectButtonEvent eventListener = entry.imgBt.gameObject.AddComponent("UICompoundSelectButtonEvent") as UICompoundSelectButtonEvent;
				eventListener.uiTabCrafting = this;
				uiItemCraftEntrys[i]=entry;
			}
		}
	}
	
	// 当改变物品栏界面的Tab时
	private void OnChangeItemListTab(int fromIndex, int toIndex)
	{
		// Clearing currentCompounds makes RefreshItemList rebuild its buffer; the selection is
		// then cleared and the list scrolled back.
		currentCompounds=null;
		currentItemListTabIndex=toIndex;
		RefreshItemList(false);
		ResetItemListActive();
		SetItemListSelect(-1);
		itemList.ResetPosition();
	}
	
	private void RefreshItemList(bool isSort)
	{
		// allCompounds is copied from the table once; sorting with isSort reorders it in place,
		// and that order persists.
		if(allCompounds == null)
		{
			allCompounds=new Compound[CompundTable.availableCompounds.Count];
			for(int i=0;i<allCompounds.Length;i++)
			{
				allCompounds[i]=CompundTable.availableCompounds[i];
			}
		}
		if(isSort)
		{
			itemConverter.SortCompounds(allCompounds);
		}
		if(currentCompounds == null)
			currentCompounds=new Compound[allCompounds.Length];
		currentCompoundsCount=0;
		
		for(int i=0;i<allCompounds.Length;i++)
		{
			Compound compound=allCompounds[i];
			// Furnace and oven recipes never appear here, and crafting table recipes appear only
			// when isInCraftingTable is set.
			if(compound.needFurnance || compound.needOven)
			{
				continue;
			}
			if(compound.needCraftingTable && !isInCraftingTable)
			{
				continue;
			}
			int itemType=(int)Item.itemPropertyList[compound.itemTo].itemType;
			// Types above Tool move down one, so Tool and the type after it share a tab; tab 0
			// lists everything and tab n lists adjusted type n-1.
			if(itemType > (int)Item.ItemType.Tool)
			{
				itemType --;
			}
			if(currentItemListTabIndex == 0 || itemType == currentItemListTabIndex -1)
			{
				currentCompounds[currentCompoundsCount ++]=compound;
			}
		}
		
		// Only rows below currentCompoundsCount are rebound, and ResetItemListActive hides the
		// rest. The count shown is the number of possible crafts times the yield of each, so 3
		// crafts of 4 gives 12.
		for(int i=0;i<uiItemCraftEntrys.Length;i++)
		{
			if(i < currentCompoundsCount)
			{
				Compound compound=currentCompounds[i];
				int itemId=compound.itemTo;
				itemIdList[i]=compound.id;
				itemConvertTypeList[i]=itemConverter.GetConvertType(compound, false);
				uiItemCraftEntrys[i].imgIcon.spriteName = UIItemIconFactory.instance.spriteNames[itemId];
				uiItemCraftEntrys[i].txtNum.text = (itemConverter.GetCanConvertCompoundCount(compound) * compound.itemToCount).ToString();
				uiItemCraftEntrys[i].txtName.text = Item.itemPropertyList[itemId].description.name;
				SetItemBtViewByType(uiItemCraftEntrys[i],itemConvertTypeList[i]);
				if(i != itemListSelect)
				{
					uiItemCraftEntrys[i].SetUnselected();
				}
				else
				{
					uiItemCraftEntrys[i].SetSelected();
				}
			}
		}
	}
	
	private void RefreshMaterial(Compound c)
	{
		// A null compound hides every material and result element and shows the craft icon.
		if(c == null)
		{
			for(int i= 0; i < imgMaterialIcons.Length; i ++)
			{
				imgMaterialIcons[i].enabled = false;
				txtMaterialNums[i].enabled = false;
			}
			imgResult.enabled = false;
			resultTimes.enabled=false;
			imgBook.enabled = false;
			imgCraft.enabled = true;
			craftDescription.enabled = false;
		}
		else
		{
			for(int i= 0; i < imgMaterialIcons.Length; i ++)
			{
				if(i < c.itemFromList.Length)
				{
					imgMaterialIcons[i].enabled = true;
					txtMaterialNums[i].enabled = true;
					imgMaterialIcons[i].spriteName = UIItemIconFactory.instance.spriteNames[c.itemFromList[i]];
					// Shows the held count over the needed count, for example 3/4.
					txtMaterialNums[i].text = uiPackage.itemPackage.GetItemCount(c.itemFromList[i]) + "/" + c.itemNeedCountList[i].ToString();
				}
				else
				{
					imgMaterialIcons[i].enabled =false;
					txtMaterialNums[i].enabled=false;
				}
			}
			imgResult.enabled=true;
			imgResult.spriteName=UIItemIconFactory.instance.spriteNames[c.itemTo];
			resultTimes.enabled = true;
			resultTimes.text = "x"+c.itemToCount;
			craftDescription.enabled=true;
			craftDescription.text=Item.itemPropertyList[c.itemTo].description.brief;
			// A locked drawing swaps the craft icon for the book icon.
			if(c.IsDrawingOK())
			{
				imgBook.enabled=false;
				imgCraft.enabled=true;
			}
			else
			{
				imgBook.enabled=true;
				imgCraft.enabled=false;
			}
		}
	}
	
	// 重置显示数量
	private void ResetItemListActive()
	{
		for(int i=0;i<uiItemCraftEntrys.Length;i++)
		{
			if(i < currentCompoundsCount)
			{
				uiItemCraftEntrys[i].Show();
			}
			else
			{
				uiItemCraftEntrys[i].Hide();
			}
		}
	}
	
	// 通过物品类型来设置列表按钮的可操作类型
	private void SetItemBtViewByType(NewUIItemCraftEntry uiEntry,int type)
	{
		uiEntry.SetType(type);
	}
	
	// 设置列表选择
	private void SetItemListSelect(int index)
	{
		// The new row is selected before the old one is unselected, which reads the old
		// itemListSelect, so that field is updated last.
		if(index < 0)
		{
			RefreshMaterial(null);
			if(itemListSelect >=0)
				uiItemCraftEntrys[itemListSelect].SetUnselected();
		}
		else
		{
			if(index != itemListSelect)
			{
				uiItemCraftEntrys[index].SetSelected();
				if(itemListSelect >=0)
					uiItemCraftEntrys[itemListSelect].SetUnselected();
			}
			RefreshMaterial(CompundTable.GetCompund(itemIdList[index]));
			// In the tutorial the panel is rebuilt and the tutorial is told which compound was
			// picked.
			if(World.instance.isTutorial)
			{
				uiPanel.RebuildAllDrawCalls();
				TutorialManager.instance.SelectCompound(CompundTable.GetCompund(itemIdList[index]));
			}
		}
		itemListSelect=index;
	}
	
	// 设置当前列表中选择物品
	public void SetSelectItem(NewUIItemCraftEntry itemEntry)
	{
		AudioManager.instance.PlayButtonSound();
		for(int i=0;i<uiItemCraftEntrys.Length;i++)
		{
			if(itemEntry == uiItemCraftEntrys[i])
			{
				SetItemListSelect(i);
				return;
			}
		}
	}
	
	public override void Show ()
	{
		itemConverter=World.instance.itemConverter;
		currentItemListTabIndex = 0;
		InstanceItems();
		// Clearing currentCompounds and refreshing with sorting rebuilds the list for tab 0 before
		// the tab holder is set.
		currentCompounds=null;
		RefreshItemList(true);
		uiTabItemListHolder.SetSelect(0);
		base.Show ();
		if(!World.instance.isTutorial)
		{
			buttonMask.active = false;
		}
		else
		{
			// In the tutorial the button mask stays and scrolling of the list is turned off.
			itemList.enabled = false;
		}
		ResetItemListActive();
		itemList.ResetPosition();
	}
	
	private void UnlockCurrentSelectCompound()
	{
		if(itemListSelect >=0)
		{
			int compoundId = itemIdList[itemListSelect];
			Compound compound = CompundTable.GetCompund(compoundId);
			compound.UnlockDrawing();
			RefreshMaterial(compound);
			// The row is marked craftable right after the drawing unlocks, without asking the
			// converter again.
			itemConvertTypeList[itemListSelect]=(int)ItemConverter.ConvertType.CraftOK;
		}
	}
}
