using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        // A troop's hp bar, as the battle plate carries it: an attacker bar and a low-hp bar.
        static HpBarComponent MakeHpBar()
        {
            GameObject plate = new GameObject("playerHPBar");
            HpBarComponent bar = plate.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = new GameObject("atk");
            bar.m_atkHpBar.transform.parent = plate.transform;
            bar.m_defHpBar = new GameObject("def");
            bar.m_defHpBar.transform.parent = plate.transform;
            bar.m_lowHPBar = new GameObject("low");
            bar.m_lowHPBar.transform.parent = plate.transform;
            bar.m_lowHPBar.SetActive(false);
            bar.m_isAttacker = true;
            bar.SetHpBarEnable(true);
            return bar;
        }

        [Fact]
        public void HpBarEasesToTheNewHpAndShowsLowHp()
        {
            EngineLoop.Reset();
            HpBarComponent bar = MakeHpBar();
            bar.setHP(1000, 1000, true);
            Assert.Equal(1f, bar.m_atkHpBar.transform.localScale.x, 3);

            // The server value drops to 200: the bar steps down from 1000 at random intervals and
            // reaches 200 at the 3 to 4 s refresh time, showing low hp below 30 %.
            bar.setHP(200, 1000);
            EngineLoop.Run(45);
            float midway = bar.m_atkHpBar.transform.localScale.x;
            Assert.InRange(midway, 0.21f, 0.99f);
            Assert.False(bar.m_lowHPBar.activeSelf);
            EngineLoop.Run(120);
            Assert.Equal(200, bar.m_hpLast);
            Assert.Equal(0.2f, bar.m_atkHpBar.transform.localScale.x, 3);
            Assert.True(bar.m_lowHPBar.activeSelf);
        }

        [Fact]
        public void ShotTrackIsFoundByNameOrFallsBackToTheFirst()
        {
            TrackMgr.Init();
            TrackInfo arc = ScriptableObject.CreateInstance<TrackInfo>();
            arc.YMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 2), new Keyframe(1, 0));
            TrackMgr.TrackInfoMap["Share_trajectory1"] = arc;

            // Indexed names cycle 1..maxIndex: the fourth shot of three tracks takes track 1.
            string name = TrackMgr.GetTrackName("Share_trajectory", true, false, 3, 3);
            Assert.Equal("Share_trajectory1", name);
            TrackInfo track = TrackMgr.GetTrack(name);
            Assert.Same(arc, track);
            // An unknown name still gives a track (the first), so a shot is never left without one.
            Assert.Same(arc, TrackMgr.GetTrack("Share_trajectory9"));

            // Halfway the shot is halfway along and at the top of its arc; it ends on the target.
            Vector3 mid = track.Evaluate(0.5f, Vector3.zero, new Vector3(10, 0, 0));
            Assert.Equal(5f, mid.x, 3);
            Assert.True(mid.y > 1.5f);
            Assert.Equal(new Vector3(10, 0, 0), track.Evaluate(1f, Vector3.zero, new Vector3(10, 0, 0)));
            TrackMgr.Init();
        }
    }
}
