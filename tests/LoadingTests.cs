/*
 * Checks the loading scene stays at level 0 until four seconds pass, then loads level 1.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	[Fact]
	public void LoadingSceneOpensHomeAfterFourSeconds()
	{
		Load("LoadingScene");
		Wait(3.9f);
		Assert.Equal(0, Application.loadedLevel);
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Exceptions);
	}
}
