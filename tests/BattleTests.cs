/*
 * Exercises the battle code in a stepped test scene. Wave points are built from three marker
 * children and answer static FightScenePoint queries. A unit is moved by hand-stepped frames, and
 * tweens and animation events fire their callbacks. Soldier meshes go to a mesh baker, and effect
 * data derives bone paths, attack types and effect times. The engine only advances through Frames,
 * MoveFrames or EngineHost.RunFrame, so each position or counter is checked after a known amount
 * of time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pathfinding.RVO;
using UnityEngine;
using Xunit;

public class BattleTests : SceneTest
{
    /// <summary>
    /// Reaches the private instance members AllData and OnDrawGizmos, which the tests set and call
    /// directly.
    /// </summary>
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>A battle scene's wave points, filled from its markers 1, 2 and 3 as the editor does.</summary>
    private static FightScenePoint WavePoints()
    {
        var go = new GameObject("FightScenePoint");
        // These are the target points; each marker is placed one unit above its point, and the
        // asserts below check only x, z and angles.
        var markers = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, -6) };
        for (var i = 0; i < 3; i++)
        {
            // Markers are named "1", "2" and "3", matching the wave indices the static queries
            // take.
            var marker = Child(go, (i + 1).ToString());
            marker.transform.position = markers[i] + Vector3.up;
            // Only marker 3 is turned, by 90 degrees about y, which the angle and quaternion
            // asserts read back.
            marker.transform.localEulerAngles = new Vector3(0, i == 2 ? 90 : 0, 0);
        }
        var points = go.AddComponent<FightScenePoint>();
        // Plants one default PointData per marker before OnDrawGizmos runs, because the field is
        // private.
        typeof(FightScenePoint).GetField("AllData", Private).SetValue(points, new[] { new PointData(), new PointData(), new PointData() });
        // The tests rely on this call to pick up the marker transforms, as the rerun after turning
        // marker 3 shows.
        typeof(FightScenePoint).GetMethod("OnDrawGizmos", Private).Invoke(points, null);
        return points;
    }

    [Fact]
    public void WavePointsAnswerTheQueries()
    {
        var points = WavePoints();
        // x and z start at -1, so a query that writes them is visible.
        float x = -1, z = -1, y = 0, w = 0;
        Assert.True(FightScenePoint.GetCurPointVec(1, ref x, ref z));
        // Index 2 answers false but still writes marker 2's x of 10.
        Assert.False(FightScenePoint.GetCurPointVec(2, ref x, ref z));
        Assert.Equal(10, x);
        // Index 4 is past the three markers; it answers true and x still reads 10.
        Assert.True(FightScenePoint.GetCurPointVec(4, ref x, ref z));
        Assert.Equal(10, x);

        Assert.False(FightScenePoint.GetCurQua(3, ref x, ref y, ref z, ref w));
        // 0.7071 is sin(45°), the quaternion y of a 90 degree turn about the y axis.
        Assert.Equal(0.7071f, y, 3);
        Assert.Equal(90, FightScenePoint.GetCurPointAngleY(3), 3);
        Assert.Equal(90, FightScenePoint.GetCurQuaternion(3).eulerAngles.y, 3);
        // Marker 3 is turned 90 degrees, so its x axis lies along world z, and the points (20, 0,
        // -5) and (20, 0, -6) give a gap of 1.
        Assert.Equal(1, FightScenePoint.GetFightXdis(3, new Vector3(20, 0, -5), new Vector3(20, 0, -6)), 4);
        // Index 9 is past the markers and still expects the default time of 2.
        Assert.Equal(new[] { 2f, 2f, 4f, 2f }, new[] { 1, 2, 3, 9 }.Select(FightScenePoint.GetMoveNeedTime));

        // Wave 2 goes straight, so its path is just the end point; the turned wave 3 yields four
        // points.
        Assert.True(FightScenePoint.GetisLineMove(2));
        Assert.False(FightScenePoint.GetisLineMove(3));
        Assert.Equal(new List<Vector3> { new Vector3(11, 0, 0) }, FightScenePoint.GetMoveToNextPointlist(2, new Vector3(1, 0, 0), new Vector3(11, 0, 0)));
        var turn = FightScenePoint.GetMoveToNextPointlist(3, new Vector3(10, 0, 0), new Vector3(20, 0, -6));
        // The turn path begins at the end point (20, 0, -6), then (19.375, 0, -3.375); only these
        // first two are pinned.
        Assert.Equal(new[] { new Vector3(20, 0, -6), new Vector3(19.375f, 0, -3.375f) }, turn.GetRange(0, 2));
        Assert.Equal(4, turn.Count);

        // At a wave turned 30 degrees, the gap is measured along the wave's own x axis.
        points.transform.Find("3").localEulerAngles = new Vector3(0, 30, 0);
        // Rerun so that the 30 degree turn reaches the point data.
        typeof(FightScenePoint).GetMethod("OnDrawGizmos", Private).Invoke(points, null);
        var centre = new Vector3(20, 0, -6);
        var turned = FightScenePoint.GetCurQuaternion(3);
        // Moving 3 along the turned right axis gives a gap of 3, while moving 2 along the turned
        // forward axis gives 0, so only the wave's own x component counts.
        Assert.Equal(3, FightScenePoint.GetFightXdis(3, centre, centre + turned * Vector3.right * 3), 4);
        Assert.Equal(0, FightScenePoint.GetFightXdis(3, centre, centre + turned * Vector3.forward * 2), 4);
    }

    /// <summary>
    /// Calls onUpdate, or onMoveToNextUpdate when toNext is set, then advances the engine 0.02 s
    /// per frame, so 200 frames cover 4 s.
    /// </summary>
    private static void MoveFrames(CharacterMove unit, int frames, bool toNext = false)
    {
        for (var i = 0; i < frames; i++)
        {
            if (toNext) unit.onMoveToNextUpdate(); else unit.onUpdate();
            EngineHost.RunFrame(0.02f);
        }
    }

    [Fact]
    public void UnitsMoveToTheirTargets()
    {
        // Set up first, as in the query test; the returned component is not used here.
        WavePoints();
        var unit = new GameObject("Hero").AddComponent<CharacterMove>();
        var rvo = unit.GetComponent<RVOController>();
        Assert.NotNull(unit.GetComponent<Seeker>());
        unit.SetLayer(2, 3, 1);
        // The first SetLayer argument comes back as the RVO controller's layer.
        Assert.Equal((RVOLayer)2, rvo.layer);

        // The first move goes straight, past the RVO controller, by way of the offset point.
        unit.SetFirstPoint(1, 0, 0, 2);
        unit.MoveToVec(new Vector3(5, 0, 0));
        MoveFrames(unit, 20);
        // After 20 frames (0.4 s) the unit is more than 0.5 off the x axis, which shows the
        // detour; 200 more frames bring it within 0.1 of (5, 0, 0).
        Assert.True(unit.transform.position.z > 0.5f);
        MoveFrames(unit, 200);
        Assert.True((unit.transform.position - new Vector3(5, 0, 0)).magnitude < 0.1f);

        unit.StopMove();
        // StopMove locks the RVO controller, and the MoveToTrans that follows unlocks it.
        Assert.True(rvo.locked);
        var target = new GameObject("Target");
        target.transform.position = new Vector3(5, 0, 4);
        unit.MoveToTrans(target.transform);
        Assert.False(rvo.locked);
        MoveFrames(unit, 200);
        Assert.True((unit.transform.position - target.transform.position).magnitude < 0.1f);
        // A move to a point forgets the target of the move before it.
        unit.MoveToVec(new Vector3(0, 0, 4));
        MoveFrames(unit, 200);
        Assert.True((unit.transform.position - new Vector3(0, 0, 4)).magnitude < 0.1f);

        // The MoveToVec to the origin right after MoveToNext does not pull the unit away: the
        // onMoveToNextUpdate frames still end within 0.3 of (20, 0, -6).
        unit.MoveToNext(3, 20, -6);
        unit.MoveToVec(Vector3.zero);
        MoveFrames(unit, 400, true);
        Assert.True((unit.transform.position - new Vector3(20, 0, -6)).magnitude < 0.3f);
        unit.StopMoveToNextPoint();
        // After StopMoveToNextPoint, the neighbour distance reads 1.
        Assert.Equal(1, rvo.neighbourDist);

        var before = unit.transform.position;
        unit.MoveTo(30, -6, 2, false);
        EngineHost.RunFrame(0.5f);
        // One 0.5 s frame with no update call is expected to move the unit by speed 2 × 0.5 s = 1
        // along -x.
        Assert.Equal(before + new Vector3(-1, 0, 0) * 2 * 0.5f, unit.transform.position);

        // SetRadius(0) disables both the RVO controller and the mover, so 10 more frames leave the
        // position unchanged.
        unit.SetRadius(0);
        Assert.False(rvo.enabled);
        Assert.False(unit.enabled);
        before = unit.transform.position;
        Frames(10);
        Assert.Equal(before, unit.transform.position);
    }

    [Fact]
    public void TweenPosMovesAndCallsBackOnce()
    {
        var go = new GameObject("Flag");
        var calls = 0;
        TweenPos.BeginMoveTo(go, Vector3.zero, new Vector3(10, 0, 0), 1, () => calls++);
        Frames(15);
        // x = 5 after 15 frames is the halfway point, so 15 default frames span 0.5 s of the 1 s
        // tween.
        Assert.Equal(5, go.transform.position.x, 3);
        Frames(30);
        Assert.Equal(new Vector3(10, 0, 0), go.transform.position);
        // After 45 frames the flag rests exactly on the end, and the callback has run once, not
        // once for each frame past the end.
        Assert.Equal(1, calls);

        var tween = go.GetComponent<TweenPos>();
        // The curve reaches 1 at half time and then holds, so y is already at its end value of 4
        // by frame 15.
        tween.SetAniCurve(new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 1)));
        tween.mIgnoreTimeScale = true;
        tween.AddOnFinishCallBack(() => calls += 10);
        // mIgnoreTimeScale lets the tween run even though timeScale is 0.
        Time.timeScale = 0;
        tween.MoveTo(Vector3.zero, new Vector3(0, 4, 0), 1);
        Frames(15);
        Assert.Equal(4, go.transform.position.y, 3);
        Frames(20);
        // The count is 1 + 1 + 10 = 12: the callback from BeginMoveTo fires again on the second
        // finish, together with the one added here.
        Assert.Equal(12, calls);
    }

    [Fact]
    public void AnimationEventsReachLuaActions()
    {
        var camera = new GameObject("Camera", typeof(Camera), typeof(Animator));
        // CameraShake drives the Animator on the camera tagged as main.
        camera.tag = "MainCamera";
        var unit = new GameObject("Unit", typeof(Animator)).AddComponent<AniCallback>();
        var seen = new List<string>();
        // The four callbacks are taken in the order hit, dead, idle, pause end, and each trigger
        // below must reach its own callback.
        unit.SetLuaEvent(() => seen.Add("hit"), () => seen.Add("dead"), () => seen.Add("idle"), () => seen.Add("pause end"));
        unit.SetPlayEffectAct(i => seen.Add("effect " + i));
        unit.SetPlayBulletAct(i => seen.Add("bullet " + i));
        unit.SetPlayAudioAct(s => seen.Add("audio " + s));
        unit.OnHit();
        unit.DeadEnd();
        unit.ToIdle();
        unit.PauseEnd();
        unit.PlayEffect(2);
        unit.PlayBullet(3);
        unit.PlayAudio("boom");
        Assert.Equal(new[] { "hit", "dead", "idle", "pause end", "effect 2", "bullet 3", "audio boom" }, seen);

        var ticks = 0;
        uint once = 0;
        unit.AddUpdateAction(() => ticks++);
        // The second action removes itself by its own returned id on its first run, so three
        // frames give 3 + 100 = 103.
        once = unit.AddUpdateAction(() => { ticks += 100; unit.RemoveUpdateAction(once); });
        Frames(3);
        Assert.Equal(103, ticks);
        // While m_bPause is set, the update actions do not run, so the count stays at 103.
        unit.m_bPause = true;
        Frames(3);
        Assert.Equal(103, ticks);

        var shake = camera.GetComponent<Animator>();
        unit.CameraShake(2);
        Assert.True(shake.GetCurrentAnimatorStateInfo(0).IsName("Shake02"));
        // A shake of 4 that follows shake 2 leaves Shake02 as the current state.
        unit.CameraShake(4);
        Assert.True(shake.GetCurrentAnimatorStateInfo(0).IsName("Shake02"));

        var animator = unit.GetComponent<Animator>();
        animator.FightPlayAni(4, false);
        Assert.True(animator.bDoFirstSkill());
        // FightPlayAni(8) plays BeHit and clears the first-skill flag set by FightPlayAni(4).
        animator.FightPlayAni(8, false);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("BeHit"));
        Assert.False(animator.bDoFirstSkill());
        animator.FightSoldierPlayDead(1);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Dead01"));
        // Dead index 7 also ends on Dead01.
        animator.FightSoldierPlayDead(7);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Dead01"));
    }

    [Fact]
    public void SoldierMeshesGoToTheBaker()
    {
        // The baker and FightMBSkinMesh sit on the same object.
        var baker = new GameObject("MeshBaker", typeof(MB3_MeshBaker), typeof(FightMBSkinMesh)).GetComponent<MB3_MeshBaker>();
        var army = new GameObject("Army");
        var soldier = Child(Child(army, "Soldier_01"), "body", typeof(SkinnedMeshRenderer));
        var hero = Child(Child(army, "Hero"), "body", typeof(SkinnedMeshRenderer));

        FightMBSkinMesh.BakerSkinMesh(army);

        // Only the skinned body under Soldier_01 is combined and hidden; the Hero body is left out
        // and stays rendered.
        Assert.Equal(new[] { soldier }, baker.objectsInCombined);
        Assert.True(baker.baked);
        Assert.False(soldier.GetComponent<Renderer>().enabled);
        Assert.True(hero.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void EffectDataRules()
    {
        var self = new GameObject("Hero");
        var bone = Child(Child(Child(self, "Root"), "Spine"), "Hand");
        var effect = new GameObject("Fx");
        var a = Child(effect, "a", typeof(ParticleSystem)).GetComponent<ParticleSystem>().main;
        // Particle a has a delay of 0.5 and a duration of 2, and b has a duration of 1; the effect
        // time asserts read these values.
        a.startDelayMultiplier = 0.5f;
        a.duration = 2;
        var b = Child(effect, "b", typeof(ParticleSystem)).GetComponent<ParticleSystem>().main;
        b.duration = 1;
        var data = new AniEventData { BoneTrans = bone.transform, effectTrans = effect.transform, MaxTime = 2, attackType = (HurtType)7 };

        // The bone path is the child path below self, "Self" for self itself, and empty with an
        // error logged for a transform outside self.
        Assert.Equal("Root/Spine/Hand", data.GetBoneTransPath(self.transform));
        data.BoneTrans = self.transform;
        Assert.Equal("Self", data.GetBoneTransPath(self.transform));
        data.BoneTrans = effect.transform;
        data.clip = new AnimationClip { name = "Skill01_a" };
        Assert.Equal(string.Empty, data.GetBoneTransPath(self.transform));
        Assert.True(Logged("Error"));

        // With clip Skill01_a, the stored type 7 reads as 3 and time scale is ignored;
        // Attack_Skill01 gives 1, and Idle falls back to the stored 7.
        Assert.Equal(3, data.GetAttackType());
        Assert.True(data.bIngoreTimeScale);
        data.clip.name = "Attack_Skill01";
        Assert.Equal(1, data.GetAttackType());
        Assert.False(new AniEventData { clip = new AnimationClip { name = "Attack01" } }.bIngoreTimeScale);
        data.clip.name = "Idle";
        Assert.Equal(7, data.GetAttackType());
        var bullet = new BulletData { clip = new AnimationClip { name = "skill04" }, HurtType = (HurtType)9 };
        // A bullet on clip skill04 reports 6; with no clip it reports its stored 9.
        Assert.Equal(6, bullet.GetHurtType());
        bullet.clip = null;
        Assert.Equal(9, bullet.GetHurtType());

        Assert.Equal(2, data.GetEffectMaxTime());
        data.MaxTime = 5;
        // 2.5 matches particle a's delay of 0.5 plus its duration of 2, and the earlier MaxTime of
        // 2 gave 2; with no effect transform the result is 1.
        Assert.Equal(2.5f, data.GetEffectMaxTime());
        Assert.Equal(1, new AniEventData { MaxTime = 5 }.GetEffectMaxTime());
    }
}
