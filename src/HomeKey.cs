/// <summary>
/// One static flag, which the third package opening in a run sets true.
/// </summary>
public class HomeKey
{
	public static bool handAd;
}
