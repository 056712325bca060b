/*
 * Flies an object in circular arcs on the horizontal plane around a center point that moves from
 * leg to leg, with each leg measured in Update calls. While move is set, every Update rotates the
 * object around center by speed * deltaTime / radius degrees, faces the center and counts curTime
 * up to endTime. The first child's Animation is stopped and then played again at random frame
 * counts within each leg. At the end of a leg outside the limits, the bird keeps its circle and
 * speeds up. Inside the limits, it gets a nearby new center, a new leg length and possibly a
 * reversed turn.
 */
using UnityEngine;

public class TowerBirdMove : MonoBehaviour
{
	/// <summary>
	/// Speed drifts by 0.01 per frame toward 50 while flying back and toward 30 otherwise, and can
	/// end slightly past either bound.
	/// </summary>
	const int speedLimitBottom = 30;
	const int speedLimitTop = 50;

	/// <summary>
	/// The limits are compared with localPosition, using x for left and right and z for bottom and
	/// top.
	/// </summary>
	public float topLimit;
	public float bottomLimit;
	public float leftLimit;
	public float rightLimit;
	public float speed;
	public int timeLimitBottom;
	public int timeLimitTop;
	public bool move;
	/// <summary>
	/// These count frames rather than seconds: curTime counts Update calls in the current leg, and
	/// the leg ends when curTime equals endTime.
	/// </summary>
	public int curTime;
	public int endTime;
	public Vector3 axis;
	public Vector3 center;
	public Vector3 buildingParentPosition;

	float xoff;
	float zoff;
	Vector3 prePos;
	bool flyBackFlag;
	int startAnimTime;
	int startStopAnimTime;

	Transform mytransform;
	Transform childtransform;
	/// <summary>
	/// Static, so every instance shares the child rest rotation captured by the most recent Awake.
	/// </summary>
	static Vector3 localEulerAngles;
	// Use this for initialization

	void Awake()
	{
		mytransform = gameObject.transform;
		childtransform = mytransform.GetChild(0);
		// Overrides any inspector values, so legs last from 100 to 1199 frames.
		timeLimitBottom = 100;
		timeLimitTop = 1200;
		localEulerAngles = childtransform.localEulerAngles;
	}

	/// <summary>
	/// For example, an endTime of 900 puts startAnimTime in 100..299 and startStopAnimTime below
	/// it, so the animation stops and then restarts within the first third of the leg.
	/// </summary>
	public void Init()
	{
		curTime = 0;
		endTime = Random.Range(timeLimitBottom, timeLimitTop);
		startAnimTime = Random.Range(timeLimitBottom, endTime / 3);
		startStopAnimTime = Random.Range(0, startAnimTime);
		flyBackFlag = false;
		// The center keeps its x and z, and only its height follows the bird.
		center.y = mytransform.position.y;
		axis = Vector3.up;
		childtransform.localEulerAngles = localEulerAngles;
	}

	// Update is called once per frame
	void Update()
	{
		if (move)
		{
			if (curTime == startStopAnimTime)
			{
				childtransform.GetComponent<Animation>().Stop();
			}

			if (curTime == startAnimTime)
			{
				childtransform.GetComponent<Animation>().Play();
			}

			if (curTime != endTime)
			{
				center.y = mytransform.position.y;
				prePos = mytransform.localPosition;
				// Measures the radius from the bird's local position to the center, shifted into
				// the parent's local space at the bird's height, and replaces a zero radius with 1
				// to avoid dividing by zero.
				float distance = Vector3.Distance(center - (buildingParentPosition + new Vector3(0, mytransform.localPosition.y - buildingParentPosition.y, 0)), mytransform.localPosition);
				if (distance == 0)
				{
					distance = 1;
				}
				// For example, speed 30, radius 10 and a 0.02 s frame give 0.06 degrees, so a
				// larger radius turns more slowly.
				float angle = speed * Time.deltaTime / distance;
				mytransform.RotateAround(center, axis, angle);
				mytransform.LookAt(center);
				if (speed <= speedLimitTop && flyBackFlag == true)
				{
					speed += 0.01f;
				}

				if (speed >= speedLimitBottom && flyBackFlag == false)
				{
					speed -= 0.01f;
				}
				curTime++;
			}
			else
			{
				// Outside the limits, a leg of one step keeps the current circle while speed
				// rises, and the limits are checked again after every step. The animation counters
				// lie past the leg, so the animation is not toggled.
				if (mytransform.localPosition.x < leftLimit || mytransform.localPosition.x > rightLimit ||
									mytransform.localPosition.z < bottomLimit || mytransform.localPosition.z > topLimit)
				{
					flyBackFlag = true;
					endTime = Random.Range(timeLimitBottom / 100, timeLimitBottom / 100);
					startAnimTime = timeLimitBottom;
					startStopAnimTime = timeLimitBottom;
				}
				else
				{
					flyBackFlag = false;
					// Places the new center along the line from the old center through the bird,
					// at a distance equal to the square root of pingfang, on either side. For
					// example, a bird lying straight along x from the center gives xoff =
					// ±sqrt(pingfang) and zoff = 0.
					float pingfang = Random.Range(0.06f, 0.14f);
					float tmp = (mytransform.localPosition.x - (center.x - buildingParentPosition.x));
					if (tmp == 0)
						tmp = 0.01f;
					float xpingfang = pingfang / (1 + Mathf.Pow((mytransform.localPosition.z - (center.z - buildingParentPosition.z)) / tmp, 2));
					int coefficient = Random.Range(0, 2) != 1 ? 1 : -1;
					xoff = Mathf.Sqrt(xpingfang) * coefficient;
					zoff = xoff * (mytransform.localPosition.z - (center.z - buildingParentPosition.z)) / tmp;

					// Rebuilds center from the parent position plus the bird's local position and
					// the offset, and its y is overwritten on the next step.
					center = buildingParentPosition + mytransform.localPosition + new Vector3(xoff, -buildingParentPosition.y, zoff);
					endTime = Random.Range(timeLimitBottom, timeLimitTop);
					startAnimTime = Random.Range(timeLimitBottom, endTime / 3);
					startStopAnimTime = Random.Range(0, startAnimTime);
					// dirright is perpendicular to the last movement. If the new center lies on
					// the side that the current axis does not turn toward, the child is rotated
					// 180 degrees and the axis is reversed.
					Vector2 dirfrom = new Vector2(mytransform.localPosition.x - prePos.x, mytransform.localPosition.z - prePos.z);
					Vector2 dirright = new Vector2(dirfrom.y, -dirfrom.x);
					Vector2 dirto = new Vector2(mytransform.localPosition.x + xoff, mytransform.localPosition.z + zoff) - new Vector2(prePos.x, prePos.z);
					float angle = Vector2.Angle(dirright, dirto);
					if ((angle > 90 && axis == Vector3.up) || (angle < 90 && axis == -Vector3.up))
					{
						childtransform.localEulerAngles+= new Vector3(0, 180, 0);
						axis = - axis;
					}
				}
				curTime = 0;
			}
		}
	}

}
