/*
 * Snaps the attached object to the cursor's world position whenever OnBeginDrag is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class dragAsULike : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void OnBeginDrag()
    {
        print($"mousePosition {Camera.main.ScreenToWorldPoint(Input.mousePosition)}");
        Vector3 mouseposition= Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Going through Vector2 sets z to 0 instead of the camera's depth.
        transform.position = new Vector2(mouseposition.x, mouseposition.y);
    }
}
