// Plain stand-in for the ootii message dispatcher (com.ootii.Messages), written for this project; the game imports it only.
namespace com.ootii.Messages
{
	public static class MessageDispatcher
	{
	}
}
