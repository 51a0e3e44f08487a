// Plain stand-in for the Upsight ads plug-in, written for this project: it writes each request to standard output.
public static class Upsight
{
	public static void init(string appToken, string appSecret)
	{
		System.Console.WriteLine("Upsight: init " + appToken);
	}

	public static void requestAppOpen()
	{
		System.Console.WriteLine("Upsight: app open");
	}

	public static void sendContentRequest(string placement)
	{
		System.Console.WriteLine("Upsight: content request " + placement);
	}
}
