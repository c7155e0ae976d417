using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Level and hire state of the lift or a floor, bought with coins. This state is what SaveData saves.
/// </summary>
public class Upgradable : MonoBehaviour
{
    public int saveDataIndex;
    public int level;
    public bool hired;
    public long upgradePrice = 100;
    public long hirePrice = 1000;
    public Button HireButton, UpgradeButton, TapInfoButton;
    public UnityEvent OnHire;
    protected virtual void Awake()
    {
        HireButton.onClick.AddListener(Hire);
        UpgradeButton.onClick.AddListener(Upgrade);
    }
    /// <summary>
    /// Takes the price from the money. With too few coins it says so and takes nothing.
    /// </summary>
    protected bool Pay(long price)
    {
        var data = SingleMono<GameManager>.Instance.saveData;
        if (data.Money < price)
        {
            SingleMono<ShowInfo>.Instance.Show("金币不足");
            return false;
        }
        data.Money -= price;
        return true;
    }
    public void Upgrade()
    {
        if (Pay(upgradePrice))
        {
            level++;
        }
    }
    /// <summary>
    /// Hiring is paid once.
    /// </summary>
    public void Hire()
    {
        if (hired || !Pay(hirePrice))
        {
            return;
        }
        hired = true;
        OnHire.Invoke();
    }
    public string SaveData()
    {
        return JsonUtility.ToJson(this);
    }
    /// <summary>
    /// Applies the state just loaded into the fields.
    /// </summary>
    public virtual void Load()
    {
        if (hired)
        {
            OnHire.Invoke();
        }
    }
}
