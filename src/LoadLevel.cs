/*
 * Hides the particle system, then loads the main menu if a tutorial-completion file exists in
 * persistent data, and otherwise the tutorial scene.
 */
using UnityEngine;
using System.IO;

public class LoadLevel : MonoBehaviour {
    public GameObject particleSystem;

    public void GoToMainMenu()
    {
        particleSystem.SetActive(false);
        if (File.Exists(Application.persistentDataPath + "/tutorialpassed.dat"))
        {
            Application.LoadLevel("MainMenu");
        }
        else
        {
            Application.LoadLevel("tutorial");
        }
    }
}
