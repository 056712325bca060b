/*
 * Registers custom marshalling for a fixed set of game and Unity types with the Lua object
 * translator. A private nested class's static constructor passes its Init method to AddIniter;
 * Init takes a translator and calls RegisterPushAndGetAndUpdate for a group of value types and
 * RegisterCaster for many others, all reading through translator.Get overloads. The file also
 * declares the delegate shapes used to push, read and update boxed objects, two small static
 * readers for Lua stack slots, and a logging level enum.
 */
using System;
using UnityEngine;
using XLuaStruct;

namespace XLua
{
	/// <summary>
	/// 对象转换器，用于CS<->Lua之间的对象转换
	/// </summary>
	public partial class ObjectTranslator 
	{
		/// <summary>
		/// Reads the Lua value at idx with xlua_tointeger and narrows it to ushort, so only the low
		/// 16 bits survive in the default unchecked context: 70000 becomes 4464 and -1 becomes
		/// 65535. The type parameter T is not used in the body.
		/// </summary>
		static ushort GetObjectAndInt<T>(IntPtr L, int idx) where T: class
		{
			return (ushort)LuaDLL.Lua.xlua_tointeger(L, idx);
		}
		
		/// <summary>
		/// Reads the Lua number at idx as a double via lua_tonumber and narrows it to float, losing
		/// precision: 0.1 becomes the nearest float, and magnitudes beyond float range turn into
		/// infinity. T is not used in the body.
		/// </summary>
		static float GetFloat<T>(IntPtr L, int idx) where T: class
		{
			return (float)LuaDLL.Lua.lua_tonumber(L, idx);
		}

        /// <summary>
        /// Holder class whose only job is to get Init queued on the translator through its static
        /// constructor.
        /// </summary>
        private class IniterAdderLuaBattleDispatcherUtilsLuaTroopRemoveData
        {

            /// <summary>
            /// A C# static constructor runs at most once, before the type's first use, so Init is
            /// passed to AddIniter a single time however many translators exist.
            /// </summary>
            static IniterAdderLuaBattleDispatcherUtilsLuaTroopRemoveData()
            {
                ObjectTranslator.AddIniter(Init);
            }

