using UnityEngine;

public class Bounds : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Keeps the object inside a fixed rectangle: x within ±11.75, y within ±6.25, z unchanged.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -11.75f, 11.75f), Mathf.Clamp(transform.position.y, -6.25f, 6.25f), transform.position.z);
    }
}
