/*
 * Shows the saved money balance and animates coin gains. It subscribes to moneyChanged in Start
 * and unsubscribes in OnDestroy. Position 0 refreshes the text at once. Any other value flies a
 * copy of effectPerfab from effectPosA (for 1) or effectPosA2 to effectPosB, then updates the
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyUI : MonoBehaviour
{
    public Text moneyText;
    public GameObject effectPerfab;
    public Transform effectPosA,effectPosA2,effectPosB;
    public float effectDuring=1;
    void Start()
    {
        FreshMoney();
        SingleMono<GameManager>.Instance.saveData.moneyChanged += SaveData_moneyChanged;
    }

    private void OnDestroy()
    {
        SingleMono<GameManager>.Instance.saveData.moneyChanged -= SaveData_moneyChanged;
    }

    private void SaveData_moneyChanged(int effectPos)
    {
        if(effectPos==0)
        {
            FreshMoney();
        }
        else
        {
            FreshMoneyByEffect(effectPos);
        }
    }


    void FreshMoney()
    {
        moneyText.text = SingleMono<GameManager>.Instance.saveData.Money.Money2Show();
    }

    [ContextMenu("TestEffect")]
    public void FreshMoneyByEffectTest()
    {
        SingleMono<GameManager>.Instance.saveData.MoneyAddWithEffect(5, 1);
    }
    void FreshMoneyByEffect(int effectPos)
    {
        StartCoroutine(EffectProcess(effectPos));
    }
    IEnumerator EffectProcess(int effectPos)
    {
        // The balance is read when the effect starts, so when the coin lands the text shows the
        // total as of this gain.
        long total = SingleMono<GameManager>.Instance.saveData.Money;
        var ins = Instantiate(effectPerfab, transform);
        var posA = effectPos == 1 ? effectPosA : effectPosA2;
        ins.transform.position = posA.position;
        ins.SetActive(true);
        float t = 0;
        while (t<effectDuring)
        {
            yield return null;
            t += Time.deltaTime;
            // t / effectDuring runs from 0 to 1; with effectDuring 1, at t 0.5 the coin is
            // halfway. Both ends are read again each frame, so moving anchors are followed.
            ins.transform.position = Vector3.Lerp(posA.position, effectPosB.position, t / effectDuring);
        }
        Destroy(ins);
        this.moneyText.text = total.Money2Show();
    }
}
