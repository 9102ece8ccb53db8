using UnityEngine;

/// <summary>
/// Spins about its local z axis at RotationSpeed degrees per second; a negative value reverses the
/// spin.
/// </summary>
public class RotatePlatform : MonoBehaviour
{
    [SerializeField]
    private float RotationSpeed;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
    }
}
