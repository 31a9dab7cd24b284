using UnityEngine;
using UnityEngine.SceneManagement;

public class AnarchyButtonPress : MonoBehaviour
{

    public string sceneName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any left click anywhere loads the scene, with no check for what was clicked.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Pressed left click.");
            // The scene name must be in the build settings or loading fails.
            SceneManager.LoadScene(sceneName);
            
        }

       
    }
}
