// Plain stand-in for the Tapjoy Android plug-in, written for this project: it writes each request to standard output.
public static class TapjoyPluginAndroid
{
	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		System.Console.WriteLine("Tapjoy: connect " + appId);
	}
}
