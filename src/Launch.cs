/*
 * Starts the game either fresh or from the save. When PlayerPrefs has no SaveData key, GameLaunch
 * invokes NoSaveData. Otherwise it loads the saved scene asynchronously, then restores that
 * scene's Upgradables with LoadSceneObj. The coroutines run on GameManager rather than on this
 * object, which is unloaded along with its scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Launch : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent NoSaveData;
    public void GameLaunch()
    {
        if(!PlayerPrefs.HasKey("SaveData"))
        {
            NoSaveData.Invoke();
        }
        else
        {
            SingleMono<GameManager>.Instance.StartCoroutine(LoadLaunchProcess());
        }
    }
    IEnumerator LoadLaunchProcess()
    {
        string sceneName = SingleMono<GameManager>.Instance.saveData.levelSceneName;
        Debug.LogError("1"+Time.time);
        yield return SceneManager.LoadSceneAsync(sceneName);
        Debug.LogError("2" + Time.time);
        // One more frame lets the new scene's objects start before saved state is pushed into
        // them.
        yield return null;
        SingleMono<GameManager>.Instance.saveData.LoadSceneObj();
    }

    /// <summary>
    /// Context-menu shortcut that always takes the new-game path, even when a save exists.
    /// </summary>
    [ContextMenu("GameLaunchNew")]
    public void GameLaunchNew()
    {
        NoSaveData.Invoke();
    }
    /// <summary>
    /// Editor shortcut that loads synchronously. LoadScene only completes on the next frame, so the
    /// saved state is applied one frame later.
    /// </summary>
    [ContextMenu("GameLaunchLoad")]
    public void GameLaunchLoad()
    {
        string sceneName = SingleMono<GameManager>.Instance.saveData.levelSceneName;
        SceneManager.LoadScene(sceneName);
        SingleMono<GameManager>.Instance.StartCoroutine(LoadSceneObjNextFrame());
    }
    IEnumerator LoadSceneObjNextFrame()
    {
        yield return null;
        SingleMono<GameManager>.Instance.saveData.LoadSceneObj();
    }
}
