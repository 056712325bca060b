/*
 * Moves one pet around a home area: it picks targets, turns toward them, walks with acceleration,
 * and for parrots also takes off, circles a point and lands. Callers choose where to go through
 * GoTarget, SetRandomTarget or the named-position helpers, which set m_state and start a rotation,
 * a walk or a take-off. Each frame, Update advances the rotate, move and fly flags and then
 * UpdateRotateState moves on to the next step: 2 rotates then walks (3), 3 walks each queued
 * target and ends in 0 and then 1 (stopped), 7 rotates then flies (9). Candidate targets are
 * checked in CheckTarget against PetManager's buildings, big animations and other pets. That check
 * writes into the shared PetBase fields petMoveLine, petMoveRect and curMoveTarget, which other
 * pets read in turn.
 */
using System.Collections;
using UnityEngine;

public class PetMoveComponent : MonoBehaviour
{
    /// <summary>
    /// Degrees per second; UpdateRotate multiplies it by Time.deltaTime.
    /// </summary>
    private float rotateAngleSpeed = 180f;
    private float rotateMoveSpeed;
    /// <summary>
    /// Speeds are in units per second, but moveAcc is added once per frame in UpdateMove. The top
    /// speed is therefore reached after a number of frames, not a number of seconds.
    /// </summary>
    private float moveSpeedMax = 0.2f;
    private float moveSpeedMin = 0.1f;
    private float moveAcc = 0.02f;