            /// <summary>
            /// Called with a translator instance. Every registration below binds to that
            /// translator's own Push, Get and Update methods, so the bindings belong to the
            /// translator passed in.
            /// </summary>
            private static void Init(ObjectTranslator translator)
            {
                // Each call pairs a push method, a Get overload and an update method for one type.
                // The compiler picks the Get overload that matches the delegate parameter of
                // RegisterPushAndGetAndUpdate for that T, so every type needs a matching Get
                // overload for this to compile.
                translator.RegisterPushAndGetAndUpdate<LuaBattleDispatcherUtils.LuaTroopRemoveData>(translator.PushLuaBattleDispatcherUtilsLuaTroopRemoveData, translator.Get, translator.UpdateLuaBattleDispatcherUtilsLuaTroopRemoveData);
translator.RegisterPushAndGetAndUpdate<XLuaStruct.CoverData>(translator.PushXLuaStructCoverData, translator.Get, translator.UpdateXLuaStructCoverData);
translator.RegisterPushAndGetAndUpdate<XLuaStruct.MapCloudGrid>(translator.PushXLuaStructMapCloudGrid, translator.Get, translator.UpdateXLuaStructMapCloudGrid);
translator.RegisterPushAndGetAndUpdate<LuaBattleChapterSceneUtils.ChapterSceneData>(translator.PushLuaBattleChapterSceneUtilsChapterSceneData, translator.Get, translator.UpdateLuaBattleChapterSceneUtilsChapterSceneData);
translator.RegisterPushAndGetAndUpdate<XLuaStruct.MiniMapIcon>(translator.PushXLuaStructMiniMapIcon, translator.Get, translator.UpdateXLuaStructMiniMapIcon);
// The Unity math and geometry types follow the same push, get and update pattern as the game
// structs above.
translator.RegisterPushAndGetAndUpdate<UnityEngine.Vector2>(translator.PushUnityEngineVector2, translator.Get, translator.UpdateUnityEngineVector2);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Vector3>(translator.PushUnityEngineVector3, translator.Get, translator.UpdateUnityEngineVector3);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Vector4>(translator.PushUnityEngineVector4, translator.Get, translator.UpdateUnityEngineVector4);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Color>(translator.PushUnityEngineColor, translator.Get, translator.UpdateUnityEngineColor);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Quaternion>(translator.PushUnityEngineQuaternion, translator.Get, translator.UpdateUnityEngineQuaternion);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Ray>(translator.PushUnityEngineRay, translator.Get, translator.UpdateUnityEngineRay);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Bounds>(translator.PushUnityEngineBounds, translator.Get, translator.UpdateUnityEngineBounds);
translator.RegisterPushAndGetAndUpdate<UnityEngine.Ray2D>(translator.PushUnityEngineRay2D, translator.Get, translator.UpdateUnityEngineRay2D);


// Types registered only as casters get a Get-based reader and nothing else. No push or update
// method is supplied for them here, unlike the types registered with RegisterPushAndGetAndUpdate
// above.
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaTargetData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaSkillData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaMapTargetData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaMapSkillData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaCityTowerData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaMapWeaponData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaDisplayData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaMainShipDisplayData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaTroopHpData>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaDefTroppInfo>(translator.Get);
translator.RegisterCaster<LuaBattleDispatcherUtils.LuaRelicsBuffs>(translator.Get);
translator.RegisterCaster<LuaBattleChapterUtils.ChapterItemData>(translator.Get);
translator.RegisterCaster<LuaBattleChapterUtils.ChapterEnvData>(translator.Get);
translator.RegisterCaster<LuaBattleChapterUtils.ChapterData>(translator.Get);
translator.RegisterCaster<LuaMSChapterUtils.ChapterItemData>(translator.Get);
translator.RegisterCaster<LuaMSChapterUtils.ChapterScrollData>(translator.Get);
translator.RegisterCaster<MainShipEquData>(translator.Get);
translator.RegisterCaster<LuaPetUtils.PetCommon>(translator.Get);
translator.RegisterCaster<ServerInfo>(translator.Get);
translator.RegisterCaster<XLuaStruct.MapTerritoryEgde>(translator.Get);
translator.RegisterCaster<XLuaStruct.MapTerritoryData>(translator.Get);
translator.RegisterCaster<XLuaStruct.MapTerritoryPointData>(translator.Get);
translator.RegisterCaster<XLuaStruct.MiniMapIconData>(translator.Get);
translator.RegisterCaster<XLuaStruct.MiniTowerData>(translator.Get);
translator.RegisterCaster<XLuaStruct.MiniMapLuaData>(translator.Get);
translator.RegisterCaster<LuaMarchUtils.MarchLuaData>(translator.Get);
translator.RegisterCaster<LuaMarchUtils.TroopLineLuaData>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointCommon>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointTreasure>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointTreasureMap>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointIslandRes>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointMTower>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointBTower>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointNPC>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointEmptyCity>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointRes>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointFort>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointCity>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointMonster>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceEliteBoss>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointPumpkinMonster>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointPumpkinClown>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointThanksGivingMonster>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceBoss>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceBossBattle>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointPetTrade>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointGveBoss>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceFortress>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceFlag>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceDepot>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceRes>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceTurret>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointNPCAttackCityTower>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointSwirl>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointSwirlMonster>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointRelicCenter>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointRelicNPC>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointNPCDepotM>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointNPCDepotB>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointInvader>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointUnknow>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointResourceMonster>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointWorldBoss>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointBossDare>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceCSWar>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceCSAirDrop>(translator.Get);
translator.RegisterCaster<LuaWorldMapUtils.PointAllianceDock>(translator.Get);
// Last caster registration. Any new type added here also needs a Get overload with the matching
// delegate shape.
translator.RegisterCaster<SPrefabConfig>(translator.Get);
            }
        }
		
		/// <summary>
		/// Signature for writing a boxed C# object onto the Lua stack of state L.
		/// </summary>
		public delegate void PushCSObject(IntPtr L, object obj);
		/// <summary>
		/// Signature for reading the Lua value at stack index idx back as a boxed C# object.
		/// </summary>
		public delegate object GetCSObject(IntPtr L, int idx);
		/// <summary>
		/// Signature for writing the contents of obj back into the Lua value at idx.
		/// </summary>
		public delegate void UpdateCSObject(IntPtr L, int idx, object obj);
		/// <summary>
		/// Typed reader that returns its result through an out parameter instead of a return value,
		/// avoiding boxing for T.
		/// </summary>
		public delegate void GetFunc<T>(IntPtr L, int idx, out T val);

		/// <summary>
		/// Severity levels in rising order, from NO at 0 to ERROR at 3, so levels can be compared
		/// numerically.
		/// </summary>
		private enum LOGLEVEL
		{
			NO = 0,
			INFO = 1,
			WARN = 2,
			ERROR = 3,
		}
	}
}
