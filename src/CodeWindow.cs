/*
 * Redeems 12-character codes typed into an input field, checking them against the codeStrs table
 * set in the Inspector. The first six characters must match a CodeStr head. The remaining six must
 * parse as an integer inside that entry's range. Each head can be redeemed only once per save,
 * recorded in saveData.codeUsed. A valid code then scales money, unlocks the next floor, or both.
 */
using System;
using System.Linq;
using UnityEngine;

public class CodeWindow : MonoBehaviour
{
    [Serializable] public class CodeStr
    {
        public string head;
        /// <summary>
        /// Inclusive at both ends.
        /// </summary>
        public Vector2Int range;
        /// <summary>
        /// Multiplies current money, and 0 means no coin reward.
        /// </summary>
        public float moneyP;
        public bool unLockNextFloor;
    }
    public CodeStr[] codeStrs;
    public void Show()
    {
        this.transform.Find("windowIns").gameObject.SetActive(true);
    }
    public void EnterCode(UnityEngine.UI.InputField text)
    {
        if(text.text.Length!=12)
        {
            SingleMono<ShowInfo>.Instance.Show("兑换码错误");
            return;
        }
        string head = text.text.Substring(0, 6);
        // Heads match exactly, and when two entries share a head the first one wins.
        var codeS = codeStrs.FirstOrDefault(q => q.head == head);
        if(codeS==null)
        {
            SingleMono<ShowInfo>.Instance.Show("兑换码错误");
            return;
        }
        int num;
        // int.TryParse accepts a leading sign or surrounding spaces, so such input is rejected
        // only if it falls outside the range.
        if(!int.TryParse(text.text.Substring(6),out num))
        {
            SingleMono<ShowInfo>.Instance.Show("兑换码错误");
            return;
        }
        if(num<codeS.range.x || num>codeS.range.y)
        {
            SingleMono<ShowInfo>.Instance.Show("兑换码错误");
            return;
        }
        var data = SingleMono<GameManager>.Instance.saveData;
        if (data.codeUsed.Contains(head))
        {
            SingleMono<ShowInfo>.Instance.Show("已使用同类型兑换码");
            return;
        }
        // The head is marked as used before any reward is given, and it is written to disk at the
        // next save.
        data.codeUsed.Add(head);
        if(codeS.moneyP!=0)
        {
            long money = data.Money;
            // Example: 1000 money with moneyP 1.5 gives 1500, so 500 is added with the coin
            // effect. A moneyP below 1 gives a negative amount.
            long nowMoney = (long)(money * codeS.moneyP);
            data.MoneyAddWithEffect(nowMoney - money);
            SingleMono<ShowInfo>.Instance.Show("取得了金币奖励!");
        }
        if(codeS.unLockNextFloor)
        {
            SingleMono<GameHighest>.Instance.UnlockNextFloor();
            SingleMono<ShowInfo>.Instance.Show("直接解锁下一层!");
        }
    }
}
