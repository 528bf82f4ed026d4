using UnityEngine;
using Xunit;

public class AccountTests
{
	[Fact]
	public void StartWithNoSavedUserOpensTheLogInScreen()
	{
		Session game = GameHost.Start();

		Assert.Equal(1, Application.loadedLevel);
		string screen = game.Run("look");
		Assert.Contains("[panel] Login Screen", screen);
		Assert.Contains("[input] userfield", screen);
		Assert.Contains("LoginHandlerScript.LogIn", screen);
	}
}
