/*
 * Turns raw SwfInput touches into pan, pinch and tap information for callers that poll a single
 * shared instance. Update must run once per frame. It notices changes in the touch count and
 * resets state when all fingers lift. It then sends a single touch to drag detection and the delta
 * buffer, or two touches to pinch tracking. Most getters read what Update left behind: the stored
 * touches, the cumulative and per-gesture scale, the release position and whether the last release
 * came without a drag.
 */
using System.Collections;
using UnityEngine;

namespace Prj303.Control
{
	public class TouchMgr
	{
		/// <summary>
		/// With a size of one, the touch buffer holds only the latest single-finger delta, so
		/// GetBuffX and GetBuffY return that delta unchanged.
		/// </summary>
		private const int m_TouchBuffSize = 1;
		/// <summary>
		/// The scale buffer keeps the two most recent changes in pinch distance.
		/// </summary>
		private const int m_ScaleDisBuffSize = 2;
		private static TouchMgr _instance;
		/// <summary>
		/// Zoom factor accumulated across all pinches; SetCurScale lets a caller overwrite it.
		/// </summary>
		private float curScale = 1f;
		private float curScaleDis = 1f;
		private SwfTouch m_touch1;
		private SwfTouch m_touch2;
		private bool m_bInitTwoTouch;
		private Vector2 m_vTouch1 = default(Vector2);
		private Vector2 m_vTouch2 = default(Vector2);
		/// <summary>
		/// A single finger must move more than 13 units along either axis, summed since touch-down,
		/// before bStartDrag is set.
		/// </summary>
		public Vector2 startDragThreshold = new Vector2(13f, 13f);
		public bool bStartDrag;
		/// <summary>
		/// Set when all fingers lift and no drag or pinch was detected, so callers can treat that
		/// release as a tap.
		/// </summary>
		public bool bNoMoveRelease;
		public int m_touchType;
		private int m_nNewTouchNumber;
		private int m_nLastTouchNumber;
		/// <summary>
		/// Static, so it is shared by every TouchMgr instance rather than belonging to the
		/// singleton alone.
		/// </summary>
		private static Vector2[] m_TouchBuff = new Vector2[m_TouchBuffSize];
		private Vector2 accumulDeltaPos = Vector2.zero;
		private Vector2 releasePos = Vector2.zero;
		private float initScaleDis = 1f;
		private float thisTimeScale = 1f;
		private float[] m_ScaleDisBuff = new float[m_ScaleDisBuffSize];
		
		public TouchMgr ()
		{
		}

		public static TouchMgr getInstance()
		{
			if (TouchMgr._instance == null)
			{
				TouchMgr._instance = new TouchMgr();
			}
			return TouchMgr._instance;
		}

		public void SetCurScale(float curS)
		{
			this.curScale = curS;
		}

		public void Init()
		{
		}
		
		public bool IsTouchTypeFree()
		{
			return this.m_touchType == 1;
		}
		
		public void SetTouchType(int touchtype)
		{
			this.m_touchType = touchtype;
		}

		private ArrayList GetCurrentActiveTouch()
		{
			ArrayList activeTouches = new ArrayList();
			for (int i = 0; i < SwfInput.touches.Length; i++)
			{
				SwfTouch swfTouch = SwfInput.touches[i];
				// Only Canceled touches are dropped; an Ended touch is logged as an error but
				// still returned.
				if (swfTouch.phase == TouchPhase.Ended && SwfInput.touchCount > 0)
				{
					Debug.LogError("Touch is End bug still Alive");
				}
				if (swfTouch.phase != TouchPhase.Canceled)
				{
					activeTouches.Add(swfTouch);
				}
			}
			return activeTouches;
		}

		private void UpdateTwoTouch(SwfTouch touch1, SwfTouch touch2)
		{
			if (!this.m_bInitTwoTouch)
			{
				// On the first frame of a pinch, the current finger distance becomes the baseline
				// both for the per-gesture ratio and for the next step. A zero distance is
				// replaced by 1 so the divisions below never divide by zero.
				this.initScaleDis = Vector2.Distance(touch1.position, touch2.position);
				this.curScaleDis = Vector2.Distance(touch1.position, touch2.position);
				if (this.curScaleDis == 0f)
				{
					this.initScaleDis = 1f;
					this.curScaleDis = 1f;
				}
				this.m_bInitTwoTouch = true;
				this.thisTimeScale = 1f;
				this.ResetScaleDisBuff();
			}
			else if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
			{
				// Example: with curScaleDis 100 and a new distance of 120, the buffer gets +20 and
				// curScale is multiplied by 1.2. If the pinch began at 100, thisTimeScale becomes
				// 1.2.
				float distance = Vector2.Distance(touch1.position, touch2.position);
				this.AddToScaleDisBuff(distance - this.curScaleDis);
				this.curScale *= distance / this.curScaleDis;
				this.curScaleDis = distance;
				this.thisTimeScale = distance / this.initScaleDis;
			}
			else
			{
				// A frame in which neither finger moves pushes a zero change, so GetBuffScaleDis
				// falls to zero after two still frames.
				this.AddToScaleDisBuff(0f);
			}
		}

