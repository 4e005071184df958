// 合成列表的一行
public class NewUIItemCraftEntry : NewUISelectEntry
{
	public UISprite imgBt;
	public UISprite imgIcon;
	public UILabel txtNum;
	public UILabel txtName;
	public UISprite imgMask;

	// 现在不能合成时盖上遮罩
	public void SetType(int convertType)
	{
		// Both DrawingLocked and MaterialShort show the mask; only CraftOK clears it.
		imgMask.enabled = convertType != (int)ItemConverter.ConvertType.CraftOK;
	}
}
