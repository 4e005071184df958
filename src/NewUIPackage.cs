// 背包界面
public class NewUIPackage : NewUIBase
{
	public ItemPackage itemPackage;
	public NewUITabCrafting uiTabCrafting;

	public override void Show()
	{
		// Reads the World's package each time the panel opens, so it always shows the current one.
		itemPackage = World.instance.itemPackage;
		base.Show();
		uiTabCrafting.Show();
	}

	public override void Hide()
	{
		base.Hide();
		// Closing the package brings the HUD back through its static instance.
		NewUIPlaying._instance.Show();
	}
}
