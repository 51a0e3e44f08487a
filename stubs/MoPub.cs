// Plain stand-in for the MoPub Android ads plug-in, written for this project: it writes each request to standard output.
public enum MoPubAdPlacement { BottomCenter }

public static class MoPubAndroidManager
{
	public enum INTERSTITIAL_STATES { NOT_LOADED, LOADED }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;
}

public static class MoPubAndroid
{
	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		System.Console.WriteLine("MoPub: banner " + adUnitId + " at " + position);
	}

	public static void hideBanner(bool shouldHide)
	{
		System.Console.WriteLine("MoPub: hide banner " + shouldHide);
	}

	/// <summary>
	/// Marks the interstitial loaded at once, while the plug-in loads it over the network.
	/// </summary>
	public static void requestInterstitalAd(string adUnitId)
	{
		System.Console.WriteLine("MoPub: interstitial " + adUnitId + " loaded");
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADED;
	}

	public static void showInterstitalAd()
	{
		if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED)
			return;
		System.Console.WriteLine("MoPub: interstitial shown");
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NOT_LOADED;
	}
}
