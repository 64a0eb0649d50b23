using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading scene: loads the scene that Scene_No names.
/// </summary>
public class Loading : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("Scene_No"));
    }
}
