/*
 * A singleton that holds run settings, ad switches and the player's SaveData. SaveData is turned
 * into JSON by JsonUtility and stored under one PlayerPrefs key. It holds money, flags, used
 * codes, the active scene name and one JSON string per Upgradable. Loading happens in two steps:
 * LoadData restores the fields in Awake, and LoadSceneObj must run after the saved scene has
 * loaded. Money changes are sent out through moneyChanged with an effect position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager : SingleMonoDontDestroyOnLoad<GameManager>
{
    public bool EditorTestAdsOn=false;
    public enum RunMode { Development,SDKFunc}
    public RunMode runMode = RunMode.Development;
    public enum AdsButtonHideMode { AlwaysShow,HideWithAdsOn,AlwaysHide }
    public AdsButtonHideMode adsButtonHideMode;
    public TomatoJoy.Rate.RateApp.Channel channel;
    public bool AdsOn
    {
        get
        {
            // Ad availability is read live from the SDK config each time.
            return TJCfg.adOpen;
        }
    }

    public int ExAdsEvery
    {
        get
        {
            // Example: a channel that returns 5 shows an extra ad on every fifth ExAdsEnter. The
            // case that returns 0 shows one on every call, because the counter is always at least
            // 1 by then.
            switch (channel)
            {
                case TomatoJoy.Rate.RateApp.Channel.huawei:
                    return 0;
                case TomatoJoy.Rate.RateApp.Channel.oppo:
                    return 5;
                case TomatoJoy.Rate.RateApp.Channel.vivo:
                    return 5;
                default:
                    return 3;
            }
        }
    }

    [ContextMenu("Save")]
    public void Save()
    {
        saveData.Save();
    }
    [ContextMenu("Load")]
    public void Load()
    {
        saveData.LoadData();
        saveData.LoadSceneObj();
    }
    [ContextMenu("Clear")]
    public void Clear()
    {
        // Wipes every PlayerPrefs key, not only SaveData.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
    public void Money9000000()
    {
        saveData.Money +=9000000;
    }

    [Serializable] public class SaveData
    {
        /// <summary>
        /// Private, so changes go through Money or MoneyAddWithEffect and raise moneyChanged.
        /// </summary>
        [SerializeField] long money=0;
        [SerializeField] bool voiceOn;
        public bool Lv2Passed = false;
        public List<string> codeUsed;
        public bool marked;
        public long Money
        {
            get=>money;
            set
            {
                money = value;
                moneyChanged?.Invoke(0);
            }
        }
        /// <summary>
        /// 0 means refresh the display at once; other values pick where MoneyUI's flying coin
        /// starts. Events are not serialized, so subscribers keep their place through
        /// FromJsonOverwrite.
        /// </summary>
        public event Action<int> moneyChanged;

        internal void MoneyAddWithEffect(long value,int effectPos=1)
        {
            money += value;
            moneyChanged?.Invoke(effectPos);
        }
        public bool VoiceOn
        {
            get => voiceOn;
            set
            {
                voiceOn = value;
                voiceOnChanged?.Invoke();
            }
        }
        public event Action voiceOnChanged;

        /// <summary>
        /// Each index matches an Upgradable sorted by saveDataIndex, so those indexes must stay
        /// stable between saving and loading.
        /// </summary>
        [HideInInspector][SerializeField] List<string> UpgradableDatas = new List<string>();
        public string levelSceneName = "Game1";
        internal void Save()
        {
            var ups = SearchAllUpgradables();
            // Cleared and rebuilt, so the list always matches the current scene.
            UpgradableDatas.Clear();
            foreach (var up in ups)
            {
                UpgradableDatas.Add(up.SaveData());
            }

            // Recorded so Launch can reopen the same scene on the next start.
            levelSceneName=SceneManager.GetActiveScene().name;
            string text = JsonUtility.ToJson(this);
            PlayerPrefs.SetString("SaveData", text);
            PlayerPrefs.Save();
        }
        static Upgradable[] SearchAllUpgradables()
        {
            // FindObjectsOfType skips inactive objects, so inactive Upgradables are neither saved
            // nor restored.
            return GameObject.FindObjectsOfType<Upgradable>().OrderBy(q => q.saveDataIndex).ToArray();
        }

        internal void LoadData()
        {
            string text=PlayerPrefs.GetString("SaveData");
            JsonUtility.FromJsonOverwrite(text, this);
            // Assigning the value to itself through the property raises moneyChanged, so listeners
            // pick up the loaded balance.
            this.Money = Money;
        }
        internal void LoadSceneObj()
        {
            var ups = SearchAllUpgradables();
            // Entry i goes to the i-th Upgradable by saveDataIndex, so the scene must hold at
            // least as many Upgradables as there are saved entries.
            for (int i = 0; i < UpgradableDatas.Count; i++)
            {
                JsonUtility.FromJsonOverwrite(UpgradableDatas[i], ups[i]);
                ups[i].Load();
            }
            // Refreshed after the restore, because workspace lock states come from the loaded
            // data.
            SingleMono<GameHighest>.Instance.FreshWorkSpaceUnlockableState();
        }
    }
    public SaveData saveData;
    private void Awake()
    {
        if(!base.Awake())
        {
            return;
        }
        saveData.LoadData();
    }

}
