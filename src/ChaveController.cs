using UnityEngine;

/// <summary>
/// Marks whether a wrench fault has already been hit once, so that the wheel swap runs only on the
/// first hit.
/// </summary>
public class ChaveController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool segundohit=false;
}
