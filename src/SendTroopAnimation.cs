/*
 * Plays ship clips on an Animation component that is built on demand from SeaMapConfig's clip
 * list. It passes the end of each clip to a callback registered in PlayAnim. When no clip is set,
 * or the clip is Fall2, ShipyardFall or ShipyardShow, LateUpdate pins the local y to m_y and
 * applies m_shipAlpha to the ship mesh's vertex colours. Start caches per-object mesh instances,
 * and OnDestroy destroys them. Despawning from the pool destroys the Animation component, so the
 * next access rebuilds it.
 */
using System;
using UnityEngine;

public class SendTroopAnimation : MonoBehaviour 
{
	//boat gameobject you may assiging to it via inspector
	public float m_y=0f;
	public GameObject ship;
	public GameObject wave;
	public float m_shipAlpha=1f;

	// public fields
	public delegate void AnimCallBack(SendTroopAnimation sender,ESendTroopAnim anim);
	
	// mesh cache
	private Mesh m_shipMesh;
	private Mesh m_waveMesh;
	
	// transform cache
	private Transform m_cachedTrans;

	// Event callback
	public AnimCallBack callback;

	private float m_alpha=-1f;

	// effect
	GameObject waveEffect;

	// current playing anim
	private ESendTroopAnim nowAnim = ESendTroopAnim.Null;

	// The Animation Component
	public Animation self_animation
	{
		get
		{
			// The component is created on first access and again after each despawn. Every clip is
			// added under its own name, and PlayAnim's strings must match those names.
			if(null==m_anim)
			{
				m_anim = gameObject.AddComponent<Animation>();
				for(int i=0;i<SeaMapConfig.GetInstance().m_sendTroopAnims.Length;i++)
				{
					m_anim.AddClip(SeaMapConfig.GetInstance().m_sendTroopAnims[i],SeaMapConfig.GetInstance().m_sendTroopAnims[i].name);
				}
			}
			return m_anim;
		}
	}
	
	void Awake ()
	{
		// A PoolObject must be on the same object, since both events are subscribed to without a
		// null check.
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
	}

	public void OnSpawn(object sender, EventArgs e)
	{

	}

	public void OnDespawn(object sender, EventArgs e)
	{
		if(null != m_anim)
		{
			// The field is cleared so that self_animation re-adds the component and its clips on
			// the next use after respawn.
			UnityEngine.Object.Destroy(m_anim);
			m_anim = null;
		}
	}

	void Start ()
	{
		m_cachedTrans = this.transform;

		// some assertion
		if(null==ship||null==wave)
		{
			DebugUtils.LogError("public member ship & wave are not assigned");
			return;
		}

		MeshFilter filter = ship.GetComponent<MeshFilter>();
		if(null == filter)
		{
			return;
		}
		// cache mesh
		m_shipMesh = filter.mesh;

		filter = wave.GetComponent<MeshFilter>();
		if(null == filter)
		{
			return;
		}
		// cache mesh
		m_waveMesh = filter.mesh;
	}

	void OnDestroy()
	{
		UnityEngine.Object.Destroy(m_shipMesh);
		UnityEngine.Object.Destroy(m_waveMesh);
	}
	
	void SetAlpha(float alpha)
	{
		// m_alpha starts at -1, so the first call always writes. Later calls skip rewriting the
		// mesh when the alpha is unchanged. Only the ship mesh is written.
		if(m_alpha != alpha)
		{
			SetAlpha(m_shipMesh, alpha);
			m_alpha = alpha;
		}
	}

	void SetAlpha(Mesh mesh,float alpha)
	{
		if(null!=mesh)
		{
			Color[] colors= mesh.colors;

			if(null==colors||0==colors.Length)
			{
				// A mesh with no vertex colours gets one per vertex. Each new colour defaults to
				// (0,0,0,0), so it becomes black carrying the given alpha.
				colors = new Color[mesh.vertexCount];
			}

			for(int it=0,iEnd=colors.Length; it!=iEnd; it++)
			{
				Color color = colors[it];
				color.a = alpha;
				colors[it]= color;
			}

			mesh.colors = colors;
		}
	}

