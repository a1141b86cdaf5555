// Stand-in for the phone's share sheet: nothing is shared, the request is written as a "share:" line.
using UnityEngine;

public static class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Engine.output.WriteLine("share: " + title.Trim() + " " + url);
	}
}
