/*
 * Moves this object by keyboard and mouse each frame. WASD translates along local up, down, left
 * and right at MoveSpeed units per second, the scroll wheel moves it along local Z, and holding
 * the middle button pans it against the mouse motion.
 */
using UnityEngine;

public class CameraImageOutput : MonoBehaviour {

    public float MoveSpeed = 1;
    public GameObject island;
    public enum IslandNumber
    {
        ISLAND_5P,ISLAND_8P,ISLAND_12P
    }
    public IslandNumber islandNumber;
    private Rect CutRect = new Rect(0, 0, 1, 1);

    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.up * Time.deltaTime * MoveSpeed);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.down * Time.deltaTime * MoveSpeed);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
        }
        if (Input.GetAxis("Mouse ScrollWheel") != 0f)
        {
            // Scroll speed ignores MoveSpeed: a scroll of 0.1 at 60 fps moves about 0.17 units.
            gameObject.transform.Translate(new Vector3(0, 0, (Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 100)));
        }
        if (Input.GetMouseButton(2))
        {
            transform.Translate(Vector3.left * Input.GetAxis("Mouse X") * MoveSpeed);
            transform.Translate(Vector3.up * Input.GetAxis("Mouse Y") * -MoveSpeed);
        }
    }
}
