using UnityEngine;

/// <summary>
/// Holds no behaviour yet; Start and Update are both empty.
/// </summary>
public class CsLightning : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
