/*
 * Passes each Lua call unchanged to the MainShipMgr method with the same name and arguments, and
 * keeps no state of its own. The stage, ship and weapons therefore appear only after their bundles
 * report in, not when these calls return.
 */
namespace LuaMainShipUtils
{
    /// <summary>
    /// Lua's entry to the main-ship stage (the wrap LuaMainShipUtilsMainShipUtilsWrap binds these);
    /// every call goes straight to MainShipMgr, which loads the stage, ships and weapons through
    /// BundleManager and answers in OnStageLoadEnd/OnSingleMainShipLoadEnd/OnWeaponLoadEnd.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static class MainShipUtils
    {
        /// <summary>
        /// MainShipMgr marks the stage to be shown once loaded and loads the ship whose model
        /// number is navigationChapter. navigationArea goes only to an overload that drops it, and
        /// showDetail is not read.
        /// </summary>
        public static void StartLoadStage(int navigationChapter, int navigationArea, bool showDetail = false)
        {
            MainShipMgr.StartLoadStage(navigationChapter, navigationArea, showDetail);
        }

        public static void DestroyStage()
        {
            MainShipMgr.DestroyStage();
        }

        public static void SetShowStage(bool show)
        {
            MainShipMgr.SetShowStage(show);
        }

        public static void LoadSingleMainShip(int chapter)
        {
            MainShipMgr.LoadSingleMainShip(chapter);
        }

        public static void LoadSingleMainShip(int chapter, int area)
        {
            MainShipMgr.LoadSingleMainShip(chapter, area);
        }

        /// <summary>
        /// MainShipMgr reads neither area nor position, so all three overloads load the model
        /// numbered chapter.
        /// </summary>
        public static void LoadSingleMainShip(int chapter, int area, int position)
        {
            MainShipMgr.LoadSingleMainShip(chapter, area, position);
        }

        /// <summary>
        /// Keeps the ship visible only if its model number equals chapter; otherwise it is hidden.
        /// </summary>
        public static void SetShowSingeShip(int chapter)
        {
            MainShipMgr.SetShowSingeShip(chapter);
        }

        public static void StartFTEMove()
        {
            MainShipMgr.StartFTEMove();
        }

        public static void RemoveOutMainShip()
        {
            MainShipMgr.RemoveOutMainShip();
        }

        public static void StartLoadWeapon()
        {
            MainShipMgr.StartLoadWeapon();
        }

        /// <summary>
        /// Does nothing until both the ship exists and the weapon bundle from StartLoadWeapon has
        /// reported in through OnWeaponLoadEnd.
        /// </summary>
        public static void CreateWeaponNew(MainShipEquData weaponData)
        {
            MainShipMgr.CreateWeaponNew(weaponData);
        }
    }
}