    /// <summary>
    /// When non-zero, SetRandomTarget aims its targets within about 45 degrees of this direction
    /// and then clears it, so it affects a single call only.
    /// </summary>
    public Vector3 m_flectDir = Vector3.zero;
    /// <summary>
    /// Copied once, when the component is created, because Vector3 is a struct. Later changes to
    /// m_petHomePos are not reflected here.
    /// </summary>
    public Vector3 origin = PetManager.getInstance().m_petHomePos;
    public bool m_needToCheckBigAnim = true;
    private Vector3 facePlayerAngle = new Vector3();
    private Transform _cachedTrans;
    public Transform cachedTrans
    {
        get
        {
            // Caches the Transform on first use so later frames skip the property lookup.
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }
    public PetBase m_petBase
    {
        get
        {
            // Resolved lazily with GetComponent on first access and cached in _petBase.
            if(_petBase == null)
            {
                _petBase = GetComponent<PetBase>();
            }
            return _petBase;
        }
    }
    
    private Vector3 m_targetPos;

    /// <summary>
    /// Fixed capacity of 10 queued targets. UpdateRotateState walks them from m_targetIndex up to
    /// m_targetCount.
    /// </summary>
    private Vector3[] m_allTargets = new Vector3[10];
    private int m_targetCount;
    private int m_targetIndex;

    /// <summary>
    /// Step of the movement state machine in UpdateRotateState: 0 waits for moveEnd, 1 stopped, 2
    /// turning before a walk, 3 walking, 4 and 6 turning then stop, 7 turning before take-off, 9
    /// flying around.
    /// </summary>
    public int m_state;
    /// <summary>
    /// Move style set by SetPetMoveAttr. In StartMoveToTarget, 0 walks, 1 flies out, 2 flies in and
    /// 3 walks slowly; other values play no animation.
    /// </summary>
    private int m_attr;

    /// <summary>
    /// Signed total turn for the current rotation (positive means clockwise). m_angle accumulates
    /// how much of it has been applied so far.
    /// </summary>
    private float m_angleBetween;
    private float m_angle;
    private float m_moveSpeed;
    /// <summary>
    /// m_disBetween is the horizontal distance to the target; m_move is the distance covered so far
    /// on this walk.
    /// </summary>
    private float m_disBetween;
    private float m_move;

    public bool m_isCW;
    public bool m_isRotateToTarget;
    public bool m_isRotateToCam;
    public bool m_isRotate;
    public bool m_isMove;
    public bool m_isFlyAround;

    /// <summary>
    /// Non-zero only while GetRandomTargetInPartOfHome runs with a radius. It switches CheckTarget
    /// to a plain distance test and is reset to 0 before that method returns.
    /// </summary>
    public float m_bigAnimRadius;
    public Vector3 m_lastFramePos;
    
    public Transform m_shadow;
    /// <summary>
    /// Shadow scale at full flight height. UpdateShadowPosAndScale interpolates from this value up
    /// to 1 at ground height 0.19.
    /// </summary>
    private float m_shadowFlyScale = 0.7f;

    //alpha
    private float m_appearDis = 0f;
    /// <summary>
    /// Set by SetPetAppearDis and used by GetAlpha as the zero point of the fade distance.
    /// </summary>
    private Vector3 m_disappearPos = Vector3.zero;

    //fly
    private float m_flySpeed = 0.2f;
    private float m_flyRotateSpeed;
    /// <summary>
    /// Cruising height. Ground height throughout this class is 0.19, so take-off rises by 0.01.
    /// </summary>
    private float m_flyHeight = 0.2f;
    public Vector3 m_roundCenter;

    /// <summary>
    /// Timer shared by the take-off, flying and landing sub-states. Landing resets it; take-off
    /// hands it straight on to flying.
    /// </summary>
    private float m_flyT;
    public bool m_readyToLand;
    private float m_takeOffT;
    private float m_landT;
    /// <summary>
    /// Sub-state while m_isFlyAround is set: 8 take-off, 9 circling, 10 landing.
    /// </summary>
    private int m_flySubState;

    private Vector3 m_landStartPos;
    private Vector3 m_landEndPos;
    private float m_flyingChangeT;
    private EPetAnim m_flyingAnim;
    public bool m_isFlying;

    private PetBase _petBase;
    

    void Awake()
    {
        // Only parrots get a shadow reference, and UpdateShadowPosAndScale needs m_shadow whenever
        // a pet flies.
        if (m_petBase.IsParrot())
        {
            m_shadow = m_petBase.allShadows[0];
        }
    }

    /// <summary>
    /// Overrides the default turn and walk tuning. Units match the fields: degrees and units per
    /// second, with acceleration per frame.
    /// </summary>
    public void InitParam(float rotateAngleSpeed, float rotateMoveSpeed, float moveSpeedMax, float moveSpeedMin, float moveAcc)
    {
        this.rotateAngleSpeed = rotateAngleSpeed;
        this.rotateMoveSpeed = rotateMoveSpeed;
        this.moveSpeedMax = moveSpeedMax;
        this.moveSpeedMin = moveSpeedMin;
        this.moveAcc = moveAcc;
    }

    /// <summary>
    /// Fills the target queue with count random targets and restarts it at index 0.
    /// UpdateRotateState then walks them in order once GoTarget(int) or GoTarget(Vector3) starts
    /// the first.
    /// </summary>
    public void SetRandomTarget(int count)
    {
        if (count > 10)
        {
            Debug.LogError("Too Many Target");
        }
        // Each call starts from a fresh array, so targets from an earlier call do not remain in
        // unused slots.
        m_allTargets = new Vector3[10];

        for (int i = 0; i < count; i++)
        {
            // Each candidate is drawn independently from the pet's current position, not from the
            // previous target in the queue.
            Vector3 nextTarget = GetRandomTargetInPartOfHome();
            if(m_flectDir != Vector3.zero)
            {
                // The integer overload of Random.Range excludes the upper bound, so the angle is a
                // whole number from -45 to 44 degrees.
                float angle = Random.Range(-45, 45);
                Quaternion quaternion = Quaternion.Euler(0, angle, 0);
                Vector3 dir = quaternion * m_flectDir;
                Vector3 vertex = GetPointOnRect(dir) + PetManager.getInstance().m_petHomePos;
                Vector3 next = vertex - cachedTrans.position;
                // The ratio is 0.25 to 0.89. For example, with the home edge 2 units away and a
                // ratio of 0.5, the target lands 1 unit from the pet along the rotated direction.
                float lengthRate = (float)Random.Range(25, 90) / 100;
                nextTarget = cachedTrans.position + lengthRate * next;
            }
            m_allTargets[i] = nextTarget;
            // Overwritten on every pass, so afterwards it holds the last queued target.
            m_petBase.curMoveTarget = nextTarget;
        }
        
        m_targetCount = count;
        m_targetIndex = 0;
        m_flectDir = Vector3.zero;
    }

    /// <summary>
    /// Returns a target that CheckTarget does not report as blocked, or the last candidate after
    /// 1000 tries. A non-zero bigAnimRadius samples a square around the home origin; zero samples a
    /// quadrant next to the pet's own.
    /// </summary>
    public Vector3 GetRandomTargetInPartOfHome(float bigAnimRadius = 0)
    {
        if(bigAnimRadius != 0)
        {
            m_bigAnimRadius = bigAnimRadius;
        }
        Vector3 nextTarget = origin;
        Vector3 offset = Vector3.zero;
        float x, z;
        float prex = 0f;
        float prez = 0f;
        int[] petMaxInQuadrant = new int[4];
        bool isCheck = false;
        // Counts the other pets per quadrant they currently occupy; pets with quadrant 0 are
        // skipped. A quadrant already holding two or more of them is never chosen below.
        foreach (var petBase in PetManager.getInstance().m_allPets)
        {
            if(petBase.GetPetId() != m_petBase.GetPetId())
            {
                if (petBase.sourceQuadrant == 0)
                    continue;
                else
                    petMaxInQuadrant[petBase.sourceQuadrant - 1]++;
            }
        }
        int tryTime = 0;
        if (bigAnimRadius != 0)
        {
            // The isCheck flag forces at least one candidate before CheckTarget is consulted. Like
            // the loop below, this one exits as soon as a candidate is clear or 1000 tries are
            // used.
            while (!isCheck || (CheckTarget(nextTarget) && tryTime < 1000))
            {
                if (!isCheck) isCheck = true;
                nextTarget = origin + new Vector3(-0.05f, 0f, 0.05f);
                // Works in thousandths for the integer Random.Range. For example, a radius of 0.5
                // gives radiusT 490, so x and z fall in -0.49 to 0.489.
                int radiusT = (int)((bigAnimRadius - 0.01) * 1000);
                x = UnityEngine.Random.Range(-radiusT, radiusT) / 1000f;
                z = UnityEngine.Random.Range(-radiusT, radiusT) / 1000f;
                nextTarget += new Vector3(x, 0, z);
                tryTime++;
            }
        }
        else
        {
            while (!isCheck || (CheckTarget(nextTarget) && (tryTime < 1000)))
            {
                if (!isCheck) isCheck = true;
                nextTarget = origin;
                // Draws x in [0, homeWidth) and z in [0, homeHeight), redrawing if either repeats
                // the previous candidate's value.
                do
                {
                    x = UnityEngine.Random.Range(0, (int)(PetManager.getInstance().homeWidth * 1000));
                    x /= 1000;
                    z = UnityEngine.Random.Range(0, (int)(PetManager.getInstance().homeHeight * 1000));
                    z /= 1000;
                } while (x == prex || z == prez);
                prex = x;
                prez = z;
                tryTime++;
                // Uses the first quadrant that is adjacent to the pet's, passes its random chance
                // from curPartPetNumAndProb and holds at most one other pet. The signs of x and z
                // follow JudgeQuadrant's numbering. If no quadrant qualifies, the candidate stays
                // at origin.
                for (int i = 0; i < 4; i++)
                {
                    int percent = Random.Range(0, 100);
                    if(IsCloserQuadrant(i + 1) && percent < PetManager.getInstance().curPartPetNumAndProb[i + 1]
                        && petMaxInQuadrant[i] <= 1)
                    {
                        switch (i)
                        {
                            case 0:
                                nextTarget += new Vector3(x, 0, z);
                                break;
                            case 1:
                                nextTarget += new Vector3(-x, 0, z);
                                break;
                            case 2:
                                nextTarget += new Vector3(-x, 0, -z);
                                break;
                            case 3:
                                nextTarget += new Vector3(x, 0, -z);
                                break;
                        }
                        break;
                    }
                }
            }
        }
        tryTime = 0;
        // Published on PetBase, and the radius mode is switched off for the next caller.
        m_petBase.curMoveTarget = nextTarget;
        m_bigAnimRadius = 0;
        return nextTarget;
    }

    /// <summary>
    /// Runs every frame from Update. It stores which quadrant around origin the pet and its current
    /// line end (petMoveLine[1]) are in. A coordinate exactly on an axis counts as the non-negative
    /// side.
    /// </summary>
    public void JudgeQuadrant()
    {
        float valueX, valueZ;
        Vector3 pos = transform.position;
        valueX = pos.x - origin.x;
        valueZ = transform.position.z - origin.z;
        if (valueX >= 0 && valueZ >= 0)
        {
            m_petBase.sourceQuadrant = 1;
        }
        else if (valueX < 0 && valueZ >= 0)
        {
            m_petBase.sourceQuadrant = 2;
        }
        else if (valueX < 0 && valueZ < 0)
        {
            m_petBase.sourceQuadrant = 3;
        }
        else if (valueX >= 0 && valueZ < 0)
        {
            m_petBase.sourceQuadrant = 4;
        }

        valueX = m_petBase.petMoveLine[1].x - origin.x;
        valueZ = m_petBase.petMoveLine[1].z - origin.z;
        if (valueX >= 0 && valueZ >= 0)
        {
            m_petBase.desQuadrant = 1;
        }
        else if (valueX < 0 && valueZ >= 0)
        {
            m_petBase.desQuadrant = 2;
        }
        else if (valueX < 0 && valueZ < 0)
        {
            m_petBase.desQuadrant = 3;
        }
        else if (valueX >= 0 && valueZ < 0)
        {
            m_petBase.desQuadrant = 4;
        }
    }

    /// <summary>
    /// True only for the two quadrants next to the source quadrant in the cycle 1-2-3-4. For
    /// example, source 4 gives (4+1)%4 = 1 and (4+3)%4 = 3, so 1 and 3 are accepted while 4 itself
    /// and the opposite quadrant 2 are not.
    /// </summary>
    public bool IsCloserQuadrant(int nextQuadrant)
    {
        int dif = (m_petBase.sourceQuadrant + 1) % 4;
        if (dif == 0)
            dif += 4;
        if (nextQuadrant == dif)
        {
            return true;
        }
        dif = (m_petBase.sourceQuadrant + 3) % 4;
        if (dif == 0)
            dif += 4;
        if (nextQuadrant == dif)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a rectangle on the XZ plane around the segment from petMoveLine[0] to petMoveLine[1],
    /// at the pet's current height. It extends one pet radius past each end and one radius to each
    /// side. For example, a segment from (0,0,0) to (0,0,1) with radius 0.1 gives corners
    /// (0.1,-0.1), (0.1,1.1), (-0.1,1.1) and (-0.1,-0.1) in x,z, listed in order around the edge.
    /// </summary>
    public void buildMoveRect()
    {
        float radius = m_petBase.m_radius;
        float y = transform.position.y;
        Vector3 p0 = new Vector3(m_petBase.petMoveLine[0].x, 0, m_petBase.petMoveLine[0].z);
        Vector3 p1 = new Vector3(m_petBase.petMoveLine[1].x, 0, m_petBase.petMoveLine[1].z);
        Vector3 lineToP1 = p1 - p0;
        // If both ends coincide, normalized yields a zero vector and every corner collapses onto
        // the start point.
        Vector3 lineToP1Dir = lineToP1.normalized;
        Vector3 leftDirextion = lineToP1Dir * m_petBase.m_radius;
        Vector3 rightDirection = lineToP1Dir * m_petBase.m_radius;
        Vector3 p0FrontLine = p0 - leftDirextion;
        Vector3 p1BackLine = rightDirection + p1;
        Vector3 dirFromDirection = new Vector3(rightDirection.z, 0, -rightDirection.x);
        Vector3 dirToRight = dirFromDirection.normalized;
        Vector3 dirToLeft = -dirToRight;
        Vector3 rect0 = dirToRight * radius + p0FrontLine;
        Vector3 rect1 = dirToRight * radius + p1BackLine;
        Vector3 rect2 = dirToLeft * radius + p1BackLine;
        Vector3 rect3 = dirToLeft * radius + p0FrontLine;
        m_petBase.petMoveRect[0] = new Vector3(rect0.x, y, rect0.z);
        m_petBase.petMoveRect[1] = new Vector3(rect1.x, y, rect1.z);
        m_petBase.petMoveRect[2] = new Vector3(rect2.x, y, rect2.z);
        m_petBase.petMoveRect[3] = new Vector3(rect3.x, y, rect3.z);
    }

    /// <summary>
    /// Only records state 7 and starts the turn. UpdateRotateState calls StartToFlyAround once the
    /// turn finishes.
    /// </summary>
    public void SetPetRandomFly()
    {
        SetMoveState(7);
        StartRotateToTakeOff();
    }



    /// <summary>
    /// The pet must face its target before walking, because UpdateMove always translates along
    /// forward. The parrot branches snap facing with LookAt and walk at once (state 3); everything
    /// else turns gradually first (state 2).
    /// </summary>
    public void GoTarget(Vector3 targetpos)
    {
        m_targetPos = targetpos;
        if (m_petBase.IsParrot() && m_attr == 1)
        {
            cachedTrans.LookAt(GameUtils.GetVector3AssinHeight(m_targetPos, m_flyHeight - 0.05f));
            m_state = 3;
            StartMoveToTarget(m_targetPos);
        }
        else if (m_petBase.IsParrot() && m_isFlyAround)
        {
            cachedTrans.LookAt(GameUtils.GetVector3AssinHeight(m_targetPos, m_flyHeight - 0.05f));
            m_isFlyAround = false;
            m_state = 3;
            StartMoveToTarget(m_targetPos);
            cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, m_flyHeight - 0.05f);
            m_petBase.m_petAnim.PlayAnim(EPetAnim.Fly);
        }
        else
        {
            m_state = 2;
            StartRotateToTarget(m_targetPos);
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the stored queue position is not changed
    /// here.
    /// </summary>
    public void GoTarget(int m_targetIndex)
    {
        m_targetPos = m_allTargets[m_targetIndex];
        m_state = 2;
        StartRotateToTarget(m_targetPos);
    }

    /// <summary>
    /// Returns true when the straight path from the pet to nextPos is blocked. As side effects it
    /// sets m_targetPos, petMoveLine and petMoveRect to that path. Buildings are checked first,
    /// then other pets, then big animations if m_needToCheckBigAnim is set.
    /// </summary>
    public bool CheckTarget(Vector3 nextPos)
    {
        bool isCross = false;
        bool isBigRadiusCheck = true;
        m_targetPos = nextPos;
        m_petBase.petMoveLine[0] = transform.position;
        m_petBase.petMoveLine[1] = nextPos;
        buildMoveRect();
        foreach (var kvp in PetManager.getInstance().m_petHabitatBuildingAttr)
        {
            petHabitatBuildingAttr habitatBuildingAttr = kvp.Value;
            Vector3 buildPos = habitatBuildingAttr.pos + origin;
            // Heights are levelled to the path start so that the segment and circle tests compare
            // positions in the same plane.
            buildPos.y = m_petBase.petMoveLine[0].y;
            if (m_bigAnimRadius != 0)
            {
                isBigRadiusCheck = ((m_petBase.petMoveLine[1] - buildPos).magnitude > m_bigAnimRadius + habitatBuildingAttr.m_radius);
                return !isBigRadiusCheck;
            }
            // A building blocks the path if the segment crosses its circle, or if it passes within
            // the building's radius plus the pet's own radius.
            if (GameUtils.Intersect(m_petBase.petMoveLine[0], m_petBase.petMoveLine[1], buildPos, habitatBuildingAttr.m_radius)
                || GameUtils.DisPoint2Line(habitatBuildingAttr.pos + origin, m_petBase.petMoveLine[0], m_petBase.petMoveLine[1]) < habitatBuildingAttr.m_radius + m_petBase.m_radius)
            {
                isCross = true;
                return isCross;
            }
        }
        foreach (var petBase in PetManager.getInstance().m_allPets)
        {
            if(petBase.GetPetId() != m_petBase.GetPetId())
            {
                // Pets standing still are tested as circles at their position. Moving pets are
                // tested by their destination and their own path rectangle, which they built in
                // their own CheckTarget call.
                if (!petBase.m_petMove.m_isMove)
                {
                    if (m_bigAnimRadius != 0)
                    {
                        isBigRadiusCheck = ((m_petBase.petMoveLine[1] - petBase.transform.position).magnitude > m_bigAnimRadius + petBase.m_radius);
                        return !isBigRadiusCheck;
                    }
                    if (GameUtils.Intersect(m_petBase.petMoveRect, petBase.transform.position, petBase.m_radius))
                    {
                        isCross = true;
                        break;
                    }
                } else
                {
                    if (m_bigAnimRadius != 0)
                    {
                        isBigRadiusCheck = ((m_petBase.petMoveLine[1] - petBase.petMoveLine[1]).magnitude > m_bigAnimRadius + petBase.m_radius);
                        if (!isBigRadiusCheck)
                        {
                            return true;
                        }
                        else if (GameUtils.Intersect(m_petBase.petMoveRect, petBase.petMoveLine[1], m_bigAnimRadius))
                        {
                            return true;
                        }
                    }
                    if (m_petBase.petMoveLine[0] != Vector3.zero && GameUtils.Intersect(m_petBase.petMoveRect, petBase.petMoveRect)) {
                        isCross = true;
                        return isCross;
                    }
                }
            }
        }
        if (m_needToCheckBigAnim)
        {
            foreach (var bigAnim in PetManager.getInstance().m_petHabitatBigAnimAttr.Values)
            {
                Vector3 bigPos = bigAnim.pos + origin;
                bigPos.y = m_petBase.petMoveLine[0].y;
                if (m_bigAnimRadius != 0)
                {
                    isBigRadiusCheck = ((m_petBase.petMoveLine[1] - bigPos).magnitude > m_bigAnimRadius + bigAnim.m_radius);
                    return !isBigRadiusCheck;
                }
                if (GameUtils.Intersect(m_petBase.petMoveLine[0], m_petBase.petMoveLine[1], bigPos, bigAnim.m_radius)
                || GameUtils.DisPoint2Line(bigAnim.pos + origin, m_petBase.petMoveLine[0], m_petBase.petMoveLine[1]) < bigAnim.m_radius + m_petBase.m_radius)
                {
                    isCross = true;
                    return isCross;
                }
            }
        }
        return isCross;
    }

    /// <summary>
    /// Clears the turn, walk and fly flags and marks the pet stopped (state 1). It also cancels
    /// pending animation waits kept by CoroutineMgr for this pet.
    /// </summary>
    public void StopMove()
    {
        m_isRotate = false;
        m_isMove = false;
        m_isFlyAround = false;
        SetMoveState(1);
        CoroutineMgr.GetInstance().StopWaitForPlayPetAnimEnd(m_petBase.GetPetId());
        m_petBase.RevertShadow();
        m_petBase.HideAllParticles();
    }

    /// <summary>
    /// The order matters: the rotate, move and fly updates clear their flags first, so
    /// UpdateRotateState can start the next step in the same frame.
    /// </summary>
    void Update()
    {
        JudgeQuadrant();
        UpdateRotate();
        UpdateMove();
        UpdateFlyState();
        UpdateRotateState();
    }

    void LateUpdate()
    {
        // Recorded after every Update has run, so it holds the position at the end of this frame.
        m_lastFramePos = cachedTrans.position;
    }

    void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0;

        // The sign of the result sets the turn direction. A turn of more than 90 degrees plays the
        // larger RotateF animation.
        m_angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, targetpos - cachedTrans.position);

        m_isCW = (m_angleBetween > 0 ? true : false);

        m_isRotateToTarget = true;
        m_isRotate = true;
        EPetAnim nextAnim = (Mathf.Abs(m_angleBetween) > 90) ? EPetAnim.RotateF : EPetAnim.Rotate;
        m_petBase.m_petAnim.PlayAnim(nextAnim);
    }

    /// <summary>
    /// Picks the circle centre on the opposite side of home from the pet, a third to three quarters
    /// of the home size away on each axis. Mathf.Sign returns 1 for 0, so a pet exactly on an axis
    /// gets a negative offset on that axis.
    /// </summary>
    void SetRandomRoundCenter()
    {
        PetManager manager = PetManager.getInstance();
        Vector3 offsetFromHome = cachedTrans.position - manager.m_petHomePos;
        float signOfX = (int)Mathf.Sign(offsetFromHome.x);
        float signOfZ = (int)Mathf.Sign(offsetFromHome.z);
        signOfX = -signOfX;
        signOfZ = -signOfZ;
        float xOffset = signOfX * Random.Range(manager.homeWidth / 3, manager.homeWidth * 3 / 4);
        float zOffset = signOfZ * Random.Range(manager.homeHeight / 3, manager.homeHeight * 3 / 4);
        m_roundCenter = PetManager.getInstance().m_petHomePos + new Vector3(xOffset, 0, zOffset);
    }

    /// <summary>
    /// Turns the pet so that it faces along the circle rather than toward or away from the centre.
    /// 90 degrees is removed from the angle to the centre-to-pet vector. For example, 120 becomes a
    /// clockwise 30 and -30 becomes a clockwise 60.
    /// </summary>
    void StartRotateToTakeOff()
    {
        SetRandomRoundCenter();
        m_angle = 0;
        Vector3 target = cachedTrans.position - m_roundCenter;
        m_angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, target);
        if (m_angleBetween > 0)
        {
            m_angleBetween -= 90;
        }
        else
        {
            m_angleBetween += 90;
        }
        m_isCW = (m_angleBetween > 0 ? true : false);
        if (Mathf.Abs(m_angleBetween) > 90)
        {
            Debug.LogError("mistake rotate before takeoff");
        }
        m_isRotate = true;
        EPetAnim nextAnim = EPetAnim.Rotate;
        m_petBase.m_petAnim.PlayAnim(nextAnim);
        SetMoveState(7);
    }

