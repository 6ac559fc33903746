/*
 * Destroys any object tagged "Finish" that enters this object's trigger collider.
 */
using UnityEngine;

public class destoryer : MonoBehaviour
{
    [SerializeField]
    private int no;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Finish")
        {
            Destroy(col.gameObject);
        }
    }
}
