// Stand-in for the Tapjoy SDK (TapjoyUnity.TapjoyRuntimeCallbacks, TJPlacement): only the types the game names.
namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId();
	}

	public class TJPlacement
	{
	}
}
