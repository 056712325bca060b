/*
 * Keeps several variants of an object as children and shows only the variant whose name ends with
 * a given suffix, parking the others at an off-screen point taken from the LOD config. Start
 * records each child's world position in child order and then shows the "_normal" variants.
 * SetLodState picks the suffix from a state and the object's layer. SetLodLevel forces or releases
 * the level on each child's LODGroup. CheckSetPos reads the recorded positions by the same child
 * index, so the children's count and order must stay as they were at Start.
 */
using UnityEngine;

public class LodControl : MonoBehaviour {
    Vector3[] lodPos;

	// Use this for initialization
	void Start () {
        LoadPos();
        CheckSetPos("_normal");
	}

    /// <summary>
    /// lodPos[i] is the world position of the i-th child at capture time, and CheckSetPos uses the
    /// same i to restore it.
    /// </summary>
    void LoadPos()//不包括camera本身
    {
        lodPos = new Vector3[gameObject.transform.childCount];
        int i = 0;
        foreach (Transform child in gameObject.transform)
        {
            lodPos[i] = child.position;
            i++;
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void SetLodState(LodState state)
    {
        switch(state)
        {
            case LodState.Normal:
                CheckSetPos("_normal");
                break;
            case LodState.Reflection:
                // The Reflection and Refraction states take effect only when the object is on the
                // matching layer. Otherwise the call changes nothing and the children stay where
                // they are.
                if (gameObject.layer == LayerMask.NameToLayer("ReflectInWater"))
                {
                    CheckSetPos("_reflection");
                }
                break;
            case LodState.Refraction:
                if (gameObject.layer == LayerMask.NameToLayer("RefractInWater"))
                {
                    CheckSetPos("_refraction");
                }
                break;
        }      
    }

    public void SetLodLevel(LodLevel level)
    {
        // A level that is not listed in the switch keeps -1, which means the same as Auto.
        int lodIndex = -1;
        switch(level)
        {
            case LodLevel.LodAuto://0:Low,1:Medium,2:High,-1Auto
                lodIndex = -1;
                break;
            case LodLevel.LodLowest:
                lodIndex = 0;
                break;
            case LodLevel.LodHightest:
                lodIndex = 2;
                break;
        }
        foreach (Transform t in gameObject.transform)
        {
            // Every child is expected to carry a LODGroup, because ForceLOD is called on each
            // child's component without a check.
            LODGroup lg = t.gameObject.GetComponent<LODGroup>();
            lg.ForceLOD(lodIndex);
        }
    }

    public void CheckSetPos(string endName)
    {
        int i = 0;
        foreach(Transform t in gameObject.transform)
        {
            // With endName "_normal", a child named "Rock_normal" goes back to its recorded
            // position, and "Rock_reflection" is moved to k_OutOfScreen.
            if (t.name.EndsWith(endName))
            {
                t.transform.position = lodPos[i];
            }
            else
            {
                t.transform.position = GlobalConfig.LodConfig.k_OutOfScreen;
            }
            i++;
        }
    }
}
