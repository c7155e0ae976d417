/*
 * Changes how the hire, info and upgrade buttons on every Upgradable below this object look:
 * EnterA makes them transparent and EnterB turns them white again. Only the image and child text
 * colours change; the buttons stay active.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterGame : MonoBehaviour
{
    void ButtonHide(Button b)
    {
        // Unity's overloaded bool check also skips destroyed buttons, so missing references are
        // ignored.
        if (!b)
        {
            return;
        }
        b.image.color = Color.clear;
        // Only the first Text found on the button or its children is recoloured.
        var t = b.GetComponentInChildren<Text>();
        if (t)
        {
            t.color = Color.clear;
        }
    }
    void ButtonShow(Button b)
    {
        if (!b)
        {
            return;
        }
        b.image.color = Color.white;
        var t = b.GetComponentInChildren<Text>();
        if (t)
        {
            t.color = Color.white;
        }
    }
    public void EnterA()
    {
        var ups = transform.GetComponentsInChildren<Upgradable>();
        foreach (var up in ups)
        {
            ButtonHide(up.HireButton);
            ButtonHide(up.TapInfoButton);
            ButtonHide(up.UpgradeButton);
        }
    }
    public void EnterB()
    {
        var ups = transform.GetComponentsInChildren<Upgradable>();
        foreach (var up in ups)
        {
            ButtonShow(up.HireButton);
            ButtonShow(up.TapInfoButton);
            ButtonShow(up.UpgradeButton);
        }
    }
}
