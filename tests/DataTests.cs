using UnityEngine;
using Xunit;

// Jobs 2, 7, 8, 9, 10: data bootstrap, car stats, chassis holes, items, saves.
public class DataTests : GameTest
{
	[Fact]
	public void NewPlayerIsSeededThenRestoredOnTheNextStart()
	{
		StartGarage();
		PlayerItemManager items = MyGameData.playerItemManager;
		Assert.Equal(29, MyGameData.totalCompData.Length);
		Assert.Equal(500, MyGameData.money);
		Assert.Equal(1, items.playerBodyInfoList.Count);
		Assert.Equal(5, MyGameData.playerChests.Length);
		string blueprint = AssembleCenter.currentBluePrint.makeString();
		float hp = AssembleCenter.currentCarHp;
		Assert.True(hp > 0);

		MyGameData.addMoney(120);
		MyPrefsControl.writePlayerInfo();
		Restart();
		StartGarage();
		Assert.Equal(620, MyGameData.money);
		Assert.Equal(blueprint, AssembleCenter.currentBluePrint.makeString());
		Assert.Equal(hp, AssembleCenter.currentCarHp);
		NoScriptErrors();
	}
}
