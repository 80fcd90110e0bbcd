using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;

    void Awake()
    {
        // Ensure there's only one instance
        if (instance != null)
        {
            Debug.Log("Detected multiple instances of game manager - destroyed the duplicate.");
            Destroy(this);
            return;
        }

        instance = this;       
    }

    void OnDestroy()
    {
        // Clear the instance when the GameManager is destroyed
        if (instance == this)
        {
            instance = null;
        }
    }

    void Update()
    {
       
    }
}
