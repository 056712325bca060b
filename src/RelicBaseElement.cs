/*
 * Shows or hides the lasers around a relic, one per position state. Reset must run first so that
 * the state array and the position list exist. SetBStates and SetBState each store states and then
 * call UpdateBState. On its first run UpdateBState lays out the rock and laser anchors and spawns
 * one pooled, hidden laser for each laser anchor. Every run then shows laser i only when state i
 * equals the wake constant read from Lua.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicBaseElement : MonoBehaviour {
    public float m_rockScale = 2.0f;
    public float m_effectScale;
    public float m_rockRadiu = 0f;
    /// <summary>
    /// Holds four states, one per laser; slot 0 is position 1 in SetBState.
    /// </summary>
    int[] m_relicBStates;
    public GameObject[] m_lasersPos;
    private GameObject[] m_lasers;
    public GameObject[] m_rockPos;
    public GameObject[] m_rocks;
    List<int> m_existPoses;

    /*--------------------- API开始 ---------------------*/

    private static int m_elicBWakeState = -1;

    /// <summary>
    /// Read from Lua once and cached in a static that every instance shares; -1 means it has not
    /// been read yet.
    /// </summary>
    private static int RelicBWakeState { 
        get {
            if (RelicBaseElement.m_elicBWakeState == -1) {
                RelicBaseElement.m_elicBWakeState = InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE");
            }
            return RelicBaseElement.m_elicBWakeState;
        } 
    }

    public bool CheckExistPos() {
        return m_existPoses.Count > 0;
    }

    /// <summary>
    /// Adding skips a position that is already listed, so the list holds no duplicates. Removing a
    /// position that is not listed changes nothing.
    /// </summary>
    public void SetExistPos(int pos, bool isDel = false) {
        if (isDel) {
            m_existPoses.Remove(pos);
        }
        else {
            if (!m_existPoses.Contains(pos))
                m_existPoses.Add(pos);
        }
    }

    /// <summary>
    /// Must run before the other API methods, which otherwise meet null collections.
    /// </summary>
    public void Reset() {
        m_existPoses = new List<int>();
        m_relicBStates = new int[4];
    }

    public void SetBStates(int[] relicBStates) {
        // Keeps the caller's array itself rather than a copy, so later writes by the caller show
        // up on the next UpdateBState.
        m_relicBStates = relicBStates;
        UpdateBState();
    }

    public void SetBState(int curPosIndex, int relicBState) {
        // Positions are 1-based: position 1 writes slot 0 and position 4 writes slot 3.
        m_relicBStates[curPosIndex - 1] = relicBState;
        UpdateBState();
    }

    /*--------------------- API结束 ---------------------*/

    public void UpdateBState() {

        // 根据状态开启对应效果
        if (m_rocks == null) {
            int rockLeng = m_rockPos.Length;
            m_rocks = new GameObject[rockLeng];

            for (int i = 0; i < rockLeng; i++) {
                Transform sRockPos = m_rockPos[i].transform;
                sRockPos.localPosition = Vector3.zero;
                sRockPos.localScale = Vector3.one;
            }
        }
        // Built on the first call only, and it needs at least four laser anchors.
        if (m_lasers == null) {
            m_lasers = new GameObject[4];

            for (int i = 0; i < 4; i++) {
                Transform lasersPosTrans = m_lasersPos[i].transform;
                // Moves each anchor along its forward axis by m_effectScale, lifts it 1.35 units,
                // sets its z scale to -m_effectScale/2 (for example, -2 when m_effectScale is 4),
                // then tilts it 6 degrees about its own x axis.
                lasersPosTrans.localPosition = lasersPosTrans.forward * m_effectScale + new Vector3(0, 1.35f, 0);
                lasersPosTrans.localScale = new Vector3(1f, 1f, -m_effectScale / 2);
                lasersPosTrans.Rotate(new Vector3(6f, 0f, 0f));

                GameObject laser = PoolManager.Spawn("RelicNPCLaser", false);
                laser.transform.parent = m_lasersPos[i].transform;
                laser.transform.localScale = Vector3.one;
                laser.transform.localPosition = Vector3.zero;
                laser.transform.localEulerAngles = Vector3.zero;
                laser.SetActive(false);
                m_lasers[i] = laser;
            }
        }

        // 更新机关和激光
        for (int i = 0; i < 4; i++) {
            GameUtils.TrySetAcitve(m_lasers[i], m_relicBStates[i] == RelicBWakeState);
        }
    }
}
