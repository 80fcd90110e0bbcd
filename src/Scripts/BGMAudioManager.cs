using UnityEngine;

public class BGMAudioManager : MonoBehaviour
{
    public static BGMAudioManager instance;

    void Awake()
    {
        // Check if an instance already exists
        if (instance != null && instance != this)
        {
            // If another instance exists, destroy this duplicate object
            Destroy(gameObject);
            return;
        }

        // Set the singleton instance to this object
        instance = this;

        // Prevent this GameObject from being destroyed when loading new scenes
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