		public float getMoveX()
		{
			// m_touch1 is only what the last Update stored; with no touches recorded, this returns
			// 0 rather than a stale delta.
			if (this.m_nNewTouchNumber == 0)
			{
				return 0f;
			}
			if (this.m_touch1.phase == TouchPhase.Moved)
			{
				return this.m_touch1.deltaPosition.x;
			}
			return 0f;
		}

		public float getMoveY()
		{
			if (this.m_nNewTouchNumber == 0)
			{
				return 0f;
			}
			if (this.m_touch1.phase == TouchPhase.Moved)
			{
				return this.m_touch1.deltaPosition.y;
			}
			return 0f;
		}


		public float getTwoTouchMoveX()
		{
			ArrayList currentActiveTouch = this.GetCurrentActiveTouch();
			// Both the raw count and the count without cancelled touches must be two, and the
			// stored touches are overwritten here as well. Example: x deltas of 4 and 6 give 5.
			if (SwfInput.touchCount == 2 && currentActiveTouch.Count == 2)
			{
				this.m_touch1 = (SwfTouch)currentActiveTouch[0];
				Vector2 deltaPosition = this.m_touch1.deltaPosition;
				this.m_touch2 = (SwfTouch)currentActiveTouch[1];
				return (deltaPosition.x + this.m_touch2.deltaPosition.x) / 2f;
			}
			return 0f;
		}

		public float getTwoTouchMoveY()
		{
			ArrayList currentActiveTouch = this.GetCurrentActiveTouch();
			if (SwfInput.touchCount == 2 && currentActiveTouch.Count == 2)
			{
				this.m_touch1 = (SwfTouch)currentActiveTouch[0];
				Vector2 deltaPosition = this.m_touch1.deltaPosition;
				this.m_touch2 = (SwfTouch)currentActiveTouch[1];
				return (deltaPosition.y + this.m_touch2.deltaPosition.y) / 2f;
			}
			return 0f;
		}

		public bool isScaleTouch()
		{
			return SwfInput.touchCount > 1;
		}

		public float getThisTimeScale()
		{
			return this.thisTimeScale;
		}

		public float getCurrentScale()
		{
			return this.curScale;
		}

		public void Update()
		{
			// Acts only on frames where the finger count changes, and keeps the previous count in
			// m_nLastTouchNumber.
			if (this.m_nNewTouchNumber != SwfInput.touchCount)
			{
				this.m_nLastTouchNumber = this.m_nNewTouchNumber;
				this.m_nNewTouchNumber = SwfInput.touchCount;
				if (this.m_nNewTouchNumber == 0)
				{
					// A release with no drag since the fingers went down counts as a tap. A pinch
					// also sets bStartDrag, so lifting after a pinch is not a tap.
					if (!this.bStartDrag)
					{
						this.bNoMoveRelease = true;
					}
					else
					{
						this.bNoMoveRelease = false;
					}
					this.thisTimeScale = 1f;
					this.bStartDrag = false;
					this.accumulDeltaPos = Vector2.zero;
					return;
				}
				if (this.m_nNewTouchNumber == 1)
				{
					if (this.m_nLastTouchNumber == 0)
					{
					}
					else if (this.m_nLastTouchNumber >= 2)
					{
					}
				}
				else if (this.m_nNewTouchNumber == 2)
				{
					// A second finger makes UpdateTwoTouch capture a fresh baseline distance, and
					// it marks the gesture as a drag so its release is not a tap.
					this.m_bInitTwoTouch = false;
					this.bStartDrag = true;
				}
			}

			if (SwfInput.touchCount == 0)
			{
				this.thisTimeScale = 1f;
				this.accumulDeltaPos = Vector2.zero;
				return;
			}
			// A frame in which any finger is ending or cancelled is skipped entirely, so no delta
			// or scale from a lifting finger is applied.
			for (int i = 0; i < SwfInput.touches.Length; i++)
			{
				SwfTouch swfTouch = SwfInput.touches[i];
				if (swfTouch.phase == TouchPhase.Ended || swfTouch.phase == TouchPhase.Canceled)
				{
					return;
				}
			}
			ArrayList currentActiveTouch = this.GetCurrentActiveTouch();
			if (SwfInput.touchCount == 1 && currentActiveTouch.Count == 1)
			{
				this.m_touch1 = (SwfTouch)currentActiveTouch[0];
				this.m_vTouch1.Set(this.m_touch1.position.x, this.m_touch1.position.y);
				this.UpdateOneTouch(this.m_touch1, false);
				// releasePos follows the finger while it is down. After release it holds the last
				// position seen before the Ended frame.
				this.releasePos = this.m_touch1.position;
				this.thisTimeScale = 1f;
				return;
			}
			if (SwfInput.touchCount == 2 && currentActiveTouch.Count == 2)
			{
				this.m_touch1 = (SwfTouch)currentActiveTouch[0];
				this.m_touch2 = (SwfTouch)currentActiveTouch[1];
				this.m_vTouch1.Set(this.m_touch1.position.x, this.m_touch1.position.y);
				this.m_vTouch2.Set(this.m_touch2.position.x, this.m_touch2.position.y);
				this.UpdateTwoTouch(this.m_touch1, this.m_touch2);
				return;
			}
			// Counts that match neither case, such as three fingers, reset the per-gesture scale
			// to 1.
			this.thisTimeScale = 1f;
		}

