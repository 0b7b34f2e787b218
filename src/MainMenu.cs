/*
 * Menu buttons that load the MainGame scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame () 
    {
        SceneManager.LoadScene("MainGame");
    }

    public void QuitGame () 
    {
        Application.Quit();
    }
}
