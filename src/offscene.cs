using UnityEngine;

public class offscene : MonoBehaviour
{

    public Vector3 speed = new Vector3(0, 0, -5);
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speed units per second in local space, independent of frame
        // rate.
        transform.Translate(speed * Time.deltaTime);
    }

}
