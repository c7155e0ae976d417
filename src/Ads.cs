/*
 * Shows an SDK-supplied icon that opens a link, plus occasional normal ads, through the TJ SDK.
 * Show starts a coroutine that calls ShowTry every half second of real time until the icon appears
 * or Close(true) clears hutuiTryOrder. ShowTry displays the icon only while the SDK reports it
 * ready and every ad switch is on; otherwise it hides it. ExAdsEnter counts calls and shows a
 * normal ad every ExAdsEvery calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TomatoJoy.TJAndroid.TJMiniAd;

public class Ads : SingleMono<Ads>
{
    public Image icon;
    /// <summary>
    /// Set by each successful ShowTry and read by Click; it is null before the first success.
    /// </summary>
    TJDataItem iconDataItem;
    private void Start()
    {
        TJSDKBase.Instance.Setup();
        Debug.Log(TJ.DevKit.TJDK.GO);
    }
    /// <summary>
    /// Counts ExAdsEnter calls since the last ad was shown.
    /// </summary>
    int adsIndex = 0;
    /// <summary>
    /// While true, ShowTrys keeps retrying; only Close(true) clears it.
    /// </summary>
    bool hutuiTryOrder;
    public void Show()
    {
        hutuiTryOrder = true;
        StartCoroutine(ShowTrys());
    }

    public void ExAdsEnter()
    {
        adsIndex++;
        // A value of -1 turns the counter off. Example: with 3, the third call resets the count to
        // 0 and shows an ad; with 0, every call shows one.
        if (SingleMono<GameManager>.Instance.ExAdsEvery != -1)
        {
            if (adsIndex >= SingleMono<GameManager>.Instance.ExAdsEvery)
            {
                adsIndex = 0;
                TJAds.ShowNormal();
            }
        }
    }
    IEnumerator ShowTrys()
    {
        bool r = false;
        while (!r && hutuiTryOrder)
        {
            r = ShowTry();
            // The wait uses real time, so a paused timescale does not stall the retries.
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }
    public bool ShowTry()
    {
        if (TJMain.Instance.isIconReady() && SingleMono<GameManager>.Instance.AdsOn
            && TJCfg.GetModuleState(TJCfg.ModuleType.hutui) && TJAds.freeAd)
        {
            Debug.LogError("adOpen:" + TJCfg.adOpen);
            Debug.LogError("hutuiOpen:" + TJCfg.GetModuleState(TJCfg.ModuleType.hutui));
            icon.gameObject.SetActive(true);
            this.iconDataItem = TJMain.Instance.GetIconData();
            this.icon.sprite = iconDataItem.iconSprite;
            TJMain.Instance.ShowIconEvent();
            return true;
        }
        else
        {
            // Hiding on failure removes an icon left by an earlier attempt once any condition
            // stops holding.
            Close();
            return false;
        }
    }
    public void Close(bool breakTry=false)
    {
        // Only breakTry stops the retry loop and refreshes the icon data; a plain Close just hides
        // the icon.
        if(breakTry)
        {
            hutuiTryOrder = false;
            TJMain.Instance.FreshAdData(ADTYPE.icon);
            TJMain.Instance.FreshIcon();
        }
        icon.gameObject.SetActive(false);
    }
    public void Click()
    {
        TJMain.Instance.OpenIconUrl(this.iconDataItem);
    }

    private void Update()
    {
        // On Android the back button arrives as Escape, so it quits the app through the SDK.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }
}
