/// <summary>
/// Shows durability as the bar sprite's fill ratio, where 1 means full.
/// </summary>
public class NewUIDurabilityBar : NewUIBase
{
	public UISprite bar;

	public void SetDurability(float ratio)
	{
		bar.fillAmount = ratio;
	}
}
