/*
 * Gives Lua scripts a flat set of static entry points into the city pet system. Most methods
 * resolve an integer pet id through the PetManager singleton and then act on that PetBase's
 * movement component, animation, alpha or collision flags; the rest forward directly to PetManager
 * or CityBuildingMgr. When the id does not resolve, most methods do nothing or return false, and
 * SetPetHungry logs an error instead. The building tip methods take one string whose fields are
 * split on the U+0001 control character. IsStillCollide sets collision flags and a reflect
 * direction, which SetOutCenterFinish, SetPetGoOut and SetPetRepeatCollidePos later reset.
 */
using UnityEngine;
using System;

namespace LuaPetUtils
{
    /// <summary>
    /// xLua's LuaCallCSharp attribute is what makes these static methods callable from Lua scripts.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static class PetUtils
    {
        public static bool IsRotation(int petid)
        {
            return false;
        }
        public static bool isSelect(int petid)
        {
            return false;
        }
        public static bool isHungry(int petid)
        {
            return false;
        }
        public static bool isReachTarget(int petid)
        {
            return false;
        }
        public static bool isFlying(int petid)
        {
            return false;
        }

        public static float DistanceBetweenTarget(int petid)
        {
            return 0.2f;
        }

        /// <summary>
        /// Creation is left entirely to PetManager; collideRadius is passed through unchanged and
        /// is applied to the collider later by ParsePetCommonParam.
        /// </summary>
        public static void CreatePet(int petid, int state, float collideRadius)
        {
            PetManager.getInstance().CreateNewPet(petid, state, collideRadius);
        }

        /// <summary>
        /// Copies the shared config onto an existing pet and resizes its collider, so the pet must
        /// already exist and carry a BoxCollider. The box is flat, with width and depth equal to
        /// collideRadius. For example, a radius of 0.5 gives size (0.5, 0.02, 0.5), which reaches
        /// 0.25 either side of the center. The center is raised 0.02 on the y axis.
        /// </summary>
        public static void ParsePetCommonParam(int petid, PetCommon petparam)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.InitParam(petparam.rotateAngleSpeed, petparam.rotateMoveSpeed, petparam.moveSpeedMax, petparam.moveSpeedMin, petparam.moveAcc);
                pet.m_radius = petparam.collideRadius;
                pet.m_name = petparam.name;
                pet.GetComponent<BoxCollider>().size = new Vector3(pet.m_radius, 0.02f, pet.m_radius);
                pet.GetComponent<BoxCollider>().center = new Vector3(0, 0.02f, 0);
            }
        }

        public static void SetPetMoveRandom(int petid, int targetCount)
        {
            PetManager.getInstance().SetPetMoveRandom(petid, targetCount);
        }

        /// <summary>
        /// Acts only when the pet, its move component, the move component's cached transform and
        /// its animator all exist. It passes 0.19 as the height for the pet's position, keeps only
        /// the yaw so pitch and roll are flattened, stops movement and plays the Idle animation.
        /// </summary>
        public static void SetPetIdle(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null && pet.m_petMove != null && pet.m_petMove.cachedTrans != null && pet.m_petAnim != null)
            {
                Transform cachedTrans = pet.m_petMove.cachedTrans;
                cachedTrans.position = GameUtils.GetVector3AssinHeight(cachedTrans.position, 0.19f);
                cachedTrans.eulerAngles = new Vector3(0, cachedTrans.eulerAngles.y, 0);
                pet.m_petMove.StopMove();
                pet.m_petAnim.PlayAnim(EPetAnim.Idle, null);
            }
        }

        /// <summary>
        /// Unlike most lookups here, a missing pet is reported with an error log rather than
        /// ignored.
        /// </summary>
        public static void SetPetHungry(int petid, bool isHungry)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.SetPetHungry(isHungry);
            }
            else
            {
                Debug.LogError("can not find Pet " + petid);
            }
        }

        /// <summary>
        /// Reads a collision state that IsStillCollide sets; returns false for an unknown id.
        /// </summary>
        public static bool IsPetCollideOther(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                return pet.IsCollideOther();
            }
            return false;
        }

        /// <summary>
        /// Reads the big-animation collision flag set by the third pass of IsStillCollide; returns
        /// false for an unknown id.
        /// </summary>
        public static bool IsCollideBigAnim(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                return pet.IsCollideBigAnim();
            }
            return false;
        }

        /// <summary>
        /// An unknown id reports false, meaning "not stopped".
        /// </summary>
        public static bool IsPetMoveEnd(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                return pet.m_petMove.IsPetStop();
            }
            return false;
        }

        public static void SetPetFaceCam(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetFaceCam();
            }
        }

        public static void SetHandleSelect(int petid)
        {
            PetManager.getInstance().SetHandleSelect(petid);
        }

        public static void SetPetBirth(int petid, int state)
        {
            PetManager.getInstance().SetPetBirth(petid, state);
        }

        public static void HidePetPopMenu()
        {
            CityBuildingMgr.getInstance().HidePetPopMenu();
        }

        /// <summary>
        /// isRecycled is an int flag defaulting to 0 and is forwarded unchanged.
        /// </summary>
        public static void ShowPetPopMenu(int petid, int isRecycled = 0)
        {
            CityBuildingMgr.getInstance().ShowPetPopMenu(petid, isRecycled);
        }

        public static void HidePetHallTransPopMenu()
        {
            CityBuildingMgr.getInstance().HidePetHallTransPopMenu();
        }

        public static void ShowPetHallTransPopMenu(int petBuildingID, int isRecycled = 0)
        {
            CityBuildingMgr.getInstance().ShowPetHallTransPopMenu(petBuildingID, isRecycled);
        }

        /// <summary>
        /// The camera target is the pet's ground position, taken as (x, z) from its world position
        /// with the height dropped. false, 0.2 and null are fixed arguments for the city camera
        /// move.
        /// </summary>
        public static void MoveToPetPos(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                Vector2 target = new Vector2(pet.cachedTrans.position.x, pet.cachedTrans.position.z);
                CameraUtils.Instance.MoveToPositionCity(target, false, 0.2f, null);
            }
        }

        /// <summary>
        /// The manager is notified only if the id resolves to a pet, so selecting an unknown id
        /// does nothing.
        /// </summary>
        public static void SelectPet(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                PetManager.getInstance().OnPetSelected(petid);
            }
        }

        public static void UnSelectPet(bool needZoomOut)
        {
            PetManager.getInstance().OnPetUnSelected(needZoomOut);
        }

        public static void OnEnterCitySetPetHomePos(long playerID, int pos, int islandType, int slotId)
        {
            PetManager.getInstance().OnEnterCitySetPetHomePos(playerID, pos, islandType, slotId);
        }

        public static void OnFocusMapCityPet()
        {
            PetManager.getInstance().OnFocusMapCityPet();
        }

        public static void OnLostFocusMapCityPet()
        {
            PetManager.getInstance().OnLostFocusMapCityPet();
        }

        public static void IsParrotFlying()
        {
            PetManager.getInstance().IsParrotFlying();
        }

        public static void PlayAnimation(int petid, string animName)
        {
            PetManager.getInstance().PlayAnimation(petid, animName);
        }

        public static void PlayAnimationQueued(int petid, string[] animNames, string groupName)
        {
            PetManager.getInstance().PlayAnimationQueued(petid, animNames, groupName);
        }

        /// <summary>
        /// arg[0] holds fields split on U+0001 in this order: playerID, buildingID, buildLevel,
        /// resName, posX, posY, content and an optional organization text. Fewer than seven fields
        /// throws when indexing, and a malformed number throws from Parse.
        /// </summary>
        public static void HandlePetBuildingTip(params object[] arg)
        {
            string[] data = arg[0].ToString().Split('\u0001');
            int idx = 0;
            long playerID = long.Parse(data[idx]); idx++;
            int buildingID = int.Parse(data[idx]); idx++;
            string buildLevel = data[idx].ToString(); idx++;
            string resName = data[idx].ToString(); idx++;
            double posX = double.Parse(data[idx]); idx++;
            double posY = double.Parse(data[idx]); idx++;
            // idx is 6 here. With exactly seven fields, 6 < 6 is false and organization stays
            // null. With eight fields, 6 < 7 holds and data[7] is read.
            string content = data[idx].ToString();
            string txt_organization = null;
            if (idx < data.Length - 1)
                txt_organization = data[++idx].ToString();

            // The tip is attached to the building object that PetManager maps to this player; no
            // object means no tip.
            GameObject objPetBuilding = PetManager.getInstance().GetMyPetBuildObj(playerID);
            if (objPetBuilding != null)
            {
                TipPos tp = objPetBuilding.GetComponent<TipPos>();
                // TipPos is added on first use, so repeated calls re-initialise the same component
                // instead of stacking new ones.
                if (!tp)
                {
                    tp = objPetBuilding.AddComponent<TipPos>();
                }
                // buildingID is reduced to a bool that is true only for 1. Note that posY is
                // passed ahead of posX in this argument list.
                tp.Init((buildingID == 1), buildLevel, resName, content, playerID, posY, 0, txt_organization, posX, true, false);
            }
        }

        /// <summary>
        /// The payload is playerID and then a pet-id list string that is handed on as is without
        /// parsing. Each null step in the chain from building to TipPos, map UI, city UI, pop panel
        /// and pet-out list silently ends the call.
        /// </summary>
        public static void SetPetBuildingTipInfo(params object[] arg)
        {
            string[] data = arg[0].ToString().Split('\u0001');
            int idx = 0;
            long playerID = long.Parse(data[idx]); idx++;
            string petOutIDs = data[idx].ToString();

            GameObject objPetBuilding = PetManager.getInstance().GetMyPetBuildObj(playerID);
            if (objPetBuilding != null)
            {
                TipPos tp = objPetBuilding.GetComponent<TipPos>();
                if (tp != null && tp.ui_MapUI != null)
                {
                    UICity ui_city = tp.ui_MapUI.GetComponent<UICity>();
                    if (ui_city != null && ui_city.PopTrans != null)
                    {
                        UICityPetBuildPop petPop = ui_city.PopTrans.GetComponent<UICityPetBuildPop>();
                        if (petPop != null && petPop.petOut != null)
                        {
                            petPop.petOut.RefreshOutPetIDs(petOutIDs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first field, playerID, is read. The bar is placed at the world-space center of
        /// the building's BoxCollider bounds, so that collider must exist.
        /// </summary>
        public static void SetPetBuildingProgressBar(params object[] arg)
        {
            string[] data = arg[0].ToString().Split('\u0001');
            int idx = 0;
            long playerID = long.Parse(data[idx]);
            GameObject objPetBuilding = PetManager.getInstance().GetMyPetBuildObj(playerID);

            if (objPetBuilding)
            {
                Vector3 pos = objPetBuilding.transform.GetComponent<BoxCollider>().bounds.center;
                CityBuildingMgr.getInstance().PopPetBuildingProgressBar(pos);
            }
        }

        public static void HidePetBuildingProgressBar()
        {
            CityBuildingMgr.getInstance().ClosePetBuildingProgressBar();
        }

        /// <summary>
        /// Turns off m_isNeedAlpha for targeted moves, while the habitat and home moves below turn
        /// it on.
        /// </summary>
        public static void SetPetGotoTarget(int petid, string targetName)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetGotoTarget(targetName);
                pet.m_isNeedAlpha = false;
            }
        }
        public static void SetPetActive(int petid, bool isActive)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.gameObject.SetActive(isActive);
            }
        }

        public static void SetPetPos(int petid, string targetName)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetPos(targetName);
            }
        }

        /// <summary>
        /// Uses the same three steps as SetPetOutHabitat and SetPetBackHome: set the appear
        /// distance type, start the move, then raise m_isNeedAlpha. Only the move call differs
        /// between them.
        /// </summary>
        public static void SetPetBackHabitat(int petid, int disType)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetAppearDis(disType);
                pet.m_petMove.SetPetBackHabitat();
                pet.m_isNeedAlpha = true;
            }
        }

        public static void SetPetOutHabitat(int petid, int disType)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetAppearDis(disType);
                pet.m_petMove.SetPetOutHabitat();
                pet.m_isNeedAlpha = true;
            }
        }

        public static void SetPetBackHome(int petid, int disType)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetAppearDis(disType);
                pet.m_petMove.SetPetBackHome();
                pet.m_isNeedAlpha = true;
            }
        }

        /// <summary>
        /// Unlike the other home and habitat moves, this takes no distance type and leaves
        /// m_isNeedAlpha as it was.
        /// </summary>
        public static void SetPetOutHome(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.SetPetOutHome();
            }
        }

        /// <summary>
        /// Every call writes the move attribute to the log before applying it.
        /// </summary>
        public static void SetPetMoveAttr(int petid, int moveAttr)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                Debug.Log("move attr:" + moveAttr);
                pet.m_petMove.SetPetMoveAttr(moveAttr);
            }
        }

        /// <summary>
        /// Clears the reflect direction and both collision flags whichever way isOut goes.
        /// m_isNeedAlpha is cleared only when the pet comes back in (isOut false).
        /// </summary>
        public static void SetPetGoOut(int petid, bool isOut)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_isPetOut = isOut;
                pet.m_flectDir = Vector3.zero;
                pet.m_isCollideOther = false;
                pet.m_isCollideBigAnim = false;
                if (!isOut)
                    pet.m_isNeedAlpha = false;
            }
        }

        public static void SetPetAlpha(int petid, float alpha)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.SetAlphaByInfo(alpha);
            }
        }

        public static void LoadPet(int petid)
        {
            PetManager.getInstance().LoadPet(petid);
        }

        public static void RemoveAllPets()
        {
            PetManager.getInstance().RemoveAllPets();
        }

        public static void UnloadPets(int[] toLoad)
        {
            PetManager.getInstance().UnloadPets(toLoad);
        }

        /// <summary>
        /// true is passed as a fixed second argument; FocusPetBuilding and MoveToPetHabitatCenter
        /// do the same.
        /// </summary>
        public static void SelectPetBuilding(int buildingID)
        {
            PetManager.getInstance().SelectPetBuilding(buildingID, true);
        }

        public static void FocusPetBuilding(int buildingID)
        {
            PetManager.getInstance().FocusPetBuilding(buildingID, true);
        }

        public static bool IsPetLoadEnd(int petid)
        {
            return PetManager.getInstance().IsPetLoadEnd(petid);
        }

        public static void MoveToPetHabitatCenter()
        {
            PetManager.getInstance().MoveToPetHabitatCenter(true);
        }

        public static void InitPetCharacterAnims(int petid, string[] anims, int clickTime, int clickPlay, int standby_min, int standby_max)
        {
            PetManager.getInstance().InitPetCharacterAnims(petid, anims,clickTime,clickPlay,standby_min,standby_max);
        }

        public static void PlayPetVOSound(int petid, string arg, bool isForce)
        {
            PetManager.getInstance().PlayPetVOSound(petid,arg, isForce);
        }

        /// <summary>
        /// Plays with zero delay through the same manager call that PlayPetSoundDelay uses.
        /// </summary>
        public static void PlayPetSound(int petid, string arg)
        {
            PetManager.getInstance().PlayPetSound(petid, arg, 0f);
        }

        public static void PlayPetSoundDelay(int petid, string arg,float delay)
        {
            PetManager.getInstance().PlayPetSound(petid, arg, delay);
        }

        public static bool HasClearAreaToPlay(int petid,float radius)
        {
            return PetManager.getInstance().HasClearAreaToPlay(petid, radius);
        }

        /// <summary>
        /// Sends the pet to move target 0 on its move component.
        /// </summary>
        public static void GoToNoCollideArea(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_petMove.GoTarget(0);
            }
        }
        /// <summary>
        /// Ignored while the pet is out, selected or hungry. avoidPetid is the same key that
        /// IsPetInAreaCenter uses to look up a big-animation area.
        /// </summary>
        public static void GoOutCenter(int petid,int avoidPetid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet!= null && !pet.m_isPetOut && !pet.m_isSelect && !pet.m_isHungry)
            {
                pet.m_petMove.GoOutCenter(avoidPetid);
            }
        }
        /// <summary>
        /// Uses full 3D distance, height included, from the manager's home position. The comparison
        /// is strict against half of homeWidth: with homeWidth 10, a pet 4.9 away counts as inside
        /// and one exactly 5 away does not.
        /// </summary>
        public static bool IsPetInFlyArea(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                return (pet.cachedTrans.position - PetManager.getInstance().m_petHomePos).magnitude < PetManager.getInstance().homeWidth / 2f;
            }
            return false;
        }

        public static void SetPetRandomFly(int petid)
        {
            PetManager.getInstance().SetPetFlyRandom(petid);
        }
        public static bool IsAreaClear(int petid,float radius)
        {
            return PetManager.getInstance().IsAreaClear(petid, radius);
        }
        public static void RemoveSpecialArea(int petid,int avoidPetid)
        {
            PetManager.getInstance().RemoveSpecialArea( petid,  avoidPetid);
        }

        /// <summary>
        /// Clears the flags that IsStillCollide and CloseColInBigAnim set. It does not reset
        /// m_flectDir or m_posBeforeCollide.
        /// </summary>
        public static void SetOutCenterFinish(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_isCollideOther = false;
                pet.m_isCollideBigAnim = false;
                pet.m_isPetPlaySpecialAnim = false;
            }
        }
        /// <summary>
        /// avoidPetid is a key into the big-animation area table, not a pet lookup. A missing pet
        /// or a missing key both give false.
        /// </summary>
        public static bool IsPetInAreaCenter(int petid,int avoidPetid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet!= null)
            {
                petHabitatBigAnimAttr attr;
                if (PetManager.getInstance().m_petHabitatBigAnimAttr.TryGetValue(avoidPetid, out attr))
                {
                    return pet.m_petMove.IsPetInAreaCenter(attr);
                }
            }
            return false;
        }
        public static void SetEggPhase(int petid,int state,int eggPhase)
        {
            PetManager.getInstance().SetEggPhase(petid, state, eggPhase);
        }

        /// <summary>
        /// Sets the special-animation flag that SetOutCenterFinish clears.
        /// </summary>
        public static void CloseColInBigAnim(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet != null)
            {
                pet.m_isPetPlaySpecialAnim = true;
            }
        }
        public static void ResetPetPos(int petid)
        {
            PetManager.getInstance().ResetPetPos(petid);
        }
        /// <summary>
        /// Returns true for an unknown id. Otherwise it runs three overlap passes, and each one
        /// counts a hit when the center distance is below the sum of both radii. The flags are only
        /// ever set here and never cleared, so a hit remains until another method resets them.
        /// </summary>
        public static bool IsStillCollide(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet == null)
            {
                return true;
            }
            for (int i = 0; i < PetManager.getInstance().m_allPets.Count; i++)
            {
                PetBase otherPet = PetManager.getInstance().m_allPets[i];
                // Every other pet in the manager's list is tested by comparing ids, which skips
                // the pet itself.
                if (otherPet.GetPetId() != pet.GetPetId())
                {
                    Vector3 tmpVec = otherPet.transform.position - pet.transform.position;
                    float dis = tmpVec.magnitude;
                    if (dis < pet.m_radius + otherPet.m_radius)
                    {
                        Vector3 offsetVec = otherPet.transform.position - pet.transform.position;
                        // Pets behind the facing direction are ignored. Example: a pet at the
                        // origin facing +z with radius 0.5, and another at (0,0,0.6) with radius
                        // 0.3. Then 0.6 < 0.8 and the dot product is 0.6 > 0, so it counts and
                        // m_flectDir gains (0,0,-1).
                        if (Vector3.Dot(pet.transform.forward, offsetVec) < 0)
                        {
                            continue;
                        }
                        // Only the first hit records the pre-collision position, taken from the
                        // move component's last-frame position. Later hits in the same call or in
                        // later calls keep that first value.
                        if (!pet.m_isCollideOther)
                        {
                            pet.m_posBeforeCollide = pet.m_petMove.m_lastFramePos;
                        }
                        pet.m_isCollideOther = true;
                        // Each pet in front pushes the reflect direction away from itself by one
                        // unit vector, so several neighbours add up.
                        pet.m_petMove.m_flectDir -= (otherPet.transform.position - pet.transform.position).normalized;
                    }
                }
            }
            foreach (var item in PetManager.getInstance().m_petHabitatBuildingAttr.Values)
            {
                // Habitat buildings store offsets from the home position and are checked with no
                // facing test. They do not change m_flectDir.
                Vector3 buildingPos = item.pos + PetManager.getInstance().m_petHomePos;
                Vector3 tmpVec = pet.transform.position - buildingPos;
                float dis = tmpVec.magnitude;
                if (dis < pet.m_radius + item.m_radius)
                {
                    if (!pet.m_isCollideOther)
                    {
                        pet.m_posBeforeCollide = pet.m_petMove.m_lastFramePos;
                    }
                    pet.m_isCollideOther = true;
                }
            }
            // Big-animation areas mark both the general and the big-animation collision flags.
            foreach (var item in PetManager.getInstance().m_petHabitatBigAnimAttr.Values)
            {
                Vector3 buildingPos = item.pos + PetManager.getInstance().m_petHomePos;
                float dis = (pet.transform.position - buildingPos).magnitude;
                if (dis < pet.m_radius + item.m_radius)
                {
                    if (!pet.m_isCollideOther)
                    {
                        pet.m_posBeforeCollide = pet.m_petMove.m_lastFramePos;
                    }
                    pet.m_isCollideOther = true;
                    pet.m_isCollideBigAnim = true;
                }
            }
            if (pet!= null)
            {
                if (pet.m_isCollideOther)
                {
                    return true;
                }
                return false;
            }
            return true;
           
        }
        /// <summary>
        /// Expects petid to resolve to an existing pet. It moves the pet to a random point from
        /// area 0 of the home and records that point as the pre-collision position. It clears
        /// m_isCollideOther and the reflect direction, but leaves m_isCollideBigAnim set.
        /// </summary>
        public static void SetPetRepeatCollidePos(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            Vector3 ranPos = pet.m_petMove.GetRandomTargetInPartOfHome(0);
            pet.transform.position = ranPos;
            pet.m_posBeforeCollide = ranPos;
            pet.m_isCollideOther = false;
            pet.m_petMove.m_flectDir = Vector3.zero;
        }
        public static void SetPetBaseSoundEnable(bool able)
        {
            PetManager.getInstance().SetCityPetSoundEnable(able);
        }
       
        /// <summary>
        /// True whenever the id resolves to a pet and false otherwise; no other pet state is
        /// consulted.
        /// </summary>
        public static bool Have3DEgg(int petid)
        {
            PetBase pet = PetManager.getInstance().GetPetById(petid);
            if (pet!=null)
            {
                return true;
            }
            return false;
        }
    }
}   
