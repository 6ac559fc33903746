/*
 * Runs the main menu. On start it activates the Play Games platform, sets the vibration and sound
 * toggle images from stored preferences, and begins sign-in. Its public methods are button
 * handlers. The two toggles keep the stored "yes"/"no" string and the shown sprite in step, with
 * index 1 meaning on and 0 off, and they close the settings panel after each change. Whenever a
 * scene loads, the stored high score is reported to the leaderboard if the user is signed in.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;


public class buttonmanger : UnityEngine.MonoBehaviour
{
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private Image vibreat;
    [SerializeField]
    private Image soundim;
    [SerializeField]
    private Sprite[] vib;
    [SerializeField]
    private Sprite[] sound;

    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        PlayGamesPlatform.Activate();
        // Any stored value other than "yes", including a key that was never set, selects sprite 0,
        // the off image.
        vibreat.sprite = vib[PlayerPrefs.GetString("vibrate") == "yes" ? 1 : 0];
        soundim.sprite = sound[PlayerPrefs.GetString("sound") == "yes" ? 1 : 0];
        Social.localUser.Authenticate(sucess =>
        {
           
        });
    }

    /// <summary>
    /// Unity calls this after a scene load, so the best score is resent on every scene change;
    /// scorereport does nothing when the user is not signed in.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        scorereport(PlayerPrefs.GetInt("hscore"));
    }

    public void showleaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            // When the user is not signed in, this only starts sign-in, so the player must press
            // again to see the board.
            Social.localUser.Authenticate(sucess =>
            {
                
            });
        }

    }
    /// <summary>
    /// Static so other scripts can call it without an instance. The result of the report is
    /// ignored.
    /// </summary>
    public static void scorereport(int score)
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool sucess) =>
            {
               
            });
        }

    }
    public void settingbutton()
    {
        buttons.SetActive(true);
    }
    public void playbutton()
    {
        SceneManager.LoadScene("playgame");
    }

    public void vibreatbutton()
    {
        // The shown sprite, not the stored string, decides the new state, so the two must stay in
        // agreement; Start is what first makes them match.
        if (vibreat.sprite == vib[0])
        {
            PlayerPrefs.SetString("vibrate", "yes");
            vibreat.sprite = vib[1];
        }
        else
        {
            PlayerPrefs.SetString("vibrate", "no");
            vibreat.sprite = vib[0];
        }
        buttons.SetActive(false);
    }
    public void soundbutton()
    {

        // Same toggle as vibration: sprite 0 means off, so pressing switches to on, stores "yes"
        // and shows sprite 1.
        if (soundim.sprite == sound[0])
        {
            PlayerPrefs.SetString("sound", "yes");
            soundim.sprite = sound[1];
        }
        else
        {
            PlayerPrefs.SetString("sound", "no");
            soundim.sprite = sound[0];
        }
        buttons.SetActive(false);
    }
}
