using UnityEngine;

public class RotataryScript : MonoBehaviour {
    private float speed = 50;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Scaled by deltaTime: 50 degrees per second around the local up axis at any frame rate.
        transform.Rotate(Vector3.up, speed * Time.deltaTime);
    }
}
