/*
 * Covers the start flow: the intro that pauses Game0Process while its text types out and then
 * loads Game1, resuming from a save, the GameManager and Launch menu items that save, load, clear
 * and launch, and the money display with its coin effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void NewGamePausesForTheIntroThenLoadsGame1()
    {
        Start();
        var animator = Find<Animator>("Game0Process");
        // 0.2 seconds into the intro the animator is paused, one character is shown and Next stays
        // hidden until the line is complete.
        Run("click Canvas/Start", "wait 0.2");
        Assert.Equal(0, animator.speed);
        Assert.Equal("很", Find<Text>("Intro/Text").text);
        Assert.Null(GameObject.Find("Intro/Next"));
        Run("wait 3.2");
        Assert.Equal("很久以前，这座楼只有一部电梯。", Find<Text>("Intro/Text").text);
        Assert.Contains("Intro/Text: 运行", Run("click Intro/Next", "wait 1"));
        // After the second Next the animator runs again and Game1 is active.
        Run("wait 3", "click Intro/Next");
        Assert.Equal(1, animator.speed);
        Assert.Equal("Game1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SavedProgressResumesFromTheStart()
    {
        NewGame();
        // The upgrades, the hire and the Floor2 unlock cost 3200; the later Money9000000 click
        // comes after the save, so the restart shows 9,000,000 - 3200 = 8,996,800.
        Run("click Canvas/Money9000000", "click Game/Floor1/Upgrade", "click Game/Lift/Upgrade", "click Game/Lift/Hire",
            "click Game/Floor2/UnlockButton(Stone)", "wait 5");
        Assert.Contains("\"levelSceneName\":\"Game1\"", PlayerPrefs.GetString("SaveData"));
        Run("click Canvas/Money9000000");

        Start(keepSave: true);
        Assert.Equal(8996800, Data.Money);
        // Clicking Start resumes Game1 with levels, the hired boss, Floor2 and the lift bottom
        // restored.
        Run("click Canvas/Start", "wait 0.1");
        Assert.Equal("Game1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Find<WorkSpace>("Game/Floor1").level);
        Assert.Equal(1, Find<Upgradable>("Game/Lift").level);
        Assert.Single(Find<Lift>("Game/Lift").LiftObj.GetComponentsInChildren<ObjBoss>());
        Assert.False(Find<Lift>("Game/Lift").InputPrepare);
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Game/Floor2").state);
        Assert.Null(GameObject.Find("Game/Floor2/UnlockButton(Stone)"));
        Assert.NotNull(GameObject.Find("Game/Floor3/UnlockButton(Stone)"));
        Assert.Equal(-4, Find<Lift>("Game/Lift").Bottom.position.y);
    }

    [Fact]
    public void MenuItemsSaveLoadClearAndLaunch()
    {
        NewGame();
        // Load returns to the state saved after the Floor1 upgrade and drops the later 9,000,000:
        // 9,000,000 - 100 = 8,999,900.
        Run("click Canvas/Money9000000", "click Game/Floor1/Upgrade", "menu GameManager Save", "click Canvas/Money9000000", "menu GameManager Load");
        Assert.Equal(8999900, Data.Money);
        Start(keepSave: true);
        // GameLaunchLoad resumes the saved scene; once Clear has removed the save key,
        // GameLaunchNew opens the intro.
        Run("menu Launch GameLaunchLoad", "wait 0.1");
        Assert.Equal("Game1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Find<WorkSpace>("Game/Floor1").level);
        Run("menu GameManager Clear");
        Assert.False(PlayerPrefs.HasKey("SaveData"));
        Start(keepSave: true);
        Run("menu Launch GameLaunchNew");
        Assert.NotNull(GameObject.Find("Intro"));
    }

    [Fact]
    public void MoneyShowsEachChangeAndTheEffectLandsWithTheTotal()
    {
        NewGame();
        var moneyUI = Find<MoneyUI>("Canvas/MoneyUI");
        // Halfway through, the number still shows 0 while one image flies between y -4 and 2; half
        // a second later the host prints 5 and the image is destroyed.
        Run("menu Canvas/MoneyUI TestEffect", "wait 0.5");
        Assert.Equal("0", moneyUI.moneyText.text);
        var effect = Assert.Single(moneyUI.GetComponentsInChildren<Image>());
        Assert.InRange(effect.transform.position.y, -4, 2);
        Assert.Contains("Canvas/MoneyUI: 5", Run("wait 0.5"));
        Assert.False(effect);
        Run("click Canvas/Money9000000");
        Assert.Equal("9M", moneyUI.moneyText.text);
    }
}
