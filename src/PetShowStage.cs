/*
 * Runs the 3D pet display stage. It keeps at most one pet instance under m_petRoot, keyed by
 * m_curPetId, and replaces it when a different id is requested. It plays feed effects and food
 * throws through the pool, and sends single-touch taps to the pet that was hit. Calls that target
 * the pet (hungry, birth) do something only when the id matches the pet currently shown.
 */
using UnityEngine;
using System.Collections;

public class PetShowStage : MonoBehaviour
{
    public Camera m_petCamera = null;
    public Transform m_petRoot = null;
    public Transform m_curPet = null;
    public GameObject m_feedExcellentEFX = null;
    public GameObject m_feedLevelUpEFX = null;
    public GameObject m_canvas = null;
    public GameObject m_bg = null;
    public Transform m_foodPoint;
    /// <summary>
    /// -1 means no pet has been requested yet; GetCurPetId returns this value until ShowPet or
    /// ShowWithoutPet runs.
    /// </summary>
    private int m_curPetId = -1;

    void Start()
    {
        FixBackgroundPos();
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateClickPet();
    }

    public void ShowPet(int petid, bool isHungry)
    {
        // Asking again for the id already shown does nothing, so the isHungry value in that call
        // is ignored.
        if (m_curPetId != petid)
        {
            m_curPetId = petid;
            if (m_curPet != null)
            {
                // Destroyed immediately, not at the end of the frame, so the old pet is gone
                // before the new one is created under the same root.
                GameObject.DestroyImmediate(m_curPet.gameObject);
            }

            string petPrefName = PetManager.getInstance().GetPetPrefabNameById(petid);
            string petHighPrefName = PetStageShowMgr.getInstance().GetPetHighPrefabName(petid);
            GameObject preObj =
                (GameObject)GameObject.Instantiate(BundleManager.Instance.GetObject(petPrefName, petHighPrefName));
            preObj.transform.parent = m_petRoot;
            m_curPet = preObj.transform;
            // The prefab must carry a PetHighBase component, otherwise this call throws.
            preObj.GetComponent<PetHighBase>().Init(isHungry, petid);
        }
    }

    public void ShowWithoutPet(int petid)
    {
        if (m_curPetId != petid)
        {
            // The id changes and the old pet is removed, but no new pet is created. A later
            // ShowPet with this same id is therefore skipped by the id check.
            m_curPetId = petid;
            if (m_curPet != null)
            {
                GameObject.DestroyImmediate(m_curPet.gameObject);
            }
        }
    }

    public void SetPetHungry(int petid, bool isHungry)
    {
        if ((m_curPetId == petid) && (m_curPet != null))
        {
            m_curPet.gameObject.GetComponent<PetHighBase>().SetHungry(isHungry);
        }
    }

    public void ShowFeedExcellentEFX(string text)
    {
        m_feedExcellentEFX.SetActive(true);
        SetPetFeedEFXTextNum(m_feedExcellentEFX, text);
    }

    public void ShowFeedLevelUpEFX()
    {
        m_feedLevelUpEFX.SetActive(true);
        // The level-up effect switches itself off after one second; the excellent effect above is
        // never switched off here.
        StartCoroutine(WaitForPlayLevelUpEFXDelay(1f));
    }

    private IEnumerator WaitForPlayLevelUpEFXDelay(float time)
    {
        yield return new WaitForSeconds(time);
        m_feedLevelUpEFX.SetActive(false);
    }

    public void ShowFeedNormalEFX(string text)
    {
        // Each call takes a new instance from the pool and parents it to the canvas. Its name is
        // reset to the pool key every time.
        GameObject feedEFX = PoolManager.Spawn("PetFeedAddExpEFXMain");
        feedEFX.name = "PetFeedAddExpEFXMain";
        feedEFX.transform.parent = m_canvas.transform;
        feedEFX.SetActive(true);
        SetPetFeedEFXTextNum(feedEFX, text);
    }

    public void SetPetFeedEFXTextNum(GameObject EFX, string text)
    {
        PetFeedEFX feedEFX = EFX.GetComponent<PetFeedEFX>();
        feedEFX.SetTextNum(text);
    }

    public void UnloadAllPets()
    {
        if (m_curPet)
        {
            Destroy(m_curPet.gameObject);
        }
    }

    public void PlayThrowOutAnimation(int foodNum, bool isSelf)
    {
        // Each piece of food is set up completely before SetActive(true): color, parent, scale,
        // position and PetFoodMove.init. Only then does the throw animation start, if the object
        // has an Animation.
        for (int i = 0; i < foodNum; i++)
        {
            GameObject obj = PoolManager.Spawn("PetFood");
            PetFood obj_apple = obj.GetComponent<PetFood>();
            if (obj_apple != null)
            {
                obj_apple.SetAppleColor(isSelf);
            }
            obj.transform.parent = transform;
            obj.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            obj.transform.position = m_foodPoint.position;
            PetFoodMove obj_foodMove = obj.GetComponent<PetFoodMove>();
            if (obj_foodMove != null)
            {
                obj_foodMove.init();
            }
            obj.SetActive(true);
            Animation petAni = obj.GetComponent<Animation>();
            if (petAni != null)
            {
                petAni.Play("3DPetThrowOut");
            }
        }
    }

    public void UpdateClickPet()
    {
        // Only the release of a lone touch counts; two fingers, or a finger still down, produce no
        // click.
        bool touchEvent = (SwfInput.touchCount == 1 && SwfInput.GetTouch(0).phase == TouchPhase.Ended);
        if (m_petCamera != null)
        {
            if (touchEvent)
            {
                Vector2 clickPos = SwfInput.GetTouch(0).position;
                Ray ray = m_petCamera.ScreenPointToRay(clickPos);
                // NameToLayer gives the layer index, which is shifted into a one-bit mask. The
                // raycast therefore hits only colliders on that layer, up to 1000 units away.
                int layMask = LayerMask.NameToLayer("PetShowStage");
                RaycastHit hit;
                bool isHit = Physics.Raycast(ray, out hit, 1000f, 1 << layMask);
                if (isHit)
                {
                    GameObject obj = hit.collider.gameObject;
                    // The PetHighBase must sit on the same GameObject as the collider that was
                    // hit; a collider on a child object gets no click.
                    PetHighBase mono = obj.GetComponent<PetHighBase>();
                    if (mono != null)
                    {
                        mono.OnPetBeClicked(clickPos);
                    }
                }
            }
        }
    }

    private void FixBackgroundPos()
    {
        // Only the 4:3 and 2:1 aspects move the background. Any other aspect keeps the position
        // set in the prefab.
        if (GameUtils.GetCurCamAspect() == EScreenAspect.is4X3)
        {
            m_bg.transform.localPosition = new Vector3(0f, 0.0088f, -0.0378f);
        }
        else if (GameUtils.GetCurCamAspect() == EScreenAspect.is2X1)
        {
            m_bg.transform.localPosition = new Vector3(0f, 0.0088f, -0.1319f);
        }
    }

    public int GetCurPetId()
    {
        return m_curPetId;
    }

    public void SetPetBirth(int petid)
    {
        if ((m_curPetId == petid) && (m_curPet != null))
        {
            m_curPet.gameObject.GetComponent<PetHighBase>().SetBirth();
        }
    }
}
