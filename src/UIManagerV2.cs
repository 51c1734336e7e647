using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerV2 : MonoBehaviour
{
    public GameObject controlsPanel;
    public string sceneToLoad = "BootUp";


void Start()
{
    controlsPanel.SetActive(false);
}


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            controlsPanel.SetActive(!controlsPanel.activeSelf);
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
            
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            #if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
            #else
            Application.Quit();
            #endif
        }
    }
}
