/*
 * Handles the pause menu's buttons and its sensitivity slider. ClickButton may play a click, then
 * acts on the button name: it resumes play, reloads "Favela_Scene", or loads "MainMenu". Each of
 * these sets Time.timeScale back to 1. It then destroys the menu object.
 */
using UnityEngine;
using UnityEngine.UI;
public class PauseMenu : MonoBehaviour
{
    public AudioClip click;
    public Slider slider;

    private void Start()
    {
        
    }

    public void ClickButton(string name)
    {
        // The click plays only when the "Sounds" preference is exactly the string "True".
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            GetComponent<AudioSource>().PlayOneShot(click);

        if (name.Equals("resume")) 
        {
            Time.timeScale = 1;
            FindObjectOfType<GamePlayController>().setPauseStatus(false);
        }
        else if (name.Equals("replay"))
        {
            Time.timeScale = 1;
            ah_InGameController.Instance.LoadingScreen("Favela_Scene");
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnReplayButton();
            }
        }
        else if (name.Equals("main"))
        {
            Time.timeScale = 1;
            ah_InGameController.Instance.LoadingScreen("MainMenu");
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnHomeButton();
            }
        }
      

        // This runs for any name, so an unrecognized one closes the menu without resetting
        // Time.timeScale.
        Destroy(this.gameObject);
        
    }

    public void SetSliderValue()
    {
        // MouseLooking reads "sens" only in its Start, so an existing instance keeps its old
        // sensitivity.
        PlayerPrefs.SetFloat("sens",slider.value);
    }

   
}
