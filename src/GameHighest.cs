/*
 * Handles floor unlocking, the two paid level passes, and autosaving for the scene's workspaces.
 * Floors unlock in array order: only the first Locked entry in workSpaces shows its unlock button,
 * and its index sets GamePay's price. Start refreshes those buttons and replays OnPassLv2Every if
 * the save says level 2 was passed. It then saves every five seconds for as long as the object
 * lives. UnlockNextFloor presses that button in code with FreeUnLock raised.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameHighest : SingleMono<GameHighest>
{
    /// <summary>
    /// Raised only while UnlockNextFloor's simulated click runs.
    /// </summary>
    internal bool FreeUnLock;
    [ArrayEx]
    public WorkSpace[] workSpaces;
    public UnityEngine.Events.UnityEvent OnPassLv2;
    public UnityEngine.Events.UnityEvent OnPassLv2Every;
    public UnityEngine.Events.UnityEvent OnPassLv1;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        FreshWorkSpaceUnlockableState();
        if(SingleMono<GameManager>.Instance.saveData.Lv2Passed)
        {
            OnPassLv2Every.Invoke();
        }

        while (true)
        {
            // WaitForSeconds uses scaled time, so autosaving stops while timeScale is 0.
            yield return new WaitForSeconds(5);
            SingleMono<GameManager>.Instance.saveData.Save();
            Debug.LogError("SaveFinish");
        }
    }

    [ContextMenu("UnlockNextFloor")]
    public void UnlockNextFloor()
    {
        var workSpace = workSpaces.FirstOrDefault(q => q.state == WorkSpace.State.Locked);
        if(workSpace==null)
        {
            // When nothing is left locked, -1 makes GamePay show its all-unlocked text.
            SingleMono<GamePay>.Instance.FreshPrice(-1);
            return;
        }
        FreeUnLock = true;
        // The button's own onClick listeners do the unlock, so this path needs a child named
        // exactly "UnlockButton(Stone)".
        workSpace.transform.Find("UnlockButton(Stone)").GetComponent<Button>().onClick.Invoke();
        FreeUnLock = false;
    }
    [ContextMenu("FreshWorkSpaceUnlockableState")]
    public void FreshWorkSpaceUnlockableState()
    {
        var workSpace = workSpaces.FirstOrDefault(q => q.state == WorkSpace.State.Locked);
        if (workSpace == null)
        {
            // Once every floor is unlocked, the buttons are left as they are.
            return;
        }
        for (int i = 0; i < workSpaces.Length; i++)
        {
            var w = workSpaces[i];
            if(w==workSpace)
            {
                w.transform.Find("UnlockButton(Stone)").gameObject.SetActive(true);
                // The workspace index picks the price; for example, the third workspace uses
                // priceRange[2].
                SingleMono<GamePay>.Instance.FreshPrice(i);
            }
            else
            {
                w.transform.Find("UnlockButton(Stone)").gameObject.SetActive(false);
            }
        }
    }
    public void CostMoneyPassLv1()
    {
        if(SingleMono<GameManager>.Instance.saveData.Money<10000000)
        {
            return;
        }
        // Level 1 needs 10,000,000 and spends the whole balance, not just that amount.
        SingleMono<GameManager>.Instance.saveData.Money = 0;
        OnPassLv1.Invoke();
        SingleMono<GamePassEffect>.Instance.Play(GamePassEffect.EffectType.PassLv1);
    }
    public void CostMoneyPassLv2()
    {
        if (SingleMono<GameManager>.Instance.saveData.Money < 1000000000)
        {
            return;
        }
        // Level 2 takes exactly 1,000,000,000 and keeps the rest. The flag reaches disk at the
        // next autosave.
        SingleMono<GameManager>.Instance.saveData.Money -= 1000000000;
        SingleMono<GameManager>.Instance.saveData.Lv2Passed = true;
        OnPassLv2.Invoke();
        OnPassLv2Every.Invoke();
    }
}
