// 快捷栏格子
public class NewUIItemPackageEntry : NewUISelectEntry
{
	public UILabel txtNum;
	public UISprite imgBt;
	/// <summary>
	/// Shows durability as a fill; for example, 4 of a maximum 10 gives 0.4.
	/// </summary>
	public NewUIDurabilityBar durabilityBar;
}
