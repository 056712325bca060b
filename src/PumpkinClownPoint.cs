/*
 * World-map point of type 29 for the clown. SetPointData stores the data, initialises the
 * PumpkinClown on the mesh, and sets up a chat bubble and a special HP bar. Both are pooled UI
 * objects stored in UIManager dictionaries keyed by m_data.pos. It also sets the explosion
 * countdown from extraArgs[2]. Update runs only while m_canUpdateTime is true: it updates the
 * countdown, changes the chat line every 3 s and attacks while battleID is positive. Despawn
 * resets the clown, zeroes the countdown and returns the bubble and bar to the pool.
 */
using System;
using UnityEngine;

/// <summary>
/// 南瓜王
/// </summary>
public class PumpkinClownPoint : ForDemoFakeBase
{
	public LodPumpkinClown m_lodPumpkinClown;

	UIMapChatContent m_chatContent;
	UIMapSpecialHeathBar m_specialHeathBar;

	bool m_canUpdateTime = false;
	float m_chatTimer;
	int m_preChatIndex;
	CPointPumpkinClown m_data;
	PumpkinClown m_pumpkinClown;
	float m_chatChangeCD = 3f;

	// 爆炸倒计时
	public double m_delTime = 0d;

	void Awake()
	{
		init();
		m_type = 29;
	}

	void Update()
	{
		// A single flag gates the countdown, the chat and the attack, so all three stop once the
		// countdown ends.
		if (!m_canUpdateTime) {
			return;
		}

		UpdateTime();
		UpdateChatContent();
		UpdateState();
	}

    void UpdateTime()
    {
        double curTime = GameUtils.ServerTimeMSec;
        string time = string.Empty;

        // Once server time passes m_delTime the text stays empty and updating stops. That empty
        // string is still passed to the HP info one last time.
        if (curTime <= m_delTime)
        {
            time = GameUtils.GetLeftTime(m_delTime);
        }
        if (string.Empty == time)
        {
            m_canUpdateTime = false;
        }
        SetMapHPInfoData(time);
    }

	void UpdateChatContent()
	{
		m_chatTimer += Time.deltaTime;
		// The timer resets to 0 rather than subtracting the cooldown, so any frame overshoot is
		// dropped.
		if (m_chatTimer < m_chatChangeCD) {
			return;
		}
		m_chatTimer = 0f;
		string chatContent = GetNextChat();
		m_chatContent.SetText(chatContent);
	}

	void UpdateState()
	{
		bool isBattle = battleID > 0;
		// Looked up every frame. TryAttack on every battle frame is harmless because PumpkinClown
		// ignores repeats during its 2 s attack.
		PumpkinClown pumpkinClownSc = mesh.GetComponent<PumpkinClown>();
		if (pumpkinClownSc != null) {
			if (m_BattleField != null && m_BattleField.battlePoint != null) {
				
			}

			if (isBattle) {
				pumpkinClownSc.TryAttack();
			}
		}
	}

	string GetNextChat()
	{
		int len = m_data.allChatContents.Length;
		// The integer Random.Range excludes its upper bound, so this draws 0 to len-2. With len 4
		// it draws 0 to 2. If 2 repeats the previous pick, it is bumped to 3, so the last line is
		// reached only through the bump. With len 1, 0 bumps to 1 and wraps back to 0.
		int nextIndex = UnityEngine.Random.Range(0, len - 1);
		if (m_preChatIndex == nextIndex) {
			nextIndex++;
			if (nextIndex > len - 1) {
				nextIndex = 0;
			}
		}
		m_preChatIndex = nextIndex;
		return m_data.allChatContents[nextIndex];
	}

	void OnDisable()
	{
		if (m_chatContent) {
            GameUtils.TrySetAcitve(m_chatContent.gameObject, false);
		}
		if (m_specialHeathBar) {
            GameUtils.TrySetAcitve(m_specialHeathBar.gameObject, false);
		}
	}

	void OnEnable()
	{
		// The bubble and bar follow the point's enable state, and the clown's Animator bools are
		// restored as well.
		if (m_chatContent) {
            GameUtils.TrySetAcitve(m_chatContent.gameObject, true);
        }
		if (m_specialHeathBar) {
            GameUtils.TrySetAcitve(m_specialHeathBar.gameObject, true);
        }
		if (m_pumpkinClown) {
			m_pumpkinClown.OnJokerboxEnable();
		}
	}

	public void SetPointData(CPointPumpkinClown data)
	{
		m_data = data;
		m_canUpdateTime = true;
		// Must come after m_data is set, because it reads m_data.pos and the chat lines.
		InitPumpkinClown();

        // extraArgs[2] is truncated to a whole number of milliseconds before it is stored.
        this.m_delTime = (long)m_data.extraArgs[2];
        this.InitMapHPInfo();
    }

	void InitPumpkinClown()
	{
		Transform parentPos = mesh.transform;
		m_pumpkinClown = parentPos.GetComponent<PumpkinClown>();
		m_pumpkinClown.Init();

		SetShowChatContent();

		// The SlowDown type gets no special HP bar, and GetChatContentOffsetY also sets its bubble
		// at height 0 instead of 0.1.
		if (m_pumpkinClown.m_jokerBoxType != PumpkinClown.JokerBoxType.SlowDown) {
            SetShowSpecialHPBar();
        }
	}

