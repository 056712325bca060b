/*
 * Builds pooled weapon models on the attach transforms of one equipment part and drives their
 * animators every frame. CreateWeapons first returns earlier models to the pool. For each piece of
 * the part it looks up that piece's node in partNodes, picks a position-specific prefab if the
 * bundle has one or falls back to the shared prefab, and hands it to CreateSingleEquip.
 * CreateSingleEquip parents the pooled object and records its MainShipEquipAnim in m_equipAnims,
 * which Update walks to push a random value and advance each animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 航母装备武器，挂接点
/// </summary>
public class MainShipEquipSocket : MonoBehaviour {
    [HideInInspector]
    public MSEquipPartNodes partNodes;

    List<MainShipEquipAnim> m_equipAnims;
    private void Update()
    {
        if (m_equipAnims == null || m_equipAnims.Count == 0)
        {
            return; 
        }
        // One value is drawn per frame, so every animator in the list receives the same "random"
        // parameter that frame.
        float ran=Random.value;
        for (int i = 0; i < m_equipAnims.Count; i++)
        {
            if (m_equipAnims[i] == null)
			{
                continue;
            }
            if (m_equipAnims[i].m_animator != null )
            {
                m_equipAnims[i].m_animator.SetFloat("random", ran);
                m_equipAnims[i].UpdateAnim();

            }
        }
    }
    /// <summary>
    /// Empties the tracked list so Update stops driving those animators, while keeping the list
    /// object for reuse.
    /// </summary>
    public void ClearEquipAnims()
    {
        if (m_equipAnims != null)
        {
            m_equipAnims.Clear();
        }
    }
	/// <summary>
	/// 创建所有装备
	/// </summary>
	/// <param name="equData">装备编辑界面选中装备</param>
    public void CreateWeapons(MainShipEquData equData)
    {

		MainShipMgr.ClearWeaponToPool(); //回收之前的模型
		if(m_equipAnims == null)
        {
			m_equipAnims = new List<MainShipEquipAnim>();
        }
        m_equipAnims.Clear();		
        
		if (partNodes == null || partNodes.Value == null)
        {
            return;
        }
        // The piece count and first node index select a contiguous range of partNodes.Value; for
        // example, first index 4 and count 3 use entries 4, 5 and 6.
        MSEquipPart part = (MSEquipPart)equData.part;
        int partPieceCount = Singleton<MSEquipMgr>.Instance.GetPartPieceCount(part);
        int attachNodeIndex = Singleton<MSEquipMgr>.Instance.GetIndexOfAttachNode(part);
        for (int i = 0; i < partPieceCount; i++)
        {
            Transform trans = partNodes.Value[attachNodeIndex + i];
            if(!trans)
            {
                continue;
            }
			// 获取路径
			string path = MainShipMgr.GetEquipNameDir(equData);
            int factorGroup = InvokeLua.Instance.GetLuaConst("SA_MSEquip.FactorGroup");// 为了生成不同的key 因子组
            // Example: factor group 100 and index 7 give keys 701, 702, 703 for the first three
            // pieces, so each piece has its own pool key.
            int key = factorGroup * equData.index + (i + 1); // 用于回收

            // 优化获取名称
            MainShipEquData otherData = equData;
            otherData.pos = i + 1;
            string otherPath = MainShipMgr.GetEquipNameDir(otherData);
            // The position-specific prefab wins, the shared path is used only when it is absent,
            // and a piece with neither gets no model.
            if (BundleManager.Instance.GetObject("MainShipWeapon", otherPath, true))
            {
                CreateSingleEquip(key, otherPath, trans, part);
            }
            else if (BundleManager.Instance.GetObject("MainShipWeapon", path, true))
			{	
				CreateSingleEquip(key, path, trans, part);
			}
		}
	}
	/// <summary>
	/// 创建一个武器，并适当的修饰
	/// </summary>
	/// <param name="key">从缓存池（PoolManager）获取武器Key</param>
	/// <param name="prefabName">预制名称</param>
    /// <param name="holder">武器挂接点</param>
    /// <param name="part">装备节点类型</param>
    public void CreateSingleEquip(int key, string prefabName, Transform holder, MSEquipPart part)
    {

		// The result is used without a null check, so GetWeapon must yield an object for this key
		// and prefab name.
		GameObject canon = MainShipMgr.GetWeapon(key, prefabName);
        GameUtils.TrySetAcitve(canon, true);
        Transform myT = canon.transform;
		// The model is reset to the holder's origin with unit scale and no rotation so it sits
		// exactly on the socket.
		myT.parent = holder.transform;
		myT.localPosition = Vector3.zero;
		myT.localScale = Vector3.one;
        myT.localRotation = Quaternion.Euler(0, 0, 0);
		
		MainShipEquipAnim anim = canon.GetComponent<MainShipEquipAnim>();
        // m_equipAnims is created by CreateWeapons, which must run before any direct call here; a
        // null anim is stored when the prefab lacks the component, and Update skips it.
        m_equipAnims.Add(anim);

        MainShipWeaponBase weaponBase =canon.GetComponent<MainShipWeaponBase>();
        // Only objects carrying MainShipWeaponBase are told which part they belong to.
        if (weaponBase)
        {
            weaponBase.part = part;
        }
		
	}

}
