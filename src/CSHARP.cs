/*
 * Public scene-loading methods by build index, covering relative steps from the active scene and
 * fixed indices 0, 1 and 4, plus a method that quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CSHARP : MonoBehaviour
{
    public void NextScene(){
        // From build index 2, this loads index 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void PreviousScene(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
    }

    public void MainMenu(){
        SceneManager.LoadScene(0);
    }

    public void QuitGame(){
        Application.Quit();
    }

    public void Restart(){
        SceneManager.LoadScene(1);
    }

    public void Bonus(){
        SceneManager.LoadScene(4);
    }

    public void Navodila(){
        SceneManager.LoadScene(4);
    }
}
