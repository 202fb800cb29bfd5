/*
 * Declares three status bar behaviors: Ignore is 0, RespectButtons is 1 and Respect is 2.
 */
using LitJson;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons,
		Respect
	}
}
