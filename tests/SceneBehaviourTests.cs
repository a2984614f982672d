/*
 * Drives scene components through simulated engine frames and checks what they visibly change:
 * monster pathing and animation, camera drag, device shake, GUI labels, rotation, prefab
 * lightmaps, audio effects, raycasts, transform helpers, and the XXTEA, signature and compression
 * utilities. Each test builds its objects in the fresh scene set up by the base class. It advances
 * time with Frames, at 1/30 s per frame unless told otherwise, then asserts on positions, logs,
 * labels or bytes. Several effects only appear once a frame runs, so the order of setup, frame
 * steps and assertions matters.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class SceneBehaviourTests : SceneTest
{
    [Fact]
    public void MonsterStrollsAroundItsFirstPoint()
    {
        var monster = new GameObject("Monster", typeof(Animator));
        var stroll = monster.AddComponent<MonsterStroll>();
        stroll.PathList.Add(new Vector3(10, 0, 10));
        stroll.StartMoveTime = 1;
        stroll.RunSpeed = 5;
        // 25 frames at 1/30 s is about 0.83 s, still under the StartMoveTime of 1, so the monster
        // must not have moved yet.
        Frames(25);
        Assert.Equal(Vector3.zero, monster.transform.position);
        // Ten more frames pass the one-second mark, and the Animator is then expected to be in its
        // Run state.
        Frames(10);
        Assert.True(monster.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
        Frames(90);
        var stop = monster.transform.position;
        Assert.True((stop - new Vector3(10, 0, 10)).magnitude < 1.5f);
        // After arriving, the stroll keeps wandering around the point: the position changes but
        // stays within 1.5 units of it.
        Frames(30);
        Assert.NotEqual(stop, monster.transform.position);
        Assert.True((monster.transform.position - new Vector3(10, 0, 10)).magnitude < 1.5f);

        // A stroll with an empty PathList is expected to disable itself after one frame.
        var idle = new GameObject("Idle").AddComponent<MonsterStroll>();
        Frames(1);
        Assert.False(idle.enabled);
    }

    [Fact]
    public void CameraAndDeviceBehaviours()
    {
        var camera = new GameObject("CityCamera").AddComponent<CityFollow>();
        camera.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        camera.delta = 10;
        Frames(3);
        Assert.Equal(new Vector3(0, -0.3f, 0), camera.transform.position);
        EngineHost.SetMouseButton(0, true);
        EngineHost.SetAxis("Mouse X", 1);
        Frames(1);
        Assert.True(Logged("aaa"));

        var gm = new GameObject("GM").AddComponent<OpenGMControl>();
        var opened = 0;
        gm.SetAction(() => opened++);
        Frames(1);
        // The y accelerations 3, 3, 1 and 2.5, fed over four frames, must run the action exactly
        // once, not once per frame.
        foreach (var y in new[] { 3f, 3f, 1f, 2.5f })
        {
            EngineHost.Acceleration = new Vector3(0, y, 0);
            Frames(1);
        }
        Assert.Equal(1, opened);

        PVPTestLog.SetTime(1.05f);
        new GameObject("Log").AddComponent<PVPTestLog>();
        Frames(1);
        Assert.Equal(new[] { "当前回合数: 5" }, EngineHost.GuiLabels);

        var turning = new GameObject("Turning").AddComponent<ThisRotate>();
        Frames(30);
        Assert.Equal(30, turning.transform.eulerAngles.y, 3);

        // No frame runs here, so both log lines must already be written when the component is
        // added.
        new GameObject("Check").AddComponent<CheckShaderLevel>();
        Assert.True(Logged("graphicsShaderLevel:30"));
        Assert.True(Logged("processorCount:" + Environment.ProcessorCount));
    }

    [Fact]
    public void PrefabLightmapsReachTheirRenderers()
    {
        var prefab = new GameObject("Building");
        // The prefab stays inactive while its private lightmap fields are filled through
        // reflection; activating it afterwards must push the data onto the renderer and into
        // LightmapSettings.
        prefab.SetActive(false);
        var data = prefab.AddComponent<PrefabLightmapData>();
        var renderer = Child(prefab, "wall", typeof(MeshRenderer)).GetComponent<Renderer>();
        // RendererInfo is a non-public nested type, so both the element and its typed array are
        // built through reflection.
        var infoType = typeof(PrefabLightmapData).GetNestedType("RendererInfo", BindingFlags.NonPublic);
        var info = Activator.CreateInstance(infoType);
        infoType.GetField("renderer").SetValue(info, renderer);
        infoType.GetField("lightmapIndex").SetValue(info, 1);
        infoType.GetField("lightmapOffsetScale").SetValue(info, new Vector4(1, 1, 0.5f, 0));
        var infos = Array.CreateInstance(infoType, 1);
        infos.SetValue(info, 0);
        var maps = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        var dirs = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        typeof(PrefabLightmapData).GetField("m_RendererInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, infos);
        typeof(PrefabLightmapData).GetField("m_Lightmaps", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, maps);
        typeof(PrefabLightmapData).GetField("m_Lightmaps2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, dirs);
        prefab.SetActive(true);

        Assert.Equal(1, renderer.lightmapIndex);
        Assert.Equal(new Vector4(1, 1, 0.5f, 0), renderer.lightmapScaleOffset);
        Assert.Equal(maps, LightmapSettings.lightmaps.Select(l => l.lightmapColor));
        Assert.Equal(dirs, LightmapSettings.lightmaps.Select(l => l.lightmapDir));
    }

    [Fact]
    public void AudioEffectsPlayOnTheGamesSecondSource()
    {
        // Effects are expected to play only on the second of the two AudioSources, leaving the
        // first without a clip.
        var game = new GameObject("Game", typeof(AudioSource), typeof(AudioSource));
        var effects = new GameObject("Effects").AddComponent<PlayAudioEffect>();
        var clip = new AudioClip { name = "boom" };
        var second = game.GetComponents<AudioSource>()[1];

        PlayAudioEffect.effectEnabled = false;
        effects.PlayAudio(clip);
        Assert.False(second.isPlaying);
        PlayAudioEffect.effectEnabled = true;
        effects.PlayAudio(clip);
        Assert.Same(clip, second.clip);
        Assert.True(second.isPlaying);
        Assert.Null(game.GetComponents<AudioSource>()[0].clip);
    }

    [Fact]
    public void RaycastsHitTheBoxInTheirWay()
    {
        // The boxes are unit size, so the near one spans z 4.5 to 5.5 and a ray from the origin
        // along +z hits it at 4.5.
        var near = new GameObject("Near", typeof(BoxCollider));
        near.transform.position = new Vector3(0, 0, 5);
        var far = new GameObject("Far", typeof(BoxCollider));
        far.transform.position = new Vector3(0, 0, 9);
        far.layer = 9;
        var ray = new Ray(Vector3.zero, Vector3.forward);
        RaycastHit hit;

        Assert.True(PhysicsExtend.Raycast(ray, out hit));
        Assert.Same(near.transform, hit.transform);
        Assert.Equal(4.5f, hit.distance, 4);
        // A maximum distance of 4 stops short of the face at 4.5, so even an all-layers mask
        // misses.
        Assert.False(PhysicsExtend.RaycastMask(ray, out hit, 4, ~0));
        // Masking to layer 9 alone skips the near box on the default layer and reaches the far
        // one.
        Assert.True(PhysicsExtend.RaycastMask(ray, out hit, 20, 1 << 9));
        Assert.Same(far.transform, hit.transform);
        // A ray at x = 3 passes beside both boxes, which span x -0.5 to 0.5.
        Assert.False(PhysicsExtend.RaycastMask(new Ray(new Vector3(3, 0, 0), Vector3.forward), out hit, 20, ~0));
    }

    [Fact]
    public void TransformExtensions()
    {
        var parent = new GameObject("Parent");
        parent.transform.position = new Vector3(10, 0, 0);
        var t = Child(parent, "Child").transform;
        t.setLocalPosition(1, 2, 3);
        Assert.Equal(new Vector3(11, 2, 3), t.position);
        t.setPosition(0, 0, 0);
        Assert.Equal(new Vector3(-10, 0, 0), t.localPosition);
        // World (0,0,0) plus (1,1,1) gives (1,1,1), and the local offset (1,0,0) on the unrotated
        // parent gives (2,1,1).
        t.AddPosition(1, 1, 1);
        t.AddLocalPositionOffest(1, 0, 0);
        float x = 0, y = 0, z = 0;
        t.getPosition(ref x, ref y, ref z);
        Assert.Equal(new[] { 2f, 1f, 1f }, new[] { x, y, z });
        Assert.Equal(new[] { 2f, 1f, 1f }, t.getPositionArray());
        t.LookAtPoint(2, 1, 5);
        Assert.Equal(new Vector3(0, 0, 1), t.forward);

        var rect = (RectTransform)Child(parent, "Rect", typeof(RectTransform)).transform;
        rect.setPosition(4, 5, 6);
        rect.AddLocalPositionOffest(1, 1, 1);
        Assert.Equal(new Vector3(5, 6, 7), rect.position);

        Assert.False(parent.IsNull());
        // Destroy takes effect at the end of the frame, so IsNull stays false until a frame runs,
        // and then holds for the child too.
        UnityEngine.Object.Destroy(parent);
        Assert.False(parent.IsNull());
        Frames(1);
        Assert.True(parent.IsNull());
        Assert.True(t.IsNull());
    }

    [Fact]
    public void CryptoAndCompressionRoundTrip()
    {
        var text = Encoding.UTF8.GetBytes("require 'main' -- 主");
        var encrypted = landavio.XXTEA.Encrypt(text, "key-one");
        // The 21 UTF-8 bytes are padded to whole 4-byte words plus one extra word: ((21 + 3) / 4 +
        // 1) * 4 = 28.
        Assert.Equal(((text.Length + 3) / 4 + 1) * 4, encrypted.Length);
        Assert.Equal(text, landavio.XXTEA.Decrypt(encrypted, "key-one"));
        byte[] wrong;
        // The wrong key may either throw or return other bytes; both count as a mismatch.
        try
        {
            wrong = landavio.XXTEA.Decrypt(encrypted, "key-two");
        }
        catch (Exception)
        {
            wrong = null;
        }
        Assert.NotEqual(text, wrong);

        var sign = new landavio.Signature(LuaManager.key_ras);
        var signed = Signed(text);
        Assert.Equal(text, sign.Verify(signed));
        // Flipping one bit of the last payload byte must make verification fail, as must input
        // shorter than the 128-byte signature, and null.
        signed[signed.Length - 1] ^= 0x40;
        Assert.Null(sign.Verify(signed));
        Assert.Null(sign.Verify(new byte[127]));
        Assert.Null(sign.Verify(null));

        var packed = GZipUtil.CompressString("战斗 battle battle battle");
        // The packed bytes must start with 0x78, the usual zlib header byte, and unpack to the
        // same UTF-8 text.
        Assert.Equal(0x78, packed[0]);
        Assert.Equal("战斗 battle battle battle", Encoding.UTF8.GetString(GZipUtil.DecompressString(packed)));
    }
}
