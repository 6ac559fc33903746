/*
 * Makes the camera follow the player. Each frame it eases the camera's height toward seven units
 * above the player and keeps it 11.15 units behind on z, leaving x unchanged. cm2 finds the
 * instance on first use.
 */
using UnityEngine;

public class camreposition : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    public float speed;
    static camreposition cm1;
    public static camreposition cm2
    {
        get
        {
            if (cm1 == null)
            {
                cm1 = FindObjectOfType<camreposition>();
            }
            return cm1;
        }
    }

    void Update()
    {
        transformpo();
      
    }
    void transformpo()
    {
        // The blend factor grows with frame time, so a larger speed closes the height gap faster.
        float t = speed * Time.deltaTime;
        transform.position = new Vector3(transform.position.x,Mathf.Lerp(transform.position.y,player.transform.position.y+7,t), player.transform.position.z-11.15f);
    }
}
