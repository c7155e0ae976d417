/*
 * Holds money locally and shows it as text. MoneyIn adds to it, and MoneyOut empties it and
 * returns the whole amount. Money2Save moves that amount into the saved balance with coin effect 1
 * and saves at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The display is formatted with Money2Show, so large amounts appear rounded down.
/// </summary>
public class MoneyHere : MonoBehaviour
{
    public Text text;
    internal long money;
    // Start is called before the first frame update
    void Start()
    {
        text.text = "0";
    }

    public void MoneyIn(long v)
    {
        money += v;
        text.text = money.Money2Show();
    }
    public long MoneyOut()
    {
        var v= money;
        money = 0;
        text.text = money.Money2Show();
        return v;
    }
    public void Money2Save()
    {
        SingleMono<GameManager>.Instance.saveData.MoneyAddWithEffect(MoneyOut(),1);
        SingleMono<GameManager>.Instance.saveData.Save();
    }
}
