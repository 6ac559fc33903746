/*
 * Runs the game-over screen. On start it may show an ad and displays the last run's score from
 * preferences. Each frame it raises the stored high score to the run score when that is larger,
 * then displays the best. Its buttons show the leaderboard, restart the game scene, or return to
 * the menu, showing an ad first if one is ready.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class gameoverui : MonoBehaviour
{
    [SerializeField]
    private Text hscoredi;
    [SerializeField]
    private Text score;


    void Start()
    {
        // Range with int bounds excludes the top value, so roll is 1 to 5 and an ad plays in 2 of 5
        // cases.
        int roll = UnityEngine.Random.Range(1, 6);

        if (roll == 4 || roll == 5)
        {
            Advertisement.Show();
        }

        score.text=PlayerPrefs.GetInt("score").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, but it writes only once: on the first frame the run score is
        // higher than the stored best.
        if (PlayerPrefs.GetInt("hscore") < PlayerPrefs.GetInt("score"))
        {
            PlayerPrefs.SetInt("hscore", PlayerPrefs.GetInt("score"));
        }
        hscoredi.text = PlayerPrefs.GetInt("hscore").ToString();
    }
    public void showleaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            // When the user is not signed in, this only starts sign-in, so the board needs another
            // press.
            Social.localUser.Authenticate(sucess =>
            {
               
            });
        }

    }

    public void returnbutton()
    {
        SceneManager.LoadScene("playgame");
    }

    public void homebutton()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        SceneManager.LoadScene("mainmenu");
    }
}
