/*
 * Sets up a resource truck: it starts the child boat UV animation with the truck move setting and
 * forwards angle changes to P_MapMonsterChangeMat.
 */
using UnityEngine;


public class TrunkUVAnim : MonoBehaviour
{
    public Transform m_pos;

    public P_MapMonsterChangeMat m_changeMat;

    void Awake()
    {
        // Awake runs before Start, so m_pos must already be assigned here; Start later replaces it
        // with this object's transform.
        m_changeMat = this.m_pos.GetComponent<P_MapMonsterChangeMat>();
    }
	void Start () 
	{
        m_pos = transform;

        MapBattleBoatUVAnim boat = m_pos.GetComponentInChildren<MapBattleBoatUVAnim>();
        if (boat != null)
        {
            // 设置 uv 动画
            m_pos.GetComponentInChildren<MapBattleBoatUVAnim>().SetPlayUVAnim(UVAnimConfig.resourcetruck_move, false, false, false);
        }
        
	}

    public void SetMatAndRot(float angle)
    {
        m_changeMat.SetMatAndLocalRotByAngle(angle, false);
    }
}
