/*
 * Debug button that fetches the waypoint lists from the first IslandDefaultType in the scene and
 * logs their count and every point by its list and point index.
 */
using UnityEngine;
using System.Collections.Generic;

[UnityEngine.ExecuteInEditMode]
public class TestGetWayPoints : MonoBehaviour
{

    public List<List<Vector3>> wp = new List<List<Vector3>>();
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(20, 40, 80, 20), "test"))
        {
            // The result replaces wp only when the button is pressed, and a scene with no
            // IslandDefaultType throws here.
            wp = GameObject.FindObjectOfType<IslandDefaultType>().GetWayPoint();
            Debug.Log("wp.counts:" + wp.Count);
            for (int i = 0; i < wp.Count; i++)
            {

                for (int j = 0; j < wp[i].Count; j++)
                {
                    Debug.Log("wp[" + i + "][" + j + "]:" + wp[i][j]);
                }
            }
        }
    }
}
