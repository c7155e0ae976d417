using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message to the player.
/// </summary>
public class ShowInfo : SingleMono<ShowInfo>
{
    public Text text;
    public void Show(string info)
    {
        text.text = info;
    }
}
