/*
 * Drives three game components through the engine loop's frames and checks their timed effects: a
 * city's down particle that removes itself and the city, a turret's muzzle flash, and a camera
 * shake that must come back to rest. EngineLoop.Reset starts each of these tests on a fresh loop,
 * and Step and Run then advance it frame by frame. The last test splits small polygons into
 * triangles through the shared TriangleToolsMgr instance, whose two calls must run in order on the
 * same lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Timed effects of the game's own components, run through the engine stand-in's frame loop; the
    // polygon splitter's triangles.
    public class EngineCoreTests
    {
        [Fact]
        public void CityTransDownRemovesCityAndEffectAfterParticleDurationPlusOneSecond()
        {
            EngineLoop.Reset();
            GameObject prefab = new GameObject("CityDownParticle");
            prefab.AddComponent<ParticleSystem>().duration = 2f;
            // The prefab stays inactive and alive throughout; only its clone, found below by the
            // "(Clone)" name, is expected to go.
            prefab.SetActive(false);
            GameObject city = new GameObject("city");
            city.transform.position = new Vector3(5f, 0f, 7f);
            city.AddComponent<CityTransDown>().cityDownParticle = prefab;

            // One frame lets the component start and spawn its effect at the city's position (5,
            // 0, 7).
            EngineLoop.Step();
            GameObject effect = GameObject.Find("CityDownParticle(Clone)");
            Assert.True(effect != null);
            Assert.Equal(new Vector3(5f, 0f, 7f), effect.transform.position);

            // With the first Step, 81 frames have run and both city and effect remain; 15 more
            // pass the particle's duration of 2 plus one second and both are gone. The == null
            // checks use the engine's object equality, which reports destroyed objects as null.
            EngineLoop.Run(80);
            Assert.True(city != null && effect != null);
            EngineLoop.Run(15);
            Assert.True(city == null && effect == null);
            Assert.True(prefab != null);
        }

        [Fact]
        public void AllianceTurretFlashSitsOnItsMuzzleAndGoesAfterHalfASecond()
        {
            EngineLoop.Reset();
            GameObject turret = new GameObject("turret");
            turret.transform.position = new Vector3(10f, 0f, 0f);
            // A yaw of 90 degrees turns local +z into world +x, so muzzle 2 at local (0, 1, 2)
            // lands at (10 + 2, 1, 0) = (12, 1, 0), the point the flash is checked against.
            turret.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            AllianceTurret control = turret.AddComponent<AllianceTurret>();
            for (int i = 0; i < 4; i++)
            {
                control.fire[i] = new GameObject("muzzle" + i);
                control.fire[i].transform.SetParent(turret.transform, false);
                control.fire[i].transform.localPosition = new Vector3(0f, 1f, i);
            }
            control.fireObj = new GameObject("fire");

            control.SetPlayOpenFire(2);
            // SetPlayOpenFire(2) parents the flash clone under muzzle 2 at once, with the turret's
            // rotation, before any frame runs.
            Transform flash = control.fire[2].transform.GetChild(0);
            Assert.Equal("fire(Clone)", flash.name);
            Assert.True((flash.position - new Vector3(12f, 1f, 0f)).magnitude < 1e-4f);
            Assert.True(Quaternion.Angle(turret.transform.rotation, flash.rotation) < 0.01f);

            // Fourteen frames keep the flash; after two more the child is gone, the half second of
            // the test's name.
            EngineLoop.Run(14);
            Assert.Equal(1, control.fire[2].transform.childCount);
            EngineLoop.Run(2);
            Assert.Equal(0, control.fire[2].transform.childCount);
            Assert.True(flash == null);
        }

        [Fact]
        public void ShakeCameraLeavesTheCameraWhereItWasAfterEachShake()
        {
            EngineLoop.Reset();
            GameObject camera = new GameObject("camera");
            camera.transform.position = new Vector3(100f, 50f, -20f);
            ShakeCamera shake = camera.AddComponent<ShakeCamera>();
            // The rest position is read only after the first frame, once the component has
            // started.
            EngineLoop.Step();
            Vector3 rest = camera.transform.position;

            // Two shakes with the default settings: 12 swings each, back at rest in between.
            for (int i = 0; i < 2; i++)
            {
                shake.StartShake();
                EngineLoop.Step();
                Assert.NotEqual(rest, camera.transform.position);
                EngineLoop.Run(20);
                Assert.False(shake.needShake);
                Assert.True((camera.transform.position - rest).magnitude < 1e-4f);
            }
        }

        /// <summary>
        /// groupVertices sorts the listed vertex indices into the convex, concave and ear lists,
        /// and splitToTriangle works on those same lists, so the two calls run in this order. Fresh
        /// lists on every call keep one split from seeing another's. The result is a flat array
        /// with three indices per triangle.
        /// </summary>
        static int[] Triangulate(List<Vector3> vertices, params int[] order)
        {
            List<int> points = new List<int>(order), convex = new List<int>(), concave = new List<int>(), ears = new List<int>();
            TriangleToolsMgr.getInstance().groupVertices(vertices, points, convex, concave, ears);
            return TriangleToolsMgr.getInstance().splitToTriangle(vertices, points, convex, concave, ears);
        }

        [Fact]
        public void TriangleToolsSplitATriangleAndASquare()
        {
            List<Vector3> square = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 0, 0) };
            // Three points give one triangle; four give two, which is six indices.
            Assert.Equal(new[] { 2, 0, 1 }, Triangulate(square, 0, 1, 3));
            Assert.Equal(new[] { 3, 0, 1, 3, 1, 2 }, Triangulate(square, 0, 1, 2, 3));
            // Wound the other way the square has no ear and fails; the next split is unharmed.
            Assert.ThrowsAny<System.Exception>(() => Triangulate(square, 3, 2, 1, 0));
            Assert.Equal(new[] { 3, 0, 1, 3, 1, 2 }, Triangulate(square, 0, 1, 2, 3));
        }
    }
}
