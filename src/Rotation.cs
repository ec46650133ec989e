using UnityEngine;

public class Rotation : MonoBehaviour
{
    private void Start()
    {
        // Halves game speed for the whole scene on start; other scripts reset it to 1.
        Time.timeScale = .5f;
    }
    // Update is called once per frame
    private void Update()
    {
        // At the set scale this turns 20 degrees per scaled second, which is 10 real degrees per
        // second at 0.5.
        transform.Rotate(Vector3.up * Time.deltaTime * 20);
    }
}
