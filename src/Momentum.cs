/*
 * Turns a drag into a short eased glide toward a target position. Momentum.Start reads the drag's
 * start, end and duration and projects a landing point. It passes that point through the
 * registered TargetCalculator, which can adjust it. It then creates a MomentumSimulator that eases
 * from the current point to that target along a CubicBezier curve, timed with real time. Each
 * frame, the caller polls Momentum.Simulate until it returns false. Stop drops the simulator so
 * that polling returns false at once.
 */
using UnityEngine;

/// <summary>
/// Cubic Bezier easing curve whose end points are fixed at (0,0) and (1,1), with (x1,y1) and
/// (x2,y2) as the two control points.
/// </summary>
public class CubicBezier {
	public CubicBezier(float x1, float y1, float x2, float y2) {
		this.x1 = x1;
		this.y1 = y1;
		this.x2 = x2;
		this.y2 = y2;
	}
	public CubicBezier(Vector2 v1, Vector2 v2) {
		this.x1 = v1.x;
		this.y1 = v1.y;
		this.x2 = v2.x;
		this.y2 = v2.y;
	}

	public float x1 { get; private set; }
	public float y1 { get; private set; }
	public float x2 { get; private set; }
	public float y2 { get; private set; }

	/// <summary>
	/// t is clamped to 0..1. For example, with the default (0.17,0.89,0.45,1) and t=0.5, a=0.375,
	/// b=0.375, c=0.125, so y = 0.375*0.89+0.375+0.125 = 0.834.
	/// </summary>
	public Vector2 Sample(float t) {
		t = Mathf.Clamp01(t);

		// a, b and c are the Bernstein weights of the two control points and of the end point
		// (1,1). The (0,0) start point adds nothing.
		float a = 3.0f * t * (1.0f - t) * (1.0f - t);
		float b = 3.0f * t * t * (1.0f - t);
		float c = t * t * t;
		
		float x =  a * x1 + b * x2 + c;
		float y =  a * y1 + b * y2 + c;
		Vector2 sampled = new Vector2(x, y);
		return sampled;
	}
}

/// <summary>
/// Interpolates from start to target over duration seconds of Time.realtimeSinceStartup, so
/// timeScale and pauses do not slow it. The clock starts in the constructor.
/// </summary>
public class MomentumSimulator {
	public MomentumSimulator(Vector2 start, Vector2 target, CubicBezier cubicBezier, float duration) {
		this.start = start;
		this.target = target;
		this.cubicBezier = cubicBezier;
		this.duration = duration;
		this.mStartTime = Time.realtimeSinceStartup;
	}
	public Vector2 start { get; private set; }
	public Vector2 target { get; private set; }
	public CubicBezier cubicBezier { get; private set; }
	public float duration { get; private set; }

	float mStartTime;


	//position out
	//return false if simulation is finished
	public bool Simulate(out Vector2 position) {
		position = Vector2.zero;
		float currentTime = Time.realtimeSinceStartup;
		float deltaTime = currentTime - mStartTime;
		// Once the time is up, position stays Vector2.zero rather than target, so callers must not
		// use it after a false return.
		if (deltaTime >= duration) {
			return false;
		}

		// Elapsed time goes straight in as the curve parameter, and only the curve's y is used as
		// the eased fraction of the start-to-target displacement.
		float sampleT = deltaTime / duration;
		Vector2 sampled = cubicBezier.Sample(sampleT);
		position = start + sampled.y * (target - start);
		return true;
	}
}

//use delegate for loose coupling
public class Momentum {
	public delegate Vector2 TargetCalculator(Vector2 position);

	TargetCalculator mTargetCalulator;
	MomentumSimulator mSimulator;

	public float deceleration = 0.3f;
	public CubicBezier cubic_bezier = new CubicBezier(0.17f, 0.89f, 0.45f, 1f); 
	public float duration = 0.8f;

	public Momentum() {}

	//用于外部的显示，和控制逻辑分离
	public void RegisterTargetCalculator(TargetCalculator calculator) {
		mTargetCalulator = calculator;
	}

	/// <summary>
	/// For example, dist=10 and deltaTime=0.2 give v=2*10/0.2=100, so the projected point lies
	/// 100/0.3≈333 units beyond current along the drag direction. deltaTime must be positive.
	/// </summary>
	public void Start(Vector2 start, Vector2 current, float deltaTime) {
		Vector2 disp = current-start;
		float dist = disp.magnitude;
		// If start equals current, dist is 0 and norm is zero.
		Vector2 norm = dist > 0f ? disp/dist : Vector2.zero;
		float v = 2.0f*dist/deltaTime;
		Vector2 fillting = current + v/deceleration*norm;
		
		// The calculator's result becomes the real end point, so it can clamp or snap the
		// projected point. Each call replaces any glide already running.
		Vector2 momentumTarget = mTargetCalulator(fillting);
		mSimulator = new MomentumSimulator(current, momentumTarget, cubic_bezier, duration);
	}

	//position out!!
	//return false => simulation finished or not-simulation started
	public bool Simulate(out Vector2 position) {
		position = Vector2.zero;
		if (mSimulator == null) {
			return false;
		}
		
		bool success = mSimulator.Simulate(out position);
		return success;
	}

	public void Stop() {
		mSimulator = null;
	}
}
