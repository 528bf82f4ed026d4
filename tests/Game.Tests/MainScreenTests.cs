using UnityEngine;
using Xunit;

public class MainScreenTests
{
	[Fact]
	public void TopPanelBarsShowTheFractionsEmptyUnderFourPercentAndForAZeroMaximum()
	{
		GameHost.LogIn(GameHost.NewUser());
		TopPanelMover top = MainScriptReference.instance.topPanelMover;

		UserInfoDetailC.hunger = "30"; UserInfoDetailC.hunger_values = "120";
		UserInfoDetailC.energy = "3"; UserInfoDetailC.max_energy = "100";
		UserInfoDetailC.min_exp = "100"; UserInfoDetailC.experience = "150"; UserInfoDetailC.max_exp = "300";
		top.UpdateBars();
		Assert.Equal(0.25f, top.hungerBar.barSize, 3);
		Assert.Equal(0f, top.energyBar.barSize);
		Assert.Equal(0.25f, top.expBar.barSize, 3);

		UserInfoDetailC.max_energy = "0";
		UserInfoDetailC.max_exp = "100";
		top.UpdateBars();
		Assert.Equal(0f, top.energyBar.barSize);
		Assert.Equal(0f, top.expBar.barSize);
	}
}
