/*
 * Animates the park door along its local z axis, then hands off to a linked StayShip by setting
 * its isUpdate flag. While isUpdate is set, Update advances m_t, writes the curve value times
 * 0.112 to the door's z, and after one second restores the height read in Awake. The component
 * also toggles a teleport particle effect, swaps a pooled skin model by index, and shows at most
 * one CSWarFXList entry.
 */
using UnityEngine;
using System;
using MilaLin;

public class Island_1P : MonoBehaviour {

    public GameObject parkDoor;
    public bool isUpdate = false;
    /// <summary>
    /// Read in Awake; the animation writes it back when it ends, whatever value the curve reached.
    /// </summary>
    float initHeight;

    public StayShip stayShip;

    public AnimationCurve m_posYAnim =  new AnimationCurve(new Keyframe(0, 0, 0f, 0f), new Keyframe(1f, 1f, 0, 0));
    private float m_t;

    public GameObject portal;
    public GameObject[] foundations;
    public GameObject portalShadow;
    public GameObject csBattleEntry;
    public GameObject park;
    public long playerID;

    public GameObject m_skin;
    public int m_skinIndex;
    public Transform FTETarget;
    public ParticleSystem teleportFX;
    public GameObject[] CSWarFXList;
    private GameObject CSWarFX;

    /// <summary>
    /// The setter calls ShowTeleportFX only when the value changes, so assigning the same value
    /// again does nothing.
    /// </summary>
    public bool isFXVisible {
        get {
            return _isFXVisible;
        }
        set {
            if (_isFXVisible != value) {
                _isFXVisible = value;
                ShowTeleportFX(_isFXVisible);
            }
        }
    }

    public int m_pointPos;
    private bool _isFXVisible;

    void Awake () {
        initHeight = parkDoor.transform.localPosition.z;
    }

    void OnEnable(){
        // Requests the effect again on enable while the flag is on; ShowTeleportFX returns early
        // if it is already playing.
        if (isFXVisible){
            ShowTeleportFX(true);
        }
        foreach (GameObject foundation in foundations) {
            FoundationControl fControl = foundation.GetComponent<FoundationControl> ();
            fControl.Enable ();
        }
    }

    float minus = 1f;

    void Update(){
        if(isUpdate){
            // A negative m_t holds the door where it is without advancing time.
            if(m_t < 0f)
            {
                return;
            }
            
            m_t += Time.deltaTime;
            Vector3 pos = parkDoor.transform.localPosition;
			// With the default eased curve and m_t of 0.5 the curve gives 0.5, so z becomes 0.056.
			Vector3 temp3 = new Vector3(pos.x, pos.y, m_posYAnim.Evaluate(m_t) * 0.112f);
			parkDoor.transform.localPosition = temp3;
			if(m_t > 1.0f){
				m_t = 0f;
                isUpdate = false;
				parkDoor.transform.localPosition = new Vector3(pos.x, pos.y, initHeight);
                if(stayShip != null)
                {
                    stayShip.isUpdate = true;
                }
				return;
			}
        }
    }

    /// <summary>
    /// Puts the door at the top of the animation range, 0.112, and stops playback with m_t at zero.
    /// </summary>
    public void ResetAniPos(){
        m_t = 0;
        Vector3 pos = parkDoor.transform.localPosition;
        parkDoor.transform.localPosition = new Vector3(pos.x, pos.y, 0.112f);
        isUpdate = false;
    }

    /// <summary>
    /// Sets the door to the start height 0 but leaves isUpdate alone, so playback starts only when
    /// a caller sets it.
    /// </summary>
    public void initAni(){
        m_t = 0f;
        Vector3 pos = parkDoor.transform.localPosition;
		parkDoor.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
    }

    public void ShowTeleportFX(bool show) {
        if (!teleportFX) {
            return;
        }

        if (show) {
            if (teleportFX.isPlaying) {
                return;
            }

            // Simulating one second before Play makes the effect appear already in progress.
            teleportFX.Simulate(1);
            teleportFX.Play(true);
        }
        else {
            if (!teleportFX.isPlaying) {
                return;
            }

            teleportFX.Stop(true);
        }
    }

    private enum HeadQuaterSkinType {
        Normal = 0,
        Easter = 1,
        WorldBoss = 2,
        Halloween = 3,
        ThanksGiving = 4,
        Christmas_HQ = 5,
        Christmas_Island = 6,
        Christmas_All = 7,
    }

    public void SetSkin(int skinIndex) {
        if (m_skinIndex == skinIndex) {
            return;
        }

        string skinName = "";
        
        // Only the Easter index maps to a pooled model; any other index, Normal included, despawns
        // the current skin and leaves none.
        if (skinIndex.Equals((int)HeadQuaterSkinType.Easter))
        {
            skinName = "Easter_Island";
        }
        else
        {
            PoolManager.Despawn(m_skin);
            m_skin = null;
        }

        if (!string.IsNullOrEmpty(skinName))
        {
            m_skin = PoolManager.Spawn(skinName, false);

            Transform t = m_skin.transform;
            t.parent = transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
        }

        m_skinIndex = skinIndex;
    }

    /// <summary>
    /// Turns every entry off first, then enables the one at effectIndex; -1 leaves them all off.
    /// </summary>
    public void ShowCSwarFX(int effectIndex) {
        for (int i = 0; i < CSWarFXList.Length; i++) {
            GameUtils.TrySetAcitve(CSWarFXList[i], false);
        }
        if (effectIndex == -1) {
            return;
        }

        GameUtils.TrySetAcitve(CSWarFXList[effectIndex], true);
    }
}
