/*
 * Covers the shop and side features after a new game: purchases and the patching of unfinished
 * ones at start, the level-pass buttons and the Game2 load, gift codes, the rating window, the ads
 * icon and quitting by Escape, and how often interstitials come per channel. Tests switch
 * behaviour through TJIap.unfinished, TJCfg.adOpen and the GameManager channel, and check the
 * host's printed output for SDK calls.
 */
using TomatoJoy.Rate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTest : GameTest
{
    static string Info => Find<Text>("Canvas/ShowInfo").text;

    [Fact]
    public void PurchaseIsUnpaidAndAnUnfinishedOneGrantsAFloorAtStart()
    {
        // An unfinished purchase queued before start is patched during the new game: it prints [1,
        // patch], leaves the queue, unlocks Floor2 and shows the unlocked note, with the pay
        // window closed.
        TJIap.unfinished.Add(new TJIap.Param { product = TJ.DM.Product._coin1 });
        Assert.Contains("[1, patch]", NewGame());
        Assert.Empty(TJIap.unfinished);
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Game/Floor2").state);
        Assert.Equal("下一层已解锁", Info);
        Assert.Equal("Close", Find<Animator>("Canvas/GamePay").state);
        // A purchase from the shop fails, printing [3, fail] and [3, enter], so Floor3 stays
        // locked.
        var output = Run("click Canvas/Shop", "click Canvas/GamePay/windowIns/Buy");
        Assert.Contains("[3, fail]", output);
        Assert.Contains("[3, enter]", output);
        Assert.Equal(WorkSpace.State.Locked, Find<WorkSpace>("Game/Floor3").state);
        // After three more menu unlocks the shop text reports every floor unlocked.
        Run("menu Game UnlockNextFloor", "menu Game UnlockNextFloor", "menu Game UnlockNextFloor");
        Assert.Equal("已解锁全部楼层", Find<Text>("Canvas/GamePay/windowIns/Text").text);
    }

    [Fact]
    public void PassLv1NeedsTenMillionAndLoadsGame2()
    {
        NewGame();
        // With 9,000,000 the pass is refused and the money kept; the second try, with 18,000,000,
        // leaves 0 and makes Game2 active.
        Run("click Canvas/Money9000000", "click Canvas/PassLv1");
        Assert.Equal(9000000, Data.Money);
        Run("click Canvas/Money9000000", "click Canvas/PassLv1");
        Assert.Equal(0, Data.Money);
        Assert.Equal("Game2", SceneManager.GetActiveScene().name);
        var level = Find<GameHighest>("Game");
        // Test1 on the pass effect leads to a different GameHighest under Game than the one found
        // before.
        Run("menu Canvas/GamePassEffect Test1");
        Assert.NotSame(level, Find<GameHighest>("Game"));
    }

    [Fact]
    public void PassLv2TakesOneBillionAndItsMarkShowsAgainAfterAStart()
    {
        NewGame();
        // 999,999,999 is one short, so no mark appears; from 1,500,000,000 the pass takes
        // 1,000,000,000 and shows PassedLv2.
        Data.Money = 999999999;
        Run("click Canvas/PassLv2");
        Assert.Null(GameObject.Find("Canvas/PassedLv2"));
        Data.Money = 1500000000;
        Run("click Canvas/PassLv2", "menu GameManager Save");
        Assert.Equal(500000000, Data.Money);
        Assert.NotNull(GameObject.Find("Canvas/PassedLv2"));
        // After a restart that keeps the save, the mark is back once Start is clicked.
        Start(keepSave: true);
        Run("click Canvas/Start", "wait 0.1");
        Assert.NotNull(GameObject.Find("Canvas/PassedLv2"));
    }

    [Fact]
    public void GiftCodesPayOncePerHeadAndRefuseWrongCodes()
    {
        NewGame();
        Run("click Canvas/Money9000000", "click Canvas/Code");
        // Each of these codes is refused with the wrong-code text.
        foreach (var code in new[] { "COINS200001", "ABCDEF000001", "COINS2ABC001", "COINS2001000" })
        {
            Run("type Canvas/CodeWindow/windowIns/Input " + code, "click Canvas/CodeWindow/windowIns/Enter");
            Assert.Equal("兑换码错误", Info);
        }
        // A valid COINS2 code raises 9,000,000 to 18,000,000; a second code of the same kind is
        // refused and pays nothing.
        Run("type Canvas/CodeWindow/windowIns/Input COINS2000005", "click Canvas/CodeWindow/windowIns/Enter");
        Assert.Equal(18000000, Data.Money);
        Run("type Canvas/CodeWindow/windowIns/Input COINS2000006", "click Canvas/CodeWindow/windowIns/Enter");
        Assert.Equal("已使用同类型兑换码", Info);
        Assert.Equal(18000000, Data.Money);
        // A FLOOR1 code unlocks Floor2, and the save lists each used code kind once, in the order
        // used.
        Run("type Canvas/CodeWindow/windowIns/Input FLOOR1000150", "click Canvas/CodeWindow/windowIns/Enter", "wait 5");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Game/Floor2").state);
        Assert.Contains("\"codeUsed\":[\"COINS2\",\"FLOOR1\"]", PlayerPrefs.GetString("SaveData"));
    }

    [Fact]
    public void RatingWindowShowsWhileAdsAreOnAndMarkPaysOnce()
    {
        NewGame();
        TJCfg.adOpen = false;
        // With ads off for 301 seconds the rating window never opens; 120 seconds with ads on
        // bring it up.
        Run("wait 301");
        Assert.Null(GameObject.Find("Canvas/MarkWindow/windowIns"));
        TJCfg.adOpen = true;
        Run("wait 120");
        // Two Mark clicks call the rating SDK yet pay 50,000 only once, and "marked" is saved.
        Assert.Contains("TJSDK RateGame", Run("click Canvas/MarkWindow/windowIns/Mark", "click Canvas/MarkWindow/windowIns/Mark"));
        Assert.Equal(50000, Data.Money);
        Assert.Equal("取得了启动资金", Info);
        Assert.Contains("\"marked\":true", PlayerPrefs.GetString("SaveData"));
    }

    [Fact]
    public void AdsIconShowsOnceItCanUntilClosedAndEscapeQuits()
    {
        NewGame();
        TJCfg.adOpen = false;
        // The icon stays hidden while ads are off, and after turning them on it stays hidden until
        // AdsShow is clicked again, which loads its sprite.
        Run("click Canvas/AdsShow", "wait 1");
        Assert.Null(GameObject.Find("Canvas/Ads/Icon"));
        Run("click Canvas/AdsClose");
        TJCfg.adOpen = true;
        Run("wait 1");
        Assert.Null(GameObject.Find("Canvas/Ads/Icon"));
        Run("click Canvas/AdsShow");
        Assert.NotNull(Find<Image>("Canvas/Ads/Icon").sprite);
        Assert.Contains("OpenIconUrl icon", Run("click Canvas/Ads/Icon"));
        Run("key Escape");
        Assert.True(TJApp.quit);
    }

    [Theory]
    [InlineData(RateApp.Channel.other, 3)]
    [InlineData(RateApp.Channel.huawei, 1)]
    [InlineData(RateApp.Channel.oppo, 5)]
    public void InterstitialComesEveryNthAdsEnterByChannel(RateApp.Channel channel, int every)
    {
        NewGame();
        SingleMono<GameManager>.Instance.channel = channel;
        // The interstitial shows only on the every-th AdsEnter click: third for other, first for
        // huawei, fifth for oppo.
        for (int i = 1; i <= every; i++)
        {
            Assert.Equal(i == every, Run("click Canvas/AdsEnter").Contains("ShowNormal"));
        }
    }
}
