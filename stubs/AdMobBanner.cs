// Stand-in for the ad service's banner: no ads are shown here; it keeps and prints whether the
// banner shows.
using System;
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public bool shown;

	public void ShowBanner()
	{
		shown = true;
		Console.WriteLine("[AdMob] banner shown");
	}

	public void HideBanner()
	{
		shown = false;
		Console.WriteLine("[AdMob] banner hidden");
	}
}
