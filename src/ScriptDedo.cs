using UnityEngine;

/// <summary>
/// Finger sprite that follows the mouse in place of the hidden system cursor; its z stays fixed.
/// </summary>
public class ScriptDedo : MonoBehaviour
{


    public Camera cam;
    // Use this for initialization
    void Start()
    {
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mousePosition = Input.mousePosition;
        Vector3 worldMousePosition = cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, transform.position.z));
        transform.position = new Vector3(worldMousePosition.x, worldMousePosition.y, transform.position.z);
    }
}
