using UnityEngine;

public class DefectControl : MonoBehaviour
{
    /// <summary>
    /// Colour label for a fault; it is not read anywhere in this code.
    /// </summary>
    public string color;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
