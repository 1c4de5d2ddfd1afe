using UnityEngine;

public class DontDestroy : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
