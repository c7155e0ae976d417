/*
 * Checks Game1's lift and floors after a new game: coin output per floor, the lift's trip down and
 * back to bank coins, purchases refused for too few coins, lift upgrade and hire, unlocking floors
 * in order and the EnterA/EnterB button modes. Each test starts from NewGame, gets coins from the
 * Canvas/Money9000000 button and reads state by GameObject path and from the save data.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LiftTest : GameTest
{
    /// <summary>
    /// Looked up on each use, so it follows the Lift of whichever scene is loaded at that moment.
    /// </summary>
    static Lift Lift => Find<Lift>("Game/Lift");

    [Fact]
    public void UnlockedFloorsMakeCoinsEverySecondByLevel()
    {
        NewGame();
        // Floor1 holds 20 after 2.1 seconds while locked Floor2 holds 0; after an upgrade, one
        // more second brings Floor1 to 40.
        Run("wait 2.1");
        Assert.Equal("20", Find<MoneyHere>("Game/Floor1").text.text);
        Assert.Equal("0", Find<MoneyHere>("Game/Floor2").text.text);
        Run("click Canvas/Money9000000", "click Game/Floor1/Upgrade", "wait 1");
        Assert.Equal("40", Find<MoneyHere>("Game/Floor1").text.text);
    }

    [Fact]
    public void LiftCollectsOnTheWayDownQueuesOneMoreTripAndBanks()
    {
        NewGame();
        // 1.2 seconds after the run command, the lift is between y -2.1 and -2 and carries
        // Floor1's 20 coins.
        Run("wait 2.1", "click Canvas/Run", "menu Game/Lift Run", "wait 1.2");
        Assert.InRange(Lift.LiftObj.position.y, -2.1, -2);
        Assert.Equal("20", Find<MoneyHere>("Game/Lift").text.text);
        // 2.5 seconds later it is between y -1.9 and -0.1, on its way back up.
        Run("wait 2.5");
        Assert.InRange(Lift.LiftObj.position.y, -1.9, -0.1);
        // After 4 more seconds it is at or above y 0 and InputPrepare is true again.
        Run("wait 4");
        Assert.True(Lift.InputPrepare);
        Assert.True(Lift.LiftObj.position.y >= 0);
        // Banking empties the lift into the save data, shows the total in Money2Show form and
        // writes it under "money" in the saved JSON.
        Run("click Canvas/Bank", "wait 1");
        Assert.Equal("0", Find<MoneyHere>("Game/Lift").text.text);
        Assert.Equal(Data.Money.Money2Show(), Find<Text>("Canvas/MoneyUI").text);
        Assert.Contains("\"money\":" + Data.Money, PlayerPrefs.GetString("SaveData"));
    }

    [Fact]
    public void TooFewCoinsChangeNothing()
    {
        NewGame();
        // With 0 coins, each buy shows the shortage text and leaves level, hire, floor state and
        // money as they were.
        Run("click Game/Lift/Upgrade", "click Game/Lift/Hire", "click Game/Floor2/UnlockButton(Stone)");
        Assert.Equal("金币不足", Find<Text>("Canvas/ShowInfo").text);
        Assert.Equal(0, Find<Upgradable>("Game/Lift").level);
        Assert.False(Find<Upgradable>("Game/Lift").hired);
        Assert.Equal(WorkSpace.State.Locked, Find<WorkSpace>("Game/Floor2").state);
        Assert.Equal(0, Data.Money);
    }

    [Fact]
    public void LiftUpgradeRunsFasterAndHireLoopsWithOneBoss()
    {
        NewGame();
        // One upgrade and two Hire clicks cost 1100 in all, give speed 2.5 and leave a single
        // ObjBoss riding the lift.
        Run("click Canvas/Money9000000", "click Game/Lift/Upgrade", "click Game/Lift/Hire", "click Game/Lift/Hire");
        Assert.Equal(2.5f, Lift.Speed);
        Assert.Equal(9000000 - 1100, Data.Money);
        Assert.Single(Lift.LiftObj.GetComponentsInChildren<ObjBoss>());
        // With a boss hired the lift keeps looping, so four seconds later it is not waiting for
        // input.
        Run("wait 4");
        Assert.False(Lift.InputPrepare);
        Assert.Single(Lift.LiftObj.GetComponentsInChildren<ObjBoss>());
    }

    [Fact]
    public void FloorsUnlockInOrderByCoinsOrFree()
    {
        NewGame();
        // Only Floor2 has an unlock button at first; buying it costs 2000, moves Bottom to y -4
        // and passes the button to Floor3, and the shop price goes from 1 to 3.
        Run("click Canvas/Money9000000", "click Canvas/Shop");
        Assert.Null(GameObject.Find("Game/Floor3/UnlockButton(Stone)"));
        Assert.Equal("是否花费1元解锁下一层", Find<Text>("Canvas/GamePay/windowIns/Text").text);
        Run("click Game/Floor2/UnlockButton(Stone)");
        Assert.Equal(9000000 - 2000, Data.Money);
        Assert.Equal(-4, Lift.Bottom.position.y);
        Assert.Null(GameObject.Find("Game/Floor2/UnlockButton(Stone)"));
        Assert.NotNull(GameObject.Find("Game/Floor3/UnlockButton(Stone)"));
        Assert.Equal("是否花费3元解锁下一层", Find<Text>("Canvas/GamePay/windowIns/Text").text);
        // The UnlockNextFloor menu item unlocks Floor3 without taking coins, and
        // FreshWorkSpaceUnlockableState then gives Floor4 its button.
        Run("menu Game UnlockNextFloor", "menu Game FreshWorkSpaceUnlockableState");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Game/Floor3").state);
        Assert.Equal(9000000 - 2000, Data.Money);
        Assert.NotNull(GameObject.Find("Game/Floor4/UnlockButton(Stone)"));
    }

    [Fact]
    public void EnterAClearsTheUpgradableButtonsAndEnterBShowsThem()
    {
        NewGame();
        // In EnterA mode the buttons are drawn clear but still work, as Floor4's upgrade to level
        // 1 shows; EnterB makes them white again.
        Run("click Canvas/EnterA", "click Canvas/Money9000000", "click Game/Floor4/Upgrade");
        Assert.Equal(Color.clear, Find<Image>("Game/Lift/TapInfo").color);
        Assert.Equal(Color.clear, Find<Image>("Game/Floor4/Hire").color);
        Assert.Equal(1, Find<WorkSpace>("Game/Floor4").level);
        Run("click Canvas/EnterB");
        Assert.Equal(Color.white, Find<Image>("Game/Floor4/Upgrade").color);
    }
}
