/*
 * Moves a thrown food item from where init finds it to the current stage pet's throw point over
 * timeCount seconds, then calls PetFood.DestroyFood. Update advances the position, while
 * FixedUpdate starts the pet's feeding once, shortly before arrival.
 */
using UnityEngine;

public class PetFoodMove : MonoBehaviour 
{
    public Transform m_targetPoint   = null;
    public float m_t                = 0;
    public float timeCount          = 0;

    Transform _cacheTrans;
    public PetFood m_pf             = null;

    private Vector3 startPos        = Vector3.zero;
    private Vector3 endPos          = Vector3.zero;
    private Vector3 disVector       = Vector3.zero;
    private bool hasPlayEatAnim     = false;

	void Awake() 
    {
        _cacheTrans = transform;
	}
	
    public void init()
    {
        PetHighBase ph = PetStageShowMgr.getInstance().m_petStage .m_curPet.GetComponent <PetHighBase>();
        // Hungry pets catch at m_throwPointHungry, others at m_throwPoint.
        if(ph.m_isHungry)
        {
            m_targetPoint = PetStageShowMgr.getInstance().m_petStage.m_curPet.GetComponent<PetHighBase>().m_throwPointHungry;
        }
        else
        {
            m_targetPoint = PetStageShowMgr.getInstance().m_petStage.m_curPet.GetComponent<PetHighBase>().m_throwPoint;
        }

        startPos = _cacheTrans.position;
        endPos = m_targetPoint.position;

        disVector = endPos - startPos;

        m_t = 0;

        // Reset so the same object can run another throw after init.
        hasPlayEatAnim = false;
    }

	void Update () 
    {
        UpdatePetFoodMove();
	}

    void FixedUpdate()
    {
        if(hasPlayEatAnim)
        {
            return;
        }
        
        float time = m_t + Time.fixedDeltaTime;
        // Looks one fixed step ahead: with timeCount 1 and fixedDeltaTime 0.02, feeding starts
        // once m_t passes 0.78.
        if(timeCount - time < 0.2f)
        {
            hasPlayEatAnim = true;

            //目标点的帧动画先播放
            PetStageShowMgr.getInstance().StageFeedPet();
        }
    }
    
    private void UpdatePetFoodMove()
    {
        if(m_t >= timeCount)
        {
            m_pf.DestroyFood();
        }

        // Vector3.Slerp treats the positions as vectors from the world origin, so the path curves
        // unless both points lie on one line through it.
        _cacheTrans.position = Vector3.Slerp(startPos, endPos, m_t/timeCount);
        m_t += Time.deltaTime;
    }
}