		/// <summary>
		/// A moving finger counts towards starting a drag and its movement goes into the touch buffer.
		/// </summary>
		private void UpdateOneTouch(SwfTouch touch, bool release)
		{
			if (touch.phase == TouchPhase.Moved)
			{
				this.CheckStartDrag(touch);
				this.AddToTouchBuff(touch.deltaPosition);
			}
		}

		public void CheckStartDrag(SwfTouch touch)
		{
			if (!this.bStartDrag)
			{
				// Example: deltas of (5,2), (6,3) and (4,1) sum to (15,6); 15 exceeds 13, so the
				// drag starts on the third move. The sum is cleared only when all fingers lift.
				this.accumulDeltaPos += touch.deltaPosition;
				if (Mathf.Abs(this.accumulDeltaPos.x) > this.startDragThreshold.x || Mathf.Abs(this.accumulDeltaPos.y) > this.startDragThreshold.y)
				{
					this.bStartDrag = true;
				}
			}
			else if (this.bStartDrag)
			{
			}
		}

		public void ResetTouchBuff()
		{
			for (int i = 0; i < m_TouchBuffSize; i++)
			{
				TouchMgr.m_TouchBuff[i] = new Vector2(0f, 0f);
			}
		}

		public void AddToTouchBuff(Vector2 deltaPos)
		{
			// With a buffer size of one, this shift loop runs zero times and the new delta simply
			// replaces slot 0.
			for (int i = 0; i > 0; i--)
			{
				TouchMgr.m_TouchBuff[i] = TouchMgr.m_TouchBuff[i - 1];
			}
			TouchMgr.m_TouchBuff[0] = deltaPos;
		}

		public float GetBuffX()
		{
			float sum = 0f;
			for (int i = 0; i < m_TouchBuffSize; i++)
			{
				sum += TouchMgr.m_TouchBuff[i].x;
			}
			return sum / 1f;
		}
		
		public float GetBuffY()
		{
			float sum = 0f;
			for (int i = 0; i < m_TouchBuffSize; i++)
			{
				sum += TouchMgr.m_TouchBuff[i].y;
			}
			return sum / 1f;
		}

		private void ResetScaleDisBuff()
		{
			for (int i = 0; i < m_ScaleDisBuffSize; i++)
			{
				this.m_ScaleDisBuff[i] = 0f;
			}
		}

		private void AddToScaleDisBuff(float scale)
		{
			// Moves the previous entry to slot 1 before storing the newest at slot 0.
			// GetBuffScaleDis sums both slots, so changes of 20 then 5 give 25.
			for (int i = 1; i > 0; i--)
			{
				this.m_ScaleDisBuff[i] = this.m_ScaleDisBuff[i - 1];
			}
			this.m_ScaleDisBuff[0] = scale;
		}

		public float GetBuffScaleDis()
		{
			float sum = 0f;
			for (int i = 0; i < m_ScaleDisBuffSize; i++)
			{
				sum += this.m_ScaleDisBuff[i];
			}
			return sum / 1f;
		}

		public Vector2 GetReleasePos()
		{
			return this.releasePos;
		}

		public Vector2 GetTwoTouchCenterPos()
		{
			// Uses the touches stored by the last Update or two-finger getter; touches at
			// (100,200) and (300,400) give (200,300).
			return (this.m_touch1.position + this.m_touch2.position) * 0.5f;
		}

		public int GetNewTouchNumber()
		{
			return this.m_nNewTouchNumber;
		}

		public int GetLastTouchNumber()
		{
			return this.m_nLastTouchNumber;
		}
	}
}
