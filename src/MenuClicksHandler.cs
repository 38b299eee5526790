/*
 * Main menu button handlers. Escape and QuitNo swap the main menu with a quit panel, and
 * ShowInstructions and CloseInstructions swap it with the instructions panel. Play loads the next
 * scene by build index, and the other buttons open external pages or share a score through
 * FacebookSharing.
 */
using UnityEngine;

public class MenuClicksHandler : MonoBehaviour {

    public FacebookSharing FacebookShare;

    public GameObject MainMenu;
    public GameObject QuitMenu;
    public GameObject Instructions;

	void Update () {

        // GetKeyDown fires once per press, and the activeSelf check stops a second press from
        // repeating the swap while the quit panel is open.
        if (Input.GetKeyDown(KeyCode.Escape) && QuitMenu.activeSelf == false)
        {
            QuitMenu.SetActive(true);
            MainMenu.SetActive(false);
        }
    }

    public void Play()
    {
        // The next build index must be the following screen.
        Application.LoadLevelAsync(Application.loadedLevel+1);
    }

    public void Share()
    {
        FacebookShare.ShareScoreOnFB();
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void QuitYes()
    {
        // Removes the GameMode key before quitting, so the next launch does not find it.
        PlayerPrefs.DeleteKey("GameMode");
        Application.Quit();
    }

    public void QuitNo()
    {
        // The activeSelf checks make a repeated click do nothing once the panels are already
        // swapped.
        if (QuitMenu.activeSelf == true)
        {
            QuitMenu.SetActive(false);
            MainMenu.SetActive(true);
        }
    }

    public void RateUs()
    {
        Application.OpenURL(string.Empty);
    }

    public void CloseInstructions()
    {
        if (Instructions.activeSelf == true)
        {
            Instructions.SetActive(false);
            MainMenu.SetActive(true);
        }
    }

    public void ShowInstructions()
    {
        if (Instructions.activeSelf == false)
        {
            Instructions.SetActive(true);
            MainMenu.SetActive(false);
        }
    }
}
