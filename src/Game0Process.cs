/*
 * Freezes and resumes this object's Animator by setting its speed to 0 or 1, and GameBegin loads
 * scene Game1 by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Game0Process : MonoBehaviour
{
    Animator ani;
    private void Awake()
    {
        ani = GetComponent<Animator>();
    }
    public void AniPause()
    {
        ani.speed=0;
    }
    public void AniContiue()
    {
        ani.speed = 1;
    }
    public void GameBegin()
    {
        SceneManager.LoadScene("Game1");
    }
}