	void SetShowChatContent()
	{
		Transform chatContentTrans;
		// A bubble already registered at this position is reused as is. Only a newly taken one is
		// positioned, given the first chat line and registered.
		if (UIManager.GetInstance().MapChatContents.ContainsKey(m_data.pos)) {
			chatContentTrans = UIManager.GetInstance().MapChatContents[m_data.pos];
		} else {
            chatContentTrans = UIManager.GetInstance().GetMapChatContentObj().transform;
            if (chatContentTrans != null)
            {
                Vector2 worldPos = WorldMapConfig.CoordinateToPos(m_data.pos);
                float chatContentOffsetY = GetChatContentOffsetY();
                // Placed at the tile's world position plus (0.5, 0, -0.5), at the height from
                // GetChatContentOffsetY.
                chatContentTrans.transform.position = new Vector3(worldPos.x, chatContentOffsetY, worldPos.y) + new Vector3(0.5f, 0, -0.5f);
                m_chatContent = chatContentTrans.GetComponent<UIMapChatContent>();
                if (m_chatContent != null)
                {
                    m_chatContent.SetText(m_data.allChatContents[0]);
                }
                UIManager.GetInstance().MapChatContents.Add(m_data.pos, chatContentTrans);
            }
		}
		GameUtils.TrySetAcitve(chatContentTrans.gameObject, true);
	}

	public void SetShowSpecialHPBar()
	{
		Transform specialHpTrans;
		if (UIManager.GetInstance().MapSpecialHeathBarContents.ContainsKey(m_data.pos)) {
			specialHpTrans = UIManager.GetInstance().MapSpecialHeathBarContents[m_data.pos];
		} else {
            specialHpTrans = UIManager.GetInstance().GetMapSpecialHeathBar().transform;
            if (specialHpTrans != null)
            {
                Vector2 worldPos = WorldMapConfig.CoordinateToPos(m_data.pos);
                specialHpTrans.transform.position = new Vector3(worldPos.x, 0, worldPos.y) + new Vector3(0.5f, 0, -0.5f);

                m_specialHeathBar = specialHpTrans.GetComponent<UIMapSpecialHeathBar>();
                UIManager.GetInstance().MapSpecialHeathBarContents.Add(m_data.pos, specialHpTrans);
            }
		}
        if (m_specialHeathBar != null && m_data != null)
        {
            float maxHp = (float)m_data.extraArgs[0];
            float curHp = (float)m_data.extraArgs[1];
            // The bar shows a fraction, so 300 of 1200 HP gives 0.25.
            m_specialHeathBar.SetHPValue(curHp / maxHp);
		}
		GameUtils.TrySetAcitve(specialHpTrans.gameObject, true);
	}

	float GetChatContentOffsetY()
	{
		float offsetY = 0;
		PumpkinClown pumpkinClownSc = mesh.GetComponent<PumpkinClown>();
		if (pumpkinClownSc.m_jokerBoxType != PumpkinClown.JokerBoxType.SlowDown) {
			offsetY = 0.1f;
		}
		return offsetY;
	}

	void DespawnChatContent()
	{
        // The dictionary entry is removed even when m_chatContent is null, so the next spawn at
        // this position takes a new bubble.
        if (UIManager.GetInstance().MapChatContents.ContainsKey(m_data.pos))
        {
            if (m_chatContent)
            {
                PoolManager.Despawn(m_chatContent.gameObject);
            }
            UIManager.GetInstance().MapChatContents.Remove(m_data.pos);
        }
	}

	void DespawnSpecialHPBar()
	{
        if (UIManager.GetInstance().MapSpecialHeathBarContents.ContainsKey(m_data.pos))
        {
            if (m_specialHeathBar)
            {
                PoolManager.Despawn(m_specialHeathBar.gameObject);
            }
            UIManager.GetInstance().MapSpecialHeathBarContents.Remove(m_data.pos);
        }
	}

	public override void HideText()
	{
		if (m_chatContent != null)
		{
            GameUtils.TrySetAcitve(m_chatContent.gameObject, false);
        }
	}

	public override void ShowText()
	{
		if (m_chatContent != null)
		{
            GameUtils.TrySetAcitve(m_chatContent.gameObject, true);
        }
	}

	/// <summary>
	/// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
	/// </summary>
	public override void OnSpawn()
	{
		if (mesh != null)
		{
            mesh.SetActive(true);
		}
		base.OnSpawn();
	}

	/// <summary>
	/// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
	/// </summary>
	public override void OnDespawn()
	{
		if (mesh != null)
		{
            
		}
       
		base.OnDespawn();

		if (m_pumpkinClown) {
			m_pumpkinClown.OnDespwan();
		}
        // Cleared so a pooled reuse does not keep the previous countdown.
        m_delTime = 0;
        this.DespawnChatContent();
		DespawnSpecialHPBar();
	}

    public override void InitMapHPInfo()
    {
        long maxHp = (long)this.m_data.extraArgs[0];
        long hp = (long)this.m_data.extraArgs[1];
        base.InitMapHPInfo();
        Vector3 localPos = Vector3.zero;

        // Scale animation is stopped and a fixed 2x scale is applied. The HP bar part is then
        // hidden while the info stays shown at 0.4 below its anchor.
        this.StopMapHPInfoScale(true);
        this.SetMapHPInfoScale(new Vector3(2, 2, 1));
        this.SetMapHPInfoShow(true);

        PumpkinClown pumpkinClownScript = mesh.GetComponent<PumpkinClown>();
        this.HideHpBar();
        localPos = new Vector3(0, -0.4f, 0);

        this.SetMapHPInfoPos(localPos);
    }
}
