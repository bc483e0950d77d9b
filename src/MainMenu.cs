/*
 * Handles the menu buttons: StartGame loads the scene named in levelToLoad, QuitGame calls
 * Application.Quit, and the settings buttons show or hide settingsWindow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public string levelToLoad;
    public GameObject settingsWindow;

    public void StartGame()
    {
        SceneManager.LoadScene(levelToLoad);
    }

    public void SettingsButton()
    {
        settingsWindow.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CloseSettingsWindow()
    {
        settingsWindow.SetActive(false);
    }
}
