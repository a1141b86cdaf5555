// Stand-in for the store's billing plug-in: every purchase answers unpaid, with a "purchase:" line, and
// grants nothing. Only a test's own call may set a bundle flag, as a paid purchase would.
using UnityEngine;

public class InappPurchases : MonoBehaviour
{
	public static bool inapp_bundle1;            // 30000 cash bought
	public static bool inapp_bundle2;            // 80000 cash and no ads bought
	public static bool inapp_bundle3;            // 200000 cash and no ads bought

	public void Purchase(string id)
	{
		Engine.output.WriteLine("purchase: " + id + " refused, unpaid");
	}
}
