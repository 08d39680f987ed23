using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler that loads the "HowTo" scene; the scene name must match an entry in the build
/// settings.
/// </summary>
public class BackToMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ChangeScene);
    }

    void ChangeScene() {
        SceneManager.LoadScene("HowTo");
    }
}
