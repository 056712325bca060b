/*
 * Base component holding an object's CSerialize info. It registers the object with ObjectManager
 * when enabled and unregisters it when disabled, and while info marks Y as fixed it pins the Y
 * position to zero every frame.
 */
using UnityEngine;

namespace MapEditor
{
	public class ObjectInfoBase : MonoBehaviour 
	{
		public CSerialize info { set; get; }

		private Transform cachedTrans;
		private void Awake()
		{
			cachedTrans = this.transform;
		}

		private void Update()
		{
			if (info != null && info.IsPosYFixed)
			{
				Vector3 pos = cachedTrans.position;
				if (pos.y != 0.0f)
				{
					pos.y = 0.0f;
					cachedTrans.position = pos;
				}
			}
		}

		void OnEnable()
		{
			ObjectManager.Instance.EnableCObj(this.gameObject);
		}

		
		void OnDisable()
		{
			ObjectManager.Instance.DisableCObj(this.gameObject);
		}
	}
}
