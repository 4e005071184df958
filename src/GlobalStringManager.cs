/*
 * Maps text keys to display strings; indexing with an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;

public class GlobalStringManager
{
	public static Dictionary<string, string> dict = new Dictionary<string, string>
	{
		{ "purchase_buy_drawing", "Buy the drawing of this recipe?" },
	};
}
