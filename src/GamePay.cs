/*
 * Sells the next floor unlock through the SDK's in-app purchases and then grants it. GameHighest
 * calls FreshPrice with the index of the next locked floor, which sets priceCur and the prompt
 * text. ClickBuy maps priceCur to a product and buys it, and SendGifts does the unlock. Each
 * purchase step is reported as a store event keyed by price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GamePay : SingleMono<GamePay>
{
    public Text text;
    public int[] priceRange;
    int priceCur=0;
private void Start()
    {
        TJIap.Param p = new TJIap.Param();
        // Each purchase returned when the query ends is consumed and gives one floor. That grant
        // is reported under new_store.
        p.cbi.Add(TJ.DevKit.EventType.结束, (List<TJIap.Param> list) =>
        {
            foreach (var _p in list)
            {
                Debug.LogError("Restore = " + _p.product.id + "=" + _p.product.name);
                TJIap.Consume(_p);
                SendGifts();
                TJGsa.Param gsa = new TJGsa.Param();
                gsa.id = "new_store";
                gsa.dic = new Dictionary<string, string> { { _p.product.price.ToString(), "patch" } };
                TJGsa.Event(gsa);
            }
        });
        TJIap.QueryAll(p);
    }

    public void FreshPrice(int i)
    {
        // A negative index keeps the last price and only switches the text to the all-unlocked
        // message.
        if (i >= 0)
        {
            priceCur = priceRange[i];
        }
        text.text=i>=0? $"是否花费{priceCur}元解锁下一层":"已解锁全部楼层";
    }
    public void ClickBuy()
    {
        // Development mode grants the floor without any purchase.
        if(SingleMono<GameManager>.Instance.runMode== GameManager.RunMode.Development)
        {
            SendGifts();
            return;
        }
        TJIap.Param p = new TJIap.Param();
        // Prices 1 to 7 pick a product; for example, priceCur 3 buys _coin3.
        switch (priceCur)
        {
            case 1:
                p.product = TJ.DM.Product._coin1;
                break;
            case 2:
                p.product = TJ.DM.Product._coin2;
                break;
            case 3:
                p.product = TJ.DM.Product._coin3;
                break;
            case 4:
                p.product = TJ.DM.Product._coin4;
                break;
            case 5:
                p.product = TJ.DM.Product._coin5;
                break;
            case 6:
                p.product = TJ.DM.Product._coin6;
                break;
            case 7:
                p.product = TJ.DM.Product._coin7;
                break;
        }
        // The 发放奖励 callback grants the floor and reports success. priceCur is read when the
        // callback fires, not when the purchase started.
        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            SendGifts();
            TJGsa.Param gsa = new TJGsa.Param();
            gsa.id = "store";
            gsa.dic = new Dictionary<string, string> { { priceCur.ToString(), "success" } };
            TJGsa.Event(gsa);
        });
        // The 不发奖励 callback only logs and reports fail; no floor is granted.
        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
        {
            Debug.LogError("支付失败");
            TJGsa.Param gsa = new TJGsa.Param();
            gsa.id = "store";
            gsa.dic = new Dictionary<string, string> { { priceCur.ToString(), "fail" } };
            TJGsa.Event(gsa);
        });
        TJIap.Purchase(p);
        {
            TJGsa.Param gsa = new TJGsa.Param();
            gsa.id = "store";
            gsa.dic = new Dictionary<string, string> { { priceCur.ToString(), "enter" } };
            TJGsa.Event(gsa);
        }
    }
    [ContextMenu("SendGifts")]
    public void SendGifts()
    {
        SingleMono<ShowInfo>.Instance.Show("下一层已解锁");
        SingleMono<GameHighest>.Instance.UnlockNextFloor();
        // Plays Close on the first Animator in this object's children, so the window closes after
        // any grant.
        GetComponentInChildren<Animator>().Play("Close");
    }
}
