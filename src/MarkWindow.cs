/*
 * Asks the player to rate the game and pays a one-time reward of 50000 money. Start shows the
 * window after 300 seconds of real time, then every 120 seconds until saveData.marked is set. In
 * SDKFunc mode, Show and Mark do nothing once marked, and Show also needs ads on. Development mode
 * skips those checks, so the reward can be claimed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarkWindow : SingleMono<MarkWindow>
{
    public void Mark()
    {
        var data = SingleMono<GameManager>.Instance.saveData;
        if (SingleMono<GameManager>.Instance.runMode == GameManager.RunMode.SDKFunc)
        {
            if (data.marked)
            {
                return;
            }
        }
        TJSDKBase.Instance.RateGame(SingleMono<GameManager>.Instance.channel);
        // The reward comes right after the rate request, not after a confirmed rating, and is
        // saved at once.
        data.MoneyAddWithEffect(50000);
        data.marked = true;
        data.Save();
        SingleMono<ShowInfo>.Instance.Show("取得了启动资金");
        GetComponentInChildren<Animator>().Play("Close");
    }
    public void Show()
    {
        if(SingleMono<GameManager>.Instance.runMode==GameManager.RunMode.Development)
        {
        }
        else
        {
            if (SingleMono<GameManager>.Instance.saveData.marked ==true)
            {
                return;
            }
            if (SingleMono<GameManager>.Instance.AdsOn == false)
            {
                return;
            }
        }
        this.transform.Find("windowIns").gameObject.SetActive(true);
    }
    private IEnumerator Start()
    {
        // Real time, so a paused game still counts down to the prompt.
        yield return new WaitForSecondsRealtime(300);
        Show();
        while (SingleMono<GameManager>.Instance.saveData.marked == false)
        {
            yield return new WaitForSecondsRealtime(120);
            Show();
        }
    }
}
