/*
 * Sample Tapjoy runtime callbacks whose user id override returns an empty string.
 */
#region using

using UnityEngine;

#endregion

namespace TapjoyUnity
{
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		public override string GetFyberUserId ()
		{
			return string.Empty;
		}
	}
}
