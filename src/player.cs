/*
 * Controls the player in the stair-climbing run. Each physics step it ends the run if the player
 * leaves x between -3.96 and 3.96 or falls below y 0. While the run is active it jumps and moves
 * forward; it also shows the score and applies the time scale. Touching a stair sets up the next
 * jump, adds a point and asks stairtcreator for another stair. Diamonds give 3 points, "ponit"
 * objects give 2, and hazards end the run. gameoverr acts only once, storing the score and
 * starting the end effects and sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class player : MonoBehaviour
{
    /// <summary>
    /// The score is static, so Start resets it for each new run.
    /// </summary>
    static int score=0;
    [SerializeField]
    private Rigidbody rb;
    [SerializeField]
    private float speed;
    [SerializeField]
    private GameObject camer;
    [SerializeField]
    private GameObject partical;
    [SerializeField]
    private Text tscore;
    [SerializeField]
    private float logicalspeed;
    [SerializeField]
    private GameObject[] particals;
    /// <summary>
    /// Time scale for the current speed. The pause menu reads it to restore that speed on resume.
    /// </summary>
    public float tim=1;
    static player p1;
    /// <summary>
    /// Starts at -1.5 so that the first 1.5 step gives a target z of 0.
    /// </summary>
    private float targetz=-1.5f;
    /// <summary>
    /// Starts true so the player jumps on the first physics step.
    /// </summary>
    private bool jump=true;
    private bool gameover;
    [SerializeField]
    private AudioSource jumpaudio;
    [SerializeField]
    private AudioSource gameoversound;
    public static player p2
    {
        get
        {
            if (p1 == null)
            {
                p1 = FindObjectOfType<player>();
            }
            return p1;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);
    }
    void FixedUpdate()
    {
        Debug.Log(PlayerPrefs.GetString("sound"));
        if (transform.position.x < -3.96f)
        {
            gameoverr();
        }
        if (transform.position.x > 3.96f)
        {
            gameoverr();
        }
        if (transform.position.y < 0)
        {
            gameoverr();
        }

        if (gameover==false)
        {
            movement();
            movementspeed();
        }
        tscore.text =score.ToString();
        Time.timeScale = tim;
    }
    void movement()
    {
        if (jump)
        {
            
            // Each jump moves the forward target by 1.5 units, one stair, and sets an upward
            // velocity.
            targetz +=  1.5f;
            rb.velocity = Vector3.up * speed;
           
           
            jump = false;
             
        }
        if (jump == false)
        {
            // Moves forward by logicalspeed units per physics step until the target z is reached.
            // This step is not multiplied by frame time.
            if (transform.position.z <= targetz)
            {
                transform.Translate(Vector3.forward *logicalspeed );
               
            }
           
        }
        if (Input.GetKey(KeyCode.Mouse0))
        {

            // While the pointer is held, the ray's direction x times 15 becomes the player's x; y
            // and z stay the same.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            transform.position = new Vector3(ray.direction.x * 15, transform.position.y, transform.position.z);
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "stairt")
        {
            jump = true;
            if (PlayerPrefs.GetString("sound") == "yes")
            {
                jumpaudio.Play();
            }
            score =score+1;
            // Sets a flag on the stair spawner's static instance so it creates the next stair.
            stairtcreator.st2.creat = true;
        }
        if (col.tag == "diamond")
        {
            Destroy(col.gameObject);
            score =score+ 3;
            Instantiate(partical, transform.position, Quaternion.identity);
        }
        if (col.tag == "destory")
        {
           

            gameoverr();
        }
        if (col.tag == "ponit")
        {
            Destroy(col.gameObject);
            score = score + 2;
            
        }
    }
    void gameoverr()
    {
        // The boundary checks keep firing each physics step after the run ends, so this guard
        // stops the effects from repeating.
        if (gameover)
        {
            return;
        }
        // FixedUpdate keeps applying tim, so resetting it to 1 plays the end effects at normal
        // speed.
        tim = 1;
        gameover = true;
        if (PlayerPrefs.GetString("vibrate") == "yes")
        {
            Handheld.Vibrate();
        }
        // Stores the run score shown on the game-over screen.
        PlayerPrefs.SetInt("score", score);
        particals[0].SetActive(true);
        particals[1].SetActive(true);
        if (PlayerPrefs.GetString("sound") == "yes")
        {
            gameoversound.Play();
        }
}
    /// <summary>
    /// Called only while the run is active. If no case matches, tim keeps its last value.
    /// </summary>
    void movementspeed()
    {

        // Every ten points raises the game speed. For example, 35 gives tens = 3 and a time scale
        // of 1.4. Below 20 no case matches, and past 129 the speed stays at 2.5.
        int tens = score / 10;
        switch (tens)
        {
            case 2:
                tim = 1.2f;
                break;
            case 3:
                tim = 1.4f;
                break;
            case 4:
                tim = 1.6f;
                break;
            case 5:
                tim = 1.8f;
                break;
            case 6:
                tim = 1.9f;
                break;
            case 7:
                tim = 2;
                break;
            case 8:
                tim = 2.1f;
                break;
            case 9:
                tim = 2.2f;
                break;
            case 10:
                tim = 2.3f;
                break;
            case 11:
                tim = 2.4f;
                break;
            case 12:
                tim = 2.5f;
                break;
        }
        
    }
}
