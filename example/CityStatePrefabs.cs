// What the prefabs of a city's states carry (the project ships no art): its fires, the scout planes over it, its
// shield, the snow island, the dock of its main ship and the level number over it, as the host registers them with
// the engine stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class CityStatePrefabs
    {
        public static void Register()
        {
            PrefabContents.Register("CityFireSmall", FillFire);
            PrefabContents.Register("CityFireBig", FillFire);
            PrefabContents.Register("CityScout", FillScout);
            PrefabContents.Register("Shield", FillShield);
            PrefabContents.Register("FortShield", FillShield);
            PrefabContents.Register("1P_land_snow", FillSnowIsland);
            PrefabContents.Register("StayShip", FillStayShip);
            PrefabContents.Register("MapElementLv2", FillLevelNumber);
            // A city's Easter skin, and the effects of a city teleporting in and away.
            PrefabContents.Register("Easter_Island", FillEasterIsland);
            PrefabContents.Register("CityTransUp", root => root.AddComponent<CityTransUp>().cityUpParticle = TeleportEffect(root, "CityUpParticle"));
            PrefabContents.Register("CityTransDown", root => root.AddComponent<CityTransDown>().cityDownParticle = TeleportEffect(root, "CityDownParticle"));
        }

        /// <summary>
        /// A burning city: its far, normal and near fire, switched by its LOD as the camera moves.
        /// </summary>
        static void FillFire(GameObject root)
        {
            root.AddComponent<PoolObject>();
            LodCityFire lod = root.AddComponent<LodCityFire>();
            lod.m_fireFar = OverlayPrefabs.Art(root, "FireFar");
            lod.m_fireNormal = OverlayPrefabs.Art(root, "FireNormal");
            lod.m_fireNear = OverlayPrefabs.Art(root, "FireNear");
        }

        /// <summary>
        /// The scout planes circling a scouted city, scaled by their LOD (a city scale of 4 gives 1).
        /// </summary>
        static void FillScout(GameObject root)
        {
            OverlayPrefabs.Art(root, "Planes");
            root.AddComponent<LodScoutPlane>().k_factor = 4f;
        }

        /// <summary>
        /// The protection dome over a city or a fort, shown and scaled by its LOD.
        /// </summary>
        static void FillShield(GameObject root)
        {
            root.AddComponent<PoolObject>();
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>();
            root.AddComponent<LodShield>();
        }

        /// <summary>
        /// The snow island of the Christmas skins: the city's island with its snow ground (and the bow on it) and the
        /// snow tree.
        /// </summary>
        static void FillSnowIsland(GameObject root)
        {
            OverlayPrefabs.FillIsland(root);
            GameObject ground = PrefabContents.AddChild(PrefabContents.AddChild(root, "1P_land_snow"), "1p_land_ground");
            OverlayPrefabs.Art(ground, "bowknot");
            OverlayPrefabs.Art(root, "snowtree");
        }

        /// <summary>
        /// The dock of a city's main ship: its base with the Mesh anchor the ship model is put on, and its LOD.
        /// </summary>
        static void FillStayShip(GameObject root)
        {
            root.AddComponent<PoolObject>();
            StayShip ship = root.AddComponent<StayShip>();
            ship.m_base = PrefabContents.AddChild(root, "Base");
            ship.m_base.AddComponent<Base>();
            PrefabContents.AddChild(ship.m_base, "Mesh");
            ship.lodStayShip = root.AddComponent<LodStayShip>();
        }

        /// <summary>
        /// The level number over a point: its text.
        /// </summary>
        static void FillLevelNumber(GameObject root)
        {
            GameObject text = PrefabContents.AddChild(root, "Num");
            text.AddComponent<MeshRenderer>();
            root.AddComponent<MapElementLevelNumber>().m_text = text.AddComponent<TextMesh>();
        }

        /// <summary>
        /// The Easter skin over a city's island: its rabbit (its sprite sheet's material), whose UV clip plays, hides
        /// and plays again after a pause.
        /// </summary>
        static void FillEasterIsland(GameObject root)
        {
            Easter_EggRabControl rabbit = root.AddComponent<Easter_EggRabControl>();
            GameObject sheet = OverlayPrefabs.Art(root, "Rabbit");
            sheet.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Rabbit" };
            rabbit.m_anim = sheet.AddComponent<MapBattleBoatUVAnim>();
            rabbit.m_intervalMin = 1f;
            rabbit.m_intervalMax = 2f;
        }

        // The particle effect a teleport plays at the city (its duration, and a second more, before it goes).
        static GameObject TeleportEffect(GameObject root, string name)
        {
            GameObject fx = PointPrefabs.Effect(root, name);
            fx.GetComponent<ParticleSystem>().duration = 1f;
            return fx;
        }
    }
}
