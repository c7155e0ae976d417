/*
 * Builds in code the object trees for the start scene and the levels, wiring each script to its
 * child objects, buttons and events. Game0 holds the manager, the intro dialogue and a Start
 * button. Level holds the lift, four floors and the canvas windows, with prices and incomes
 * multiplied by its scale. Obj, Add and Button create every object, so the object names here are
 * the paths that Host's commands use, such as "Canvas/Run".
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load from the game's asset files, built in code.
/// </summary>
public static class Scenes
{
    public static void Game0()
    {
        Obj("GameManager").AddComponent<GameManager>().runMode = GameManager.RunMode.SDKFunc;
        var process = Obj("Game0Process");
        process.AddComponent<Animator>();
        var game0 = process.AddComponent<Game0Process>();
        // The intro starts hidden. Launch's NoSaveData event pauses Game0Process's animation and
        // then shows it.
        var intro = Obj("Intro", null, 0, false);
        var speak = intro.AddComponent<Game0Speak>();
        speak.infos = new[] { "很久以前，这座楼只有一部电梯。", "运行电梯，把每层的金币运上来吧！" };
        speak.text = Add<Text>("Text", intro.transform);
        speak.nextButton = Button("Next", intro.transform, null);
        // Listeners run in the order they were added, so the animation resumes before the game
        // begins.
        speak.SpeakOver.AddListener(game0.AniContiue);
        speak.SpeakOver.AddListener(game0.GameBegin);
        var launch = Obj("Launch").AddComponent<Launch>();
        launch.NoSaveData.AddListener(game0.AniPause);
        launch.NoSaveData.AddListener(() => intro.SetActive(true));
        Button("Start", Obj("Canvas").transform, launch.GameLaunch);
    }

    /// <summary>A level: the lift above four floors, the first unlocked; prices and incomes times scale.</summary>
    public static void Level(long scale)
    {
        var root = Obj("Game");
        var highest = root.AddComponent<GameHighest>();
        var enter = root.AddComponent<EnterGame>();

        var liftObject = Obj("Lift", root.transform);
        var lift = liftObject.AddComponent<Lift>();
        // Save slot 0 belongs to the lift; the floors take slots 1 to 4. Hiring the lift calls
        // Lift.OnHIre.
        Upgradable<Upgradable>(liftObject, 0, scale).OnHire.AddListener(lift.OnHIre);
        var liftMoney = liftObject.AddComponent<MoneyHere>();
        liftMoney.text = Add<Text>("Money", liftObject.transform);
        lift.LiftObj = Obj("LiftObj", liftObject.transform).transform;
        lift.LiftObj.gameObject.AddComponent<ObjLift>();
        Obj("BossPos", lift.LiftObj);
        var trigger = Add<Collider2D>("Trigger", lift.LiftObj);
        trigger.enabled = false;
        trigger.gameObject.AddComponent<LiftTrigger>();
        // physicsTrigger is a non-public field of Lift, so it is set by reflection. If the field
        // is renamed, GetField returns null and SetValue throws.
        typeof(Lift).GetField("physicsTrigger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lift, trigger);
        lift.Top = Obj("Top", liftObject.transform).transform;
        // Bottom lies two units below the lift's origin. That puts it level with Floor1, which
        // sits at -2 under the same Game root at 0.
        lift.Bottom = Obj("Bottom", liftObject.transform, -2).transform;
        lift.Boss = Obj("Boss");
        lift.Boss.AddComponent<ObjBoss>();

        highest.workSpaces = new WorkSpace[4];
        for (int i = 0; i < highest.workSpaces.Length; i++)
        {
            // Floor n sits at y = -2n: Floor1 at -2, Floor4 at -8.
            var floor = Obj("Floor" + (i + 1), root.transform, -2 * (i + 1));
            floor.AddComponent<Collider2D>().size = new Vector3(4, 1);
            // The stone button gets no listener here. It is hidden on Floor1, the only floor
            // unlocked at the start.
            var stone = Button("UnlockButton(Stone)", floor.transform, null);
            var workSpace = highest.workSpaces[i] = Upgradable<WorkSpace>(floor, i + 1, scale);
            // With scale 10, Floor3 (i = 2) earns 10 * 3 * 10 = 300 and unlocks for 1000 * 3 * 10
            // = 30000.
            workSpace.income = 10 * (i + 1) * scale;
            workSpace.unlockPrice = 1000 * (i + 1) * scale;
            floor.AddComponent<MoneyHere>().text = Add<Text>("Money", floor.transform);
            if (i == 0)
            {
                workSpace.state = WorkSpace.State.Unlocked;
                stone.gameObject.SetActive(false);
            }
        }

        var canvas = Obj("Canvas").transform;
        var moneyUI = Add<MoneyUI>("MoneyUI", canvas);
        moneyUI.moneyText = moneyUI.gameObject.AddComponent<Text>();
        // The effect object starts inactive. PosA, PosA2 and PosB lie at y -4, -2 and 2 relative
        // to MoneyUI.
        moneyUI.effectPerfab = Obj("Effect", moneyUI.transform, 0, false);
        moneyUI.effectPerfab.AddComponent<Image>();
        moneyUI.effectPosA = Obj("PosA", moneyUI.transform, -4).transform;
        moneyUI.effectPosA2 = Obj("PosA2", moneyUI.transform, -2).transform;
        moneyUI.effectPosB = Obj("PosB", moneyUI.transform, 2).transform;
        var info = Add<ShowInfo>("ShowInfo", canvas);
        info.text = info.gameObject.AddComponent<Text>();

        var code = Add<CodeWindow>("CodeWindow", canvas);
        code.codeStrs = new[]
        {
            new CodeWindow.CodeStr { head = "COINS2", range = new Vector2Int(1, 999), moneyP = 2 },
            new CodeWindow.CodeStr { head = "FLOOR1", range = new Vector2Int(100, 199), unLockNextFloor = true },
        };
        // The window starts inactive. Enter hands CodeWindow the InputField itself, so its text is
        // read at the moment of the click.
        var codeWindow = Obj("windowIns", code.transform, 0, false).transform;
        var input = Add<InputField>("Input", codeWindow);
        Button("Enter", codeWindow, () => code.EnterCode(input));

        var mark = Add<MarkWindow>("MarkWindow", canvas);
        mark.gameObject.AddComponent<Animator>();
        Button("Mark", Obj("windowIns", mark.transform, 0, false).transform, mark.Mark);

        var pay = Add<GamePay>("GamePay", canvas);
        pay.gameObject.AddComponent<Animator>();
        pay.priceRange = new[] { 1, 1, 3, 6 };
        var payWindow = Obj("windowIns", pay.transform, 0, false);
        pay.text = Add<Text>("Text", payWindow.transform);
        Button("Buy", payWindow.transform, pay.ClickBuy);

        var ads = Add<Ads>("Ads", canvas);
        ads.icon = Obj("Icon", ads.transform, 0, false).AddComponent<Image>();
        ads.icon.gameObject.AddComponent<Button>().onClick.AddListener(ads.Click);

        var pass = Add<GamePassEffect>("GamePassEffect", canvas);
        // Passing level 1 calls LoadLv2 on the same component.
        pass.PassLv1.AddListener(pass.LoadLv2);
        var passed = Obj("PassedLv2", canvas, 0, false);
        passed.AddComponent<Text>().text = "已通过第二关";
        // The PassedLv2 label stays hidden until GameHighest raises OnPassLv2Every.
        highest.OnPassLv2Every.AddListener(() => passed.SetActive(true));

        Button("Run", canvas, lift.InputRun);
        Button("Bank", canvas, liftMoney.Money2Save);
        Button("PassLv1", canvas, highest.CostMoneyPassLv1);
        Button("PassLv2", canvas, highest.CostMoneyPassLv2);
        Button("Code", canvas, code.Show);
        Button("Shop", canvas, () => payWindow.SetActive(true));
        Button("EnterA", canvas, enter.EnterA);
        Button("EnterB", canvas, enter.EnterB);
        // Level builds no GameManager, so it is looked up through SingleMono when the button is
        // clicked.
        Button("Money9000000", canvas, () => SingleMono<GameManager>.Instance.Money9000000());
        Button("AdsShow", canvas, ads.Show);
        Button("AdsClose", canvas, () => ads.Close(true));
        Button("AdsEnter", canvas, ads.ExAdsEnter);
    }

    /// <summary>
    /// Multiplies the component's starting prices by scale: Upgradable's defaults of 100 and 1000
    /// become 1000 and 10000 at scale 10. Upgradable.Awake wires Hire and Upgrade to their buttons;
    /// TapInfo gets no listener here.
    /// </summary>
    static T Upgradable<T>(GameObject owner, int saveDataIndex, long scale) where T : Upgradable
    {
        var up = owner.AddComponent<T>();
        up.saveDataIndex = saveDataIndex;
        up.upgradePrice *= scale;
        up.hirePrice *= scale;
        up.HireButton = Button("Hire", owner.transform, null);
        up.UpgradeButton = Button("Upgrade", owner.transform, null);
        up.TapInfoButton = Button("TapInfo", owner.transform, null);
        return up;
    }

    /// <summary>
    /// Creates a root object unless a parent is given, placed at local (0, y, 0).
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float y = 0, bool active = true)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(0, y);
        return obj;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Every button also gets an Image, which is the one Button.image returns. A null onClick
    /// leaves the button without a listener.
    /// </summary>
    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