	void LateUpdate()
	{
		// In Fall and Shake the clip keeps control of the object. In idle and in the three states
		// listed, this override runs in LateUpdate, after Unity has applied animation, so it wins
		// for the frame.
		if( ESendTroopAnim.Null==nowAnim || 
			ESendTroopAnim.Fall2 == nowAnim || 
			ESendTroopAnim.ShipyardFall == nowAnim || 
			ESendTroopAnim.ShipyardShow == nowAnim)
		{
			Vector3 pos = m_cachedTrans.localPosition;
			pos.y = m_y;
			m_cachedTrans.localPosition= pos;
			SetAlpha(m_shipAlpha);
		}
	}

	public ESendTroopAnim GetAnimEnum(string name)
	{
		switch(name)
		{
		case "Fall": return ESendTroopAnim.Fall;
		case "Fall2": return ESendTroopAnim.Fall2;
		case "Shake": return ESendTroopAnim.Shake;
		case "ShipyardFall": return ESendTroopAnim.ShipyardFall;
		case "ShipyardShow": return ESendTroopAnim.ShipyardShow;
		}
		// Any unrecognised name is reported as Fall.
		return ESendTroopAnim.Fall;
	}

	// 播放特定动画，可以传入回调方法注册在动画结束时调用
	public void PlayAnim(ESendTroopAnim anim, AnimCallBack cb=null)
	{
		// nowAnim is set first, so LateUpdate's state check applies from this frame. Null matches
		// no case and plays nothing.
		nowAnim = anim;
		switch(anim)
		{
		case ESendTroopAnim.Fall:
			self_animation.Play("Fall");
			break;
		case ESendTroopAnim.Fall2:
			self_animation.Play("Fall2");
			break;
		case ESendTroopAnim.Shake:
			self_animation.Play("Shake");
			break;
		case ESendTroopAnim.ShipyardFall:
			self_animation.Play("ShipyardFall");
			break;
		case ESendTroopAnim.ShipyardShow:
			self_animation.Play("ShipyardShow");
			break;
		}
		// The callback is always replaced, so passing null stops notification for whatever was
		// playing before.
		callback = cb;
	}

	/**********************************************
	 * Annoucement 
	 * 	Call by animation event binding
	 * *********************************************/
	public void PlayEffect(ESendTroopEffect effect)
	{
		switch(effect)
		{
		case ESendTroopEffect.Wave:
			// The splash is instantiated once, parented at this object's origin, and reused by
			// later calls.
			if(waveEffect == null)
			{
				GameObject prefab = TerrainManager.getInstance().GetMapParticlePrefabByName("ship_fall");
				if(prefab == null)
					return;
				waveEffect = Instantiate(prefab) as GameObject; 
				// Under a ShipGroupZoom parent, the effect root and its first child move to the
				// Default layer. The prefab therefore needs at least one child.
				if(transform.GetComponentInParent<ShipGroupZoom>() != null)
				{
					waveEffect.layer = LayerMask.NameToLayer("Default");
					Transform trans = waveEffect.transform.GetChild(0);
					trans.gameObject.layer = LayerMask.NameToLayer("Default");
				}
				waveEffect.transform.parent = transform; 
				waveEffect.transform.localPosition = Vector3.zero;
			}
			ParticleSystem particleSys = waveEffect.GetComponent<ParticleSystem>();
			// Rewinding, clearing and replaying, children included, restarts the splash from the
			// beginning even if it is still playing.
			particleSys.time = 0;
			particleSys.Clear(true);
			particleSys.Play(true);
			break;
		}
	}

	public void OnAnimEnd(string animName)
	{
		if(null!=callback)
		{
			// The clip name is mapped back to the enum so the callback receives the same kind of
			// value PlayAnim accepted.
			ESendTroopAnim anim = GetAnimEnum(animName);
			callback(this,anim);
		}
	}

	public void Play2DSound(string fileName)
	{
	}

	private Animation m_anim;
	public void EnableAnima(bool isEnable)
	{
		// Turning this script off also stops the LateUpdate override. self_animation creates the
		// component if it does not exist yet.
		enabled = isEnable;
		self_animation.enabled = isEnable;
	}
}
