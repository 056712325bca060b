/*
 * Serializable grid gizmo stored as a grid element, with origin offset x and y, cell counts nw and
 * nh, and cell size tw and th. OnInitEnd builds the 45-degree grid lines once from the object's
 * position. It then hooks OnDraw and OnDrawSelected into a new GizmosComponent, which draws the
 * lines green normally and blue when selected.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
	[XmlRoot (@"grid")]
	public class GizmosGrid : CSerialize
	{
		[XmlElement (@"x")]
		public float x { get; set; }
		
		[XmlElement (@"y")]
		public float y { get; set; }
		
		[XmlElement (@"nw")]
		public int nw { get; set;}
		
		[XmlElement (@"nh")]
		public int nh { get; set;}

		
		[XmlElement (@"tw")]
		public float tw { get; set;}
		
		[XmlElement (@"th")]
		public float th { get; set;}
		
		[XmlIgnore]
		private Vector3[] lines;
		
		public GizmosGrid ()
		{
		}
		
        public override void CollectSerializeInfoStart()
        {
            return;
        }
        public override void CollectSerializeInfoEnd()
        {
            return;
        }

        public override void OnInitCoroutineEnd(GameObject coroutineObject)
        {
            return;
        }
		public override void OnInitEnd ()
		{
			if (this.gameObject == null) {
				this.gameObject = ObjectManager.Instance.CreateObject (EObjType.Export);
			}
			
			
			// The lines are cached, so moving the object later does not move the drawn grid; note
			// that y is added to the world Y coordinate.
			lines = MapUtils.GetGizmosGrid45 (this.gameObject.transform.position.x + x, 
			                                   this.gameObject.transform.position.y + y, 
			                                   nw, nh, tw, th);
			
			GizmosComponent gc = this.gameObject.AddComponent<GizmosComponent> ();
			gc.onDraw = this.OnDraw;
			gc.onDrawSelected = this.OnDrawSelected;
		}
		
		public void OnDraw ()
		{
			Gizmos.color = Color.green;
			
			MapUtils.GizmosDrawLines (lines);
		}
		
		public void OnDrawSelected ()
		{
			Gizmos.color = Color.blue;
			
			MapUtils.GizmosDrawLines (lines);
		}
	}
}
