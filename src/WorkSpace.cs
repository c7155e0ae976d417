/*
 * Makes a floor earn coins once unlocked. Unlocking is paid for unless free, then hides the unlock
 * button and tells the Lift. Update then adds income × (level + 1) to MoneyHere each second, and
 * Load repeats the unlock steps for a saved unlocked floor.
 */
using UnityEngine;

/// <summary>
/// A floor: once unlocked it makes coins every second into its MoneyHere, more at higher levels.
/// </summary>
public class WorkSpace : Upgradable
{
    public enum State { Locked, Unlocked }
    public State state;
    public long income = 10;
    public long unlockPrice = 1000;
    internal MoneyHere moneyHere;
    float time;
    protected override void Awake()
    {
        base.Awake();
        moneyHere = GetComponent<MoneyHere>();
        transform.Find("UnlockButton(Stone)").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Unlock);
    }
    /// <summary>
    /// Charges the unlock price unless GameHighest.FreeUnLock is set.
    /// </summary>
    public void Unlock()
    {
        // When FreeUnLock is set, Pay is skipped, so no coins are taken and no message is shown.
        if (!SingleMono<GameHighest>.Instance.FreeUnLock && !Pay(unlockPrice))
        {
            return;
        }
        state = State.Unlocked;
        OnUnlocked();
        SingleMono<GameHighest>.Instance.FreshWorkSpaceUnlockableState();
    }
    void OnUnlocked()
    {
        transform.Find("UnlockButton(Stone)").gameObject.SetActive(false);
        SingleMono<Lift>.Instance.OnNewWorkSpaceUnlock(transform, this);
    }
    void Update()
    {
        if (state != State.Unlocked)
        {
            return;
        }
        time += Time.deltaTime;
        if (time >= 1)
        {
            // Subtracting keeps the leftover fraction, so 0.6 s frames pay at 1.2 s and 1.8 s.
            time -= 1;
            // Level 0 pays the base income; level 2 with income 10 pays 30.
            moneyHere.MoneyIn(income * (level + 1));
        }
    }
    public override void Load()
    {
        base.Load();
        if (state == State.Unlocked)
        {
            // Only OnUnlocked runs here, so no price is charged again.
            OnUnlocked();
        }
    }
}
