using UnityEngine;

/// <summary>
/// Removes itself on load, so this object never stays in the scene.
/// </summary>
public class BlurBgCamera : MonoBehaviour
{
    void Awake()
    {
        Destroy(this.gameObject);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
