using UnityEngine;
using UnityEngine.UI;

public class tutorialController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Button on this object; clicking deactivates the whole panel.
        GetComponent<Button>().onClick.AddListener(disableFunction);
    }

    void disableFunction()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
