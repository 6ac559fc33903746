/*
 * Removes its object once its particle system stops playing. When no is 1, it also loads the
 * game-over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class particlas : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem parti;
    [SerializeField]
    private int no;
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (!parti.isPlaying)
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this check still runs after the
            // call above.
            if (no == 1)
            {
                loadscen();
                Destroy(gameObject);
            }

          
        }
    }
    void loadscen()
    {
        SceneManager.LoadScene("gameover");
    }
}
