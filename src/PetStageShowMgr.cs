/*
 * A lazily created singleton that owns the PetShowStage instance and passes calls to it.
 * ShowPetStage builds the stage from a bundle on first use and shows the pet; HidePetStage
 * destroys it. The feed, hunger and camera methods do nothing while no stage exists, and some of
 * them also need a loaded pet. Several of them also play the pet's PetSound.
 */
using UnityEngine;

public class PetStageShowMgr
{
    private static PetStageShowMgr _instance;

    public static PetStageShowMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new PetStageShowMgr();
        }

        return _instance;
    }

    public PetShowStage m_petStage = null;

    public void ShowPetStage(int petID, int petState = 0, bool isHungry = false)
    {
        if (m_petStage == null)
        {
            // The stage is created only when none exists, and creating it also changes the camera
            // setup through LuaMessageMgr.
            GameObject preObj =
                (GameObject)GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "PetShowStage"));
            m_petStage = preObj.GetComponent<PetShowStage>();
            LuaMessageMgr.EnableCamera(false, true, true);
        }

        // No pet is shown for the egg state; every other state shows the pet with the given hunger
        // flag.
        if (petState == InvokeLua.Instance.GetLuaConst("SA_PetState.PET_STATE_EGG"))
        {
        }
        else if (petState == InvokeLua.Instance.GetLuaConst("SA_PetState.PET_STATE_OUT"))
        {
            m_petStage.ShowPet(petID, isHungry);
        }
        else
        {
            m_petStage.ShowPet(petID, isHungry);
        }
    }

    public void HidePetStage()
    {
        if (m_petStage != null)
        {
            m_petStage.UnloadAllPets();
            // Destroy completes at the end of the frame. After that, Unity's null check on
            // m_petStage reports null, so the next ShowPetStage builds a new stage.
            GameObject.Destroy(m_petStage.gameObject);
        }
    }

    public void ThrowOut3DPetFood(int foodNum, bool isSelf)
    {
        if (m_petStage != null)
        {
            m_petStage.PlayThrowOutAnimation(foodNum, isSelf);

            // The eating sound is skipped when no pet is loaded, as in the feed effect
            // methods.
            PetSound s = m_petStage.m_curPet != null ? m_petStage.m_curPet.GetComponent<PetSound>() : null;
            if (s != null)
            {
                s.PlaySound("turtle_eating_feed");
            }
        }
    }

    public void StageFeedPet()
    {
        if (m_petStage != null && m_petStage.m_curPet != null)
        {
            //播放喂养动画
            PetHighBase p = m_petStage.m_curPet.GetComponent<PetHighBase>();
            // Needs a PetHighBase on the loaded pet; the null check above covers only the stage
            // and the pet.
            p.FeedPet();
        }
    }

    public string GetPetHighPrefabName(int petId)
    {
        // For example, id 12 gives "Pet_High_12". PetShowStage.ShowPet passes this as the second
        // argument to BundleManager.GetObject.
        return "Pet_High_" + petId;
    }

    public void ShowFeedExcellentEFX(string text)
    {
        if (m_petStage != null)
        {
            m_petStage.ShowFeedExcellentEFX(text);
        }
    }

    public void ShowFeedLevelUpEFX()
    {
        if (m_petStage != null && m_petStage.m_curPet != null)
        {
            m_petStage.ShowFeedLevelUpEFX();

            PetSound s = m_petStage.m_curPet.GetComponent<PetSound>();
            if (s != null)
            {
                //只能播放一种饲养声音，所以要先停止正在播放的
                s.StopSound("turtle_eating_reward");
                // Only one feeding sound can play at a time, so the reward sound is stopped first.
                // The level-up sound is then queued with a 0.3-second delay.
                CoroutineMgr.GetInstance().WaitForPlayPetSound(s, "turtle_eating_levelup", 0.3f);
            }
        }
    }

    public void ShowFeedNormalEFX(string text)
    {
        if (m_petStage != null && m_petStage.m_curPet != null)
        {
            m_petStage.ShowFeedNormalEFX(text);

            PetSound s = m_petStage.m_curPet.GetComponent<PetSound>();
            if (s != null)
            {
                CoroutineMgr.GetInstance().WaitForPlayPetSound(s, "turtle_eating_reward", 0.3f);
            }
        }
    }

    public void SetPetHungry(int petID, bool isHungry)
    {
        if (m_petStage != null)
        {
            m_petStage.SetPetHungry(petID, isHungry);
        }
    }

    //隐藏宠物音的话筒，防止声音重叠
    public void HidePetAudioListener()
    {
        if (m_petStage != null)
        {
            m_petStage.m_petCamera.GetComponent<AudioListener>().enabled = false;
        }
    }

    public int GetCurPetid()
    {
        // Unlike the other methods, this does not check the stage, so it requires ShowPetStage to
        // have run first.
        return m_petStage.GetCurPetId();
    }

    public void ShowPetBornInStage(int petID)
    {
        if (null != m_petStage)
        {
            // A born pet is always shown as not hungry. SetBirth is applied only if the id matches
            // the pet now on stage.
            m_petStage.ShowPet(petID, false);
            m_petStage.SetPetBirth(petID);
        }
    }

    public void SetPetCamera(bool operation)
    {
        if (null != m_petStage)
        {
            m_petStage.m_petCamera.enabled = operation;
        }
    }
}
