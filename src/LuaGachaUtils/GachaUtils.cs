/*
 * Static entry points exposed to Lua through XLua's LuaCallCSharp attribute. Each forwards its
 * call and any argument unchanged to the GachaMgr singleton. They keep no state, so call order and
 * checks rest with GachaMgr.
 */
using UnityEngine;
using XLua;

namespace LuaGachaUtils {
  [LuaCallCSharp(XLua.GenFlag.No)]
  public static class GachaUtils {
    public static void LoadStage() {
      Singleton<GachaMgr>.Instance.LoadStage();
    }

    public static void UnloadStage() {
      Singleton<GachaMgr>.Instance.UnloadStage();
    }

    public static void ShowStage() {
      Singleton<GachaMgr>.Instance.ShowStage();
    }

    public static void HideStage() {
      Singleton<GachaMgr>.Instance.HideStage();
    }


    public static void BeginGacha() {
      Singleton<GachaMgr>.Instance.BeginGacha();
    }

    public static void BeginHalloGacha() {
      Singleton<GachaMgr>.Instance.BeginHalloGacha();
    }

    public static void CloseHalloRewardPanel() {
      Singleton<GachaMgr>.Instance.CloseHalloRewardPanel();
    }

    public static void ChangeHalloBoxColor(int textureIndex) {
      Singleton<GachaMgr>.Instance.ChangeHalloBoxColor(textureIndex);
    }

    public static void SetGachaFinished(bool isFinished) {
      Singleton<GachaMgr>.Instance.SetGachaFinished(isFinished);
    }

    public static void SwitchBackground(int gachaStageType) {
      Singleton<GachaMgr>.Instance.SwitchBackground(gachaStageType);
    }

    /// <summary>
    /// The Lua-facing name differs from the GachaMgr method it reaches.
    /// </summary>
    public static void LoadSingleCloneOfficer(int model) {
      Singleton<GachaMgr>.Instance.StartLoadSingleCloneOfficer(model);
    }

    public static void RemoveOfficer() {
      Singleton<GachaMgr>.Instance.RemoveOfficer();
    }

    public static void SetOfficerGray(bool isGray) {
      Singleton<GachaMgr>.Instance.SetOfficerGray(isGray);
    }
  }
}
