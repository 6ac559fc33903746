/*
 * Handles each stair. On start, a roll may reveal the diamond child object. Stairs whose staris
 * value is 5 or 6 slide side to side between x -1.3 and 1.3 at two units per second. The two types
 * give the shared flag opposite meanings, so with the default true they start in opposite
 * directions.
 */
using UnityEngine;

public class stairs : MonoBehaviour
{
    [SerializeField]
    private GameObject dimond;
    [SerializeField]
    private int staris;
    int random;
    bool trans=true;
    void Start()
    {
        // Integer Range leaves out 10, so the roll is 1 to 9. Only a roll of 2 shows the diamond,
        // a one-in-nine chance.
        random = UnityEngine.Random.Range(1, 10);
        if (random == 2)
        {
            dimond.SetActive(true);
        }
        transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);
    }
    // Update is called once per frame
    void Update()
    {
       
        // When trans is true the stair moves right. Past 1.3 it flips to false and turns back, and
        // below -1.3 it flips to true again. Translate moves along the stair's own axes, while the
        // bounds check world x.
        if (staris == 5)
        {
            if (transform.position.x > 1.3f)
            {
                trans = false;
            }
            if (transform.position.x<-1.3f)
            {
                trans = true;
            }
            if (trans ==true)
            {
                transform.Translate(Vector3.right * 2* Time.deltaTime);
            }
            if (trans == false)
            {
                transform.Translate(Vector3.left * 2 * Time.deltaTime);
            }
        }

        // Same bounce, but true means move left, so a stair starting with the default true heads
        // left first.
        if (staris == 6)
        {
            if (transform.position.x > 1.3f)
            {
                trans = true;
            }
            if (transform.position.x < -1.3f)
            {
                trans = false;
            }
            if (trans == false)
            {
                transform.Translate(Vector3.right * 2 * Time.deltaTime);
            }
            if (trans == true)
            {
                transform.Translate(Vector3.left * 2 * Time.deltaTime);
            }
        }
    }
}