    /// <summary>
    /// Like StartRotateToTarget but aims at a fixed Euler angle. Without m_isRotateToTarget,
    /// UpdateRotate ends by clamping instead of calling LookAt.
    /// </summary>
    void StartRotateToAngle(Vector3 Euler)
    {
        m_angle = 0;
        m_angleBetween = GameUtils.CalcRotateAngleToAngle(cachedTrans.eulerAngles, Euler);

        m_isCW = (m_angleBetween > 0 ? true : false);

        m_isRotateToCam = true;
        m_isRotate = true;
        EPetAnim nextAnim = (Mathf.Abs(m_angleBetween) > 90) ? EPetAnim.RotateF : EPetAnim.Rotate;
        m_petBase.m_petAnim.PlayAnim(nextAnim);
    }

    void UpdateTestRotate()
    {
        cachedTrans.Rotate(new Vector3(0, 1, 0));
    }

    void StartRotateToDir(Transform dir)
    {
        m_angle = 0;
        m_angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, dir.forward);

        m_isCW = (m_angleBetween > 0 ? true : false);

        m_isRotate = true;
        EPetAnim nextAnim = (Mathf.Abs(m_angleBetween) > 90) ? EPetAnim.RotateF : EPetAnim.Rotate;
        m_petBase.m_petAnim.PlayAnim(nextAnim);
    }

    /// <summary>
    /// Resets progress and speed and measures only horizontal distance. Parrots are put at ground
    /// height 0.19 for styles 0 and 3, and at m_flyHeight minus 0.05 for styles 1 and 2.
    /// </summary>
    void StartMoveToTarget(Vector3 targetpos)
    {
        m_move = 0;
        m_moveSpeed = 0;
        m_disBetween = (GameUtils.GetVector3NoHeight(targetpos) - GameUtils.GetVector3NoHeight(cachedTrans.position)).magnitude;

        m_isMove = true;
        if (m_attr == 0)
        {
            if (m_petBase.IsParrot())
            {
                cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, 0.19f);
                m_isFlying = false;
            }
            m_petBase.m_petAnim.PlayAnim(EPetAnim.Move);
        }
        else if (m_attr == 1)
        {
            if (m_petBase.IsParrot())
            {
                cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, m_flyHeight - 0.05f);
                m_isFlying = true;
            }
            m_petBase.m_petAnim.PlayAnim(EPetAnim.MoveOut);
        }
        else if (m_attr == 2)
        {
            if (m_petBase.IsParrot())
            {
                cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, m_flyHeight - 0.05f);
                m_isFlying = true;
            }
            m_petBase.m_petAnim.PlayAnim(EPetAnim.MoveIn);
        }
        else if (m_attr == 3)
        {
            if (m_petBase.IsParrot())
            {
                cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, 0.19f);
                m_isFlying = false;
            }
            m_petBase.m_petAnim.PlayAnim(EPetAnim.MoveSlow);
        }
    }

    /// <summary>
    /// Starts the take-off sub-state. The turn direction is chosen opposite to the sign of the
    /// angle, so the circle follows the way the pet now faces after StartRotateToTakeOff.
    /// </summary>
    void StartToFlyAround()
    {
        m_petBase.m_petAnim.PlayAnim(EPetAnim.TakeOff);
        Vector3 target = cachedTrans.position - m_roundCenter;
        float angle = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, target);
        m_isCW = angle > 0 ? false : true;
        m_isFlyAround = true;
        m_isFlying = true;
        m_flyT = 0;
        m_readyToLand = false;
        m_flySubState = 8;
        // Degrees per second needed to go around the circle at m_flySpeed. For example, a radius
        // of 0.5 gives a circumference of about 3.14. That takes about 15.7 s at 0.2, so the rate
        // is about 22.9 degrees per second.
        m_flyRotateSpeed = 360 / ((2 * Mathf.PI * target.magnitude) / m_flySpeed);
        Animation animation = m_petBase.m_petAnim.self_animation;
        // Take-off and landing last as long as these clips. If a clip is absent, the previous
        // value is kept.
        if (animation.GetClip("fly_begin"))
        {
            m_takeOffT = animation["fly_begin"].length;
        }
        if (animation.GetClip("fly_end"))
        {
            m_landT = animation["fly_end"].length;
        }
        PetParrot petParrot = GetComponent<PetParrot>();
        if (petParrot != null)
        {
            petParrot.PetFlyMat(true);
        }
    }

    /// <summary>
    /// Turns about world Y by rotateAngleSpeed each frame until the accumulated angle passes
    /// m_angleBetween. The final step is then shortened, or the pet snaps with LookAt when turning
    /// to a target.
    /// </summary>
    void UpdateRotate()
    {
        if (!m_isRotate)
        {
            return;
        }

        float deltaAngle = rotateAngleSpeed * Time.deltaTime;
        if (!m_isCW)
        {
            deltaAngle = -deltaAngle;
        }

        m_angle += deltaAngle;
        
        if (Mathf.Abs(m_angle) > Mathf.Abs(m_angleBetween))
        {
            if (m_isRotateToTarget)
            {
                transform.LookAt(m_targetPos);
                m_isRotateToTarget = false;
                m_isRotateToCam = false;
                m_isRotate = false;
                m_petBase.m_petAnim.PlayAnim(EPetAnim.Idle);
                return;
            }
            // Trims the last step so the total equals the target. For example, with a target of 30
            // and 18 per frame, the second step would reach 36, so it is cut to 12.
            if (m_isCW)
            {
                m_angle -= deltaAngle;
                deltaAngle = m_angleBetween - m_angle;
                m_angle = m_angleBetween;
            }
            else
            {
                m_angle += deltaAngle;
                deltaAngle = -m_angleBetween + m_angle;
                m_angle = -m_angleBetween;
            }

            m_isRotateToTarget = false;
            m_isRotateToCam = false;
            m_isRotate = false;
            m_petBase.m_petAnim.PlayAnim(EPetAnim.Idle);
        }
        // Still applied on the frame the turn completes, so the final trimmed step is not lost.
        cachedTrans.Rotate(new Vector3(0f, deltaAngle, 0f), Space.World);
    }

    void UpdateMove()
    {
        if (!m_isMove)
        {
            return;
        }
        // Accelerates by moveAcc per frame over the first 80% of the distance, then slows by half
        // that per frame, never dropping below moveSpeedMin. With the defaults, top speed 0.2 is
        // reached after 10 frames.
        if (m_move < 0.8f * m_disBetween)
        {
            m_moveSpeed += moveAcc;
            if (m_moveSpeed > moveSpeedMax)
            {
                m_moveSpeed = moveSpeedMax;
            }
        }
        else
        {
            m_moveSpeed -= moveAcc / 2;
            if (m_moveSpeed < moveSpeedMin)
            {
                m_moveSpeed = moveSpeedMin;
            }
        }
        float deltaMOve = m_moveSpeed * Time.deltaTime;
        m_move += deltaMOve;

        // Clamps the last step onto the target. For example, at 0.98 of a distance of 1, a step of
        // 0.03 is cut to 0.02.
        if (m_move > m_disBetween)
        {
            m_move -= deltaMOve;
            deltaMOve = m_disBetween - m_move;
            m_move = m_disBetween;

            m_isMove = false;
            if (m_petBase.m_petAnim.GetClip("movef"))
            {
                // Stops the looping walk clip and plays moveEnd, whose length
                // WaitForPlayMoveStopEnd later waits for.
                m_petBase.m_petAnim.self_animation["movef"].wrapMode = WrapMode.Default;
            }
            if (m_petBase.m_petAnim.GetClip("moveEnd"))
            {
                m_petBase.m_petAnim.self_animation.Play("moveEnd");
            }
        }
        cachedTrans.Translate(cachedTrans.forward.normalized * deltaMOve, Space.World);
        if (m_isFlying)
        {
            UpdateShadowPosAndScale();
        }
    }

    /// <summary>
    /// Dispatches the flight sub-state and updates the shadow every frame. This needs m_shadow,
    /// which Awake sets only for parrots.
    /// </summary>
    void UpdateFlyState()
    {
        if (!m_isFlyAround)
        {
            return;
        }
        switch (m_flySubState)
        {
            case 8:
                UpdateFlyTakeOff();
                break;
            case 9:
                UpdateFlying();
                break;
            case 10:
                UpdateFlyLand();
                break;
            default:
                break;
        }
        UpdateShadowPosAndScale();
    }

    void UpdateShadowPosAndScale()
    {
        // Keeps the shadow on the ground under the pet. The scale is 1 at height 0.19 and 0.7 at
        // 0.2; for example, 0.195 gives 0.85. Lerp clamps, so heights below ground keep scale 1.
        float lerpTime = m_flyHeight - 0.19f;
        m_shadow.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, 0.19f);
        m_shadow.localScale = Vector3.one * Mathf.Lerp(m_shadowFlyScale, 1, 1 - (cachedTrans.position.y - 0.19f) / lerpTime);
    }

    /// <summary>
    /// Over m_takeOffT seconds, the orbit speed ramps from 0 to m_flyRotateSpeed and the height
    /// from 0.19 to m_flyHeight. After that the pet switches to circling with a random 1 to 3 s
    /// before it first changes wing animation.
    /// </summary>
    void UpdateFlyTakeOff()
    {
        m_flyT += Time.deltaTime;
        if (m_flyT > m_takeOffT)
        {
            m_flyT = m_takeOffT;
            m_flySubState = 9;
            m_petBase.m_petAnim.PlayAnim(EPetAnim.Fly);
            m_flyingChangeT = Random.Range(1f, 3f);
            m_flyingAnim = EPetAnim.Fly;
        }
        float deltaT = m_flyT / m_takeOffT;
        float deltaRotate = Mathf.Lerp(0, m_flyRotateSpeed, deltaT);
        float deltaHeight = Mathf.Lerp(0.19f, m_flyHeight, deltaT);
        cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, deltaHeight);
        Vector3 roundCenter = GameUtils.GetVector3AssinHeight(m_roundCenter, deltaHeight);
        if (m_isCW)
        {
            cachedTrans.RotateAround(roundCenter, Vector3.up, deltaRotate * Time.deltaTime);
            // Setting right keeps the centre on the pet's right when turning clockwise and on its
            // left otherwise, so forward stays along the circle.
            cachedTrans.right = roundCenter - cachedTrans.position;
        }
        else
        {
            cachedTrans.RotateAround(roundCenter, Vector3.up, -deltaRotate * Time.deltaTime);
            cachedTrans.right = cachedTrans.position - roundCenter;
        }
    }

    void UpdateFlying()
    {
        m_flyT += Time.deltaTime;
        // m_flyT carries on from the take-off time, so landing becomes possible 8 s after take-off
        // began, and only once PetBase.CheckCanLand agrees.
        if (m_flyT > 8)
        {
            m_readyToLand = true;
        }
        m_flyingChangeT -= Time.deltaTime;
        // Alternates between flapping and gliding every 1 to 3 s, each time through its transition
        // animation.
        if (m_flyingChangeT < 0)
        {
            m_flyingChangeT = Random.Range(1f, 3f);
            if (m_flyingAnim == EPetAnim.Fly)
            {
                m_flyingAnim = EPetAnim.Glide;
                m_petBase.m_petAnim.PlayAnim(EPetAnim.FlyToGlide);
            } else
            {
                m_flyingAnim = EPetAnim.Fly;
                m_petBase.m_petAnim.PlayAnim(EPetAnim.GlideToFly);
            }
        }
        Vector3 roundCenter = GameUtils.GetVector3AssinHeight(m_roundCenter, m_flyHeight);
        if (m_isCW)
        {
            cachedTrans.RotateAround(roundCenter, Vector3.up, m_flyRotateSpeed * Time.deltaTime);
            cachedTrans.right = roundCenter - cachedTrans.position;
        } else
        {
            cachedTrans.RotateAround(roundCenter, Vector3.up, -m_flyRotateSpeed * Time.deltaTime);
            cachedTrans.right = cachedTrans.position - roundCenter;
        }
        if (m_readyToLand && m_petBase.CheckCanLand())
        {
            m_landStartPos = cachedTrans.position;
            // Lands 0.05 ahead of the current position at ground height.
            m_landEndPos = GameUtils.GetVector3AssinHeight(cachedTrans.position + (cachedTrans.forward * 0.05f), 0.19f);
            m_flySubState = 10;
            m_petBase.m_petAnim.PlayAnim(EPetAnim.Land);
            m_flyT = 0;
        }
    }

    /// <summary>
    /// Moves from the start to the end point over m_landT seconds. When done it clears the fly
    /// flags, and UpdateRotateState then moves state 9 to stopped. Vector3.Slerp interpolates the
    /// two positions as vectors from the world origin.
    /// </summary>
    void UpdateFlyLand()
    {
        m_flyT += Time.deltaTime;
        if (m_flyT > m_landT)
        {
            m_flyT = m_landT;
            m_isFlyAround = false;
            m_isFlying = false;
            PetParrot petParrot = GetComponent<PetParrot>();
            if (petParrot != null)
            {
                petParrot.PetFlyMat(false);
            }
        }
        float deltaT = m_flyT / m_landT;
        cachedTrans.position = Vector3.Slerp(m_landStartPos, m_landEndPos, deltaT);
    }

    void SetMoveState(int state)
    {
        m_state = state;
    }

    /// <summary>
    /// Advances the movement state once the flag driving the current step has cleared.
    /// </summary>
    void UpdateRotateState()
    {
        switch (m_state)
        {
            case 1:
                break;
            case 2:
                if (!m_isRotate)
                {
                    SetMoveState(3);
                    StartMoveToTarget(m_targetPos);
                }
                break;
            case 7:
                if (!m_isRotate)
                {
                    SetMoveState(9);
                    StartToFlyAround();
                }
                break;
            case 9:
                if (!m_isFlyAround)
                {
                    SetMoveState(1);
                }
                break;
            case 3:
                if (!m_isMove)
                {
                    // Steps through the queue from SetRandomTarget. After the last target the pet
                    // waits for the moveEnd clip instead of stopping at once.
                    m_targetIndex++;
                    if (m_targetIndex >= m_targetCount)
                    {
                        WaitForPlayMoveStopEnd();
                    }
                    else
                    {
                        GoTarget(m_allTargets[m_targetIndex]);
                    }
                }
                break;
            case 4:
            case 6:
                if (!m_isRotate)
                {
                    SetMoveState(1);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// State 0 covers the moveEnd clip, so IsPetStop stays false until it ends. Without the clip,
    /// the pet stops at once.
    /// </summary>
    void WaitForPlayMoveStopEnd()
    {
        SetMoveState(0);
        Animation animation = m_petBase.m_petAnim.self_animation;
        if (animation.GetClip("moveEnd"))
        {
            float time = animation["moveEnd"].length;
            StartCoroutine(WaitForPlayMoveStopEndDelay(time));
        }
        else
        {
            SetMoveState(1);
        }
    }

    IEnumerator WaitForPlayMoveStopEndDelay(float time)
    {
        yield return new WaitForSeconds(time);
        // Skips the stop if a new walk began during the wait.
        if(!m_isMove)
        {
            SetMoveState(1);
        }
    }

    public bool IsPetStop()
    {
        return m_state == 1;
    }

    public void SetPetFaceCam()
    {
        // Yaw toward (-1,0,1), which is 315 degrees. m_isRotateToTarget is cleared so the turn
        // clamps to this angle instead of using LookAt on an old target. m_state is not changed.
        Vector3 dir = new Vector3(-1, 0, 1);
        Vector3 rotateDeg = Quaternion.FromToRotation(Vector3.forward, dir).eulerAngles;
        m_isRotateToTarget = false;
        StartRotateToAngle(rotateDeg);
    }

    public void SetPetReadyToTakeOff()
    {
        Vector3 target = cachedTrans.position - m_roundCenter;
    }

    /// <summary>
    /// Returns a point on the home rectangle, relative to m_petHomePos, reached from the pet along
    /// direction. The corner used follows the signs of direction.
    /// </summary>
    public Vector3 GetPointOnRect(Vector3 direction)
    {
        PetManager manager = PetManager.getInstance();
        Vector3 offsetFromHome = cachedTrans.position - manager.m_petHomePos;
        Vector3 vertex = Vector3.zero;
        int index = GetRectIndexByDir(direction);
        float offset = 0;
        // Directions along an axis are handled here because GetPointWithRect divides by
        // direction.z and direction.x.
        if(direction.x == 0)
        {
            offset = Mathf.Abs(manager.m_petHomeRect[index].z - cachedTrans.position.z);
            vertex = new Vector3(offsetFromHome.x, 0, offset);
        } else if (direction.z == 0)
        {
            offset = Mathf.Abs(manager.m_petHomeRect[index].x - cachedTrans.position.x);
            vertex = new Vector3(offset, 0, offsetFromHome.z);
        } else
        {
            vertex = GetPointWithRect(cachedTrans.position - manager.m_petHomePos, direction, manager.m_petHomeRect[index] - manager.m_petHomePos);
        }
        return vertex;
    }

    /// <summary>
    /// Intersects the line through the point with the edge z = vertex.z, and falls back to the edge
    /// x = vertex.x. homeWidth and homeHeight act as half-extents. For example, from (0,0,0) along
    /// (1,0,1) with vertex (2,0,2) and homeWidth 3, x is 2, so (2,0,2) is returned.
    /// </summary>
    public Vector3 GetPointWithRect(Vector3 pointWhitoutHomePos, Vector3 direction, Vector3 vertex)
    {
        PetManager manager = PetManager.getInstance();
        float backUnknow = ((vertex.z - pointWhitoutHomePos.z) * direction.x / direction.z) + pointWhitoutHomePos.x;
        if(backUnknow >= -manager.homeWidth && backUnknow <= manager.homeWidth)
        {
            return new Vector3(backUnknow, 0, vertex.z);
        }
        float sideUnknow = ((vertex.x - pointWhitoutHomePos.x) * direction.z / direction.x) + pointWhitoutHomePos.z;
        if(sideUnknow >= -manager.homeHeight && sideUnknow <= manager.homeHeight)
        {
            return new Vector3(vertex.x, 0, sideUnknow);
        }
        Debug.LogError("vertex is error");
        return Vector3.zero;
    }

    /// <summary>
    /// The four sign cases cover all real values, so the error branch and the -1 result are reached
    /// only when a component is NaN.
    /// </summary>
    public int GetRectIndexByDir(Vector3 direction)
    {
        if(direction.x <= 0 && direction.z <= 0)
        {
            return 0;
        }else if(direction.x > 0 && direction.z <= 0)
        {
            return 1;
        }else if(direction.x > 0 && direction.z > 0)
        {
            return 2;
        }else if(direction.x <= 0 && direction.z > 0)
        {
            return 3;
        } else
        {
            Debug.LogError("Dir error: x :" + direction.x + "   z :" + direction.z);
        }
        return -1;
    }

    public void SetPetGotoTarget(string targetName)
    {
        GoTarget(PetManager.getInstance().GetPosByName(targetName));
    }

    //pos
    public void SetPetPos(string targetName)
    {
        // Places the pet instantly without touching m_state or any movement flags.
        transform.position = PetManager.getInstance().GetPosByName(targetName);
    }

    public void SetPetBackHabitat()
    {
        GoTarget(PetManager.getInstance().GetPosByName("habitatAppear"));
    }

    public void SetPetOutHabitat()
    {
        GoTarget(PetManager.getInstance().GetPosByName("habitatDisappear"));
    }

    public void SetPetBackHome()
    {
        GoTarget(PetManager.getInstance().GetPosByName("homeDisappear"));
    }

    public void SetPetOutHome()
    {
        GoTarget(PetManager.getInstance().GetPosByName("homeAppear"));
    }

    //move
    public void SetPetMoveAttr(int moveAttr)
    {
        m_attr = moveAttr;
    }

    /// <summary>
    /// Type 1 uses the home entry points and type 2 the habitat ones. Any other type leaves both at
    /// zero, logs an error and keeps the previous values.
    /// </summary>
    public void SetPetAppearDis(int disType)
    {
        Vector3 appearPos = Vector3.zero;
        Vector3 disappearPos = Vector3.zero;
        if(disType == 1)
        {
            appearPos = PetManager.getInstance().GetPosByName("homeAppear");
            disappearPos = PetManager.getInstance().GetPosByName("homeDisappear");
        } else if (disType == 2)
        {
            appearPos = PetManager.getInstance().GetPosByName("habitatAppear");
            disappearPos = PetManager.getInstance().GetPosByName("habitatDisappear");
        }
        if (appearPos != disappearPos)
        {
            m_disappearPos = disappearPos;
            m_appearDis = (appearPos - disappearPos).magnitude;
        }
        else
        {
            Debug.LogError("error disType :" + disType);
        }
    }

    /// <summary>
    /// Horizontal distance from the disappear point, as a fraction of the appear-to-disappear
    /// distance. It is 0 at the disappear point and is not clamped to 1. Before a successful
    /// SetPetAppearDis the divisor is 0, and float division gives infinity or NaN rather than
    /// throwing.
    /// </summary>
    public float GetAlpha()
    {
        float disX = (GameUtils.GetVector3NoHeight(transform.position) - GameUtils.GetVector3NoHeight(m_disappearPos)).magnitude;
        float result = disX / m_appearDis;
        return result;
    }

    public void SetNextPos(Vector3 nextPos)
    {
        // Replaces only the first queued target; the count and index are left unchanged.
        m_allTargets[0] = nextPos;
    }

    /// <summary>
    /// If the pet is near the big animation of the given id, it heads away toward the home edge
    /// along the line from that animation through the pet. Each hungry or selected pet found on the
    /// path turns that direction a further 75 degrees about Y. GoTarget restarts the walk on every
    /// call, so the last call in the loop sets the final target.
    /// </summary>
    public void GoOutCenter(int avoidPetid)
    {
        petHabitatBigAnimAttr petBigAnimAttr = new petHabitatBigAnimAttr(); 
        if (PetManager.getInstance().m_petHabitatBigAnimAttr.TryGetValue(avoidPetid, out petBigAnimAttr))
        {
            if (IsPetInAreaCenter(petBigAnimAttr)){
                m_petBase.m_isPetPlaySpecialAnim = true;
            }
            bool isNeedAvoid = IsPetInAroundArea(petBigAnimAttr);
            Vector3 bigPos = petBigAnimAttr.pos + PetManager.getInstance().m_petHomePos;
            Vector3 directionToAvoid = Vector3.zero;
            Vector3 verTex = Vector3.zero;
            if (isNeedAvoid)
            {
                directionToAvoid = transform.position - bigPos;
                verTex = GetPointOnRect(directionToAvoid) + PetManager.getInstance().m_petHomePos;
                m_petBase.petMoveLine[0] = transform.position;
                m_petBase.petMoveLine[1] = verTex;
                buildMoveRect();
                foreach (var pet in PetManager.getInstance().m_allPets)
                {
                    if (GameUtils.Intersect(m_petBase.petMoveRect, pet.transform.position, pet.m_radius))
                    {
                        if (pet.m_isHungry || pet.m_isSelect)
                        {
                            directionToAvoid = Quaternion.AngleAxis(75, new Vector3(0, 1, 0)) * directionToAvoid;
                            verTex = GetPointOnRect(directionToAvoid) + PetManager.getInstance().m_petHomePos;
                            GoTarget(verTex);
                            continue;
                        }
                    }
                    GoTarget(verTex);
                }
            }
        }
    }

    /// <summary>
    /// Uses full 3D distance. For example, an animation radius of 0.5 and a pet radius of 0.1 give
    /// an avoidance zone of 0.8, against 0.6 for IsPetInAreaCenter.
    /// </summary>
    public bool IsPetInAroundArea(petHabitatBigAnimAttr bigAnim)
    {
        bool isNeedAvoid = false;
        Vector3 bigPos = bigAnim.pos + PetManager.getInstance().m_petHomePos;
        float dis = (transform.position - bigPos).magnitude;
        if (dis < bigAnim.m_radius + m_petBase.m_radius * 3)
        {
            isNeedAvoid = true;
        }
        return isNeedAvoid;
    }

    public bool IsPetInAreaCenter(petHabitatBigAnimAttr bigAnim)
    {
        bool isNeedAvoid = false;
        Vector3 bigPos = bigAnim.pos + PetManager.getInstance().m_petHomePos;
        float dis = (transform.position - bigPos).magnitude;
        if (dis < bigAnim.m_radius + m_petBase.m_radius)
        {
            isNeedAvoid = true;
        }
        return isNeedAvoid;
    }
}
