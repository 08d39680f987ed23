using UnityEngine;

/// <summary>
/// Keeps the sound object alive across scene loads.
/// </summary>
public class SoundHold : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
            DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
