/*
 * Handles the in-game pause controls. Start resets the time scale to 1, pause freezes time and
 * shows the panel, resume restores the player's current speed, and home may show an ad before
 * loading the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class playscreenbutton : MonoBehaviour
{
    [SerializeField]
    private GameObject buttons;
    void Start()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void pushbutton()
    {
        Time.timeScale = 0;
        buttons.SetActive(true);
    }
    public void resumbtton()
    {
        // Physics steps stop at a time scale of 0, so the player's loop cannot restore the speed;
        // tim is reapplied here to keep the score-based speed.
        Time.timeScale = player.p2.tim;
        buttons.SetActive(false);
    }
    public void homebutton()
    {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
        SceneManager.LoadScene("mainmenu");
    }

}
