/*
 * On Awake, picks one of two scene buildings at random and places a copy on every child of this
 * object's first child, so all tiles in that row get the same building. The two source buildings
 * are found by name once and cached in a static array shared by every instance.
 */
using UnityEngine;

public class BuildingCreator : MonoBehaviour
{
    private static GameObject[] m_buildings;

    private static GameObject[] buildings
    {
        get
        {
            if (m_buildings == null)
            {
                // Filled only on first access; GameObject.Find returns null when no active object
                // has that name, and the .gameObject call then throws.
                m_buildings = new GameObject[2];
                m_buildings[0] = GameObject.Find("building_test_Big").gameObject;
                m_buildings[1] = GameObject.Find("building_test_Small").gameObject;
            }
            return m_buildings;
        }
    }

    // Use this for initialization
	void Start ()
	{
	    
	}

    void Awake()
    {
        // Random.Range with int arguments excludes the upper bound, so i is 0 or 1, matching the
        // two cached buildings; one choice is made per object, not per tile.
        int i = UnityEngine.Random.Range(0, 2);
        GameObject rowMgr = gameObject.transform.GetChild(0).gameObject;
        for (int r = 0; r < rowMgr.transform.childCount; r++)
        {
            GameObject tile = rowMgr.transform.GetChild(r).gameObject;
            GameObject clone = Instantiate(buildings[i]) as GameObject;
            clone.transform.parent = tile.transform;
            clone.transform.localPosition = new Vector3(0, 0.1f, 0);
            clone.transform.localScale = Vector3.one;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
