/*
 * When a collider tagged "ball" hits this object, it pushes the bails, reports the out to the
 * MatchReferee object and hides the ball.
 */
using UnityEngine;

public class wicketManager : MonoBehaviour
{
    Vector3 pos;
    Quaternion rotation;

    GameObject[] bails;
    // Start is called before the first frame update
    void Start()
    {
        // Bails are gathered once here, so ones spawned later are never pushed.
        bails = GameObject.FindGameObjectsWithTag("bail");
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.transform.tag == "ball")
        {
            print("wiket ");
            foreach(GameObject bail in bails)
            {
                // Integer ranges give an upward push of 100–199 and a random sideways push.
                bail.GetComponent<Rigidbody>().AddForce(new Vector3(0, Random.Range(100, 200), Random.Range(-50, 50)));
            }

            GameObject.Find("MatchReferee").GetComponent<matchrefere>().PlayerIsOut();
            other.gameObject.SetActive(false);
        }
    }
}
