using UnityEngine;

public class stairtcreator : MonoBehaviour
{
    [SerializeField]
    private GameObject[] stairts;
    [SerializeField]
    private float distance;
    public bool creat;
    static stairtcreator st1;
    public static stairtcreator st2
    {
        get
        {
            if (st1 == null)
            {
                st1 = FindObjectOfType<stairtcreator>();
            }
            return st1;
        }
    }

    void Update()
    {
        // One landing asks for one stair: a random prefab, placed distance ahead of the ball.
        if (creat)
        {
            Instantiate(stairts[UnityEngine.Random.Range(0, stairts.Length)], new Vector3(0, 0, player.p2.transform.position.z + distance), Quaternion.identity);
            creat = false;
        }
    }
}
