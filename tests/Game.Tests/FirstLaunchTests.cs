/*
 * Checks the first launch of a clean save: 10000 points, only sword 0 owned, and the current
 * version code stored.
 */
using UnityEngine;
using Xunit;

public class FirstLaunchTests
{
	[Fact]
	public void FirstLaunchGrantsPointsAndFirstSword()
	{
		TestSupport.Launch();

		Assert.Equal("Scene_Title", Application.loadedLevelName);
		Assert.Equal(10000, SaveLoad.GetPlayerData().havePoints);
		Assert.True(SaveLoad.GetSwordPurchaseState(0));
		Assert.False(SaveLoad.GetSwordPurchaseState(1));
		Assert.Equal(FirstStartUp.versionCode, SaveLoad.GetPlayerData().versionCode);
		TestSupport.AssertClean();
	}
}
