/*
 * Maps each EffectType to a UnityEvent set up in the Inspector, so other code can start these
 * effects by enum; GameHighest plays PassLv1 when level 1 is paid for. LoadLv2 starts an async
 * load of scene Game2.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GamePassEffect : SingleMono<GamePassEffect>
{
    public enum EffectType { GameBefore, PassLv1,PassLv2}
    public UnityEvent GameBefore;
    public UnityEvent PassLv1;
    public UnityEvent PassLv2;
    /// <summary>
    /// Context-menu shortcut that plays the PassLv1 event by hand.
    /// </summary>
    [ContextMenu("Test1")]
    public void Test1()
    {
        Play(EffectType.PassLv1);
    }
    public void Play(EffectType t)
    {
        switch (t)
        {
            case EffectType.GameBefore:
                GameBefore.Invoke();
                break;
            case EffectType.PassLv1:
                PassLv1.Invoke();
                break;
            case EffectType.PassLv2:
                PassLv2.Invoke();
                break;
            default:
                break;
        }
    }
    [ContextMenu("LoadLv2")]
    public void LoadLv2()
    {
        SceneManager.LoadSceneAsync("Game2");
    }
}
