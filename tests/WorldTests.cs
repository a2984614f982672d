using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>The server's fog data with the given tiles (tx, tz pairs) open.</summary>
    private static string MistJson(params int[] tiles)
    {
        var values = new SortedDictionary<int, long>();
        for (var i = 0; i < tiles.Length; i += 2)
        {
            var wca = tiles[i] * 10000 + tiles[i + 1];
            values.TryGetValue(wca / 64, out var v);
            values[wca / 64] = v | (1L << (wca % 64));
        }
        return "{\"data\":[" + string.Join(",", values.Select(p => "{\"k\":\"" + p.Key + "\",\"v\":" + p.Value + "}")) + "]}";
    }

    [Fact]
    public void FogOpensTheTilesTheDataMarks()
    {
        var world = new GameObject("FogOfWarManager");
        var layer = Child(world, "FogOfWarLayer", typeof(MeshRenderer));
        layer.transform.localScale = new Vector3(256, 256, 1);
        var corners = new[] { new Vector3(-256, 0, -256), new Vector3(0, 0, -256), new Vector3(-256, 0, 0), new Vector3(0, 0, 0) };
        for (var i = 0; i < 4; i++)
        {
            Child(world, "terrain_" + (i + 1)).transform.position = corners[i];
        }
        var fog = world.AddComponent<FogOfWarManager>();
        var material = layer.GetComponent<MeshRenderer>().material;
        var texture = (Texture2D)material.GetTexture("_MainTex");
        Assert.Equal(512, texture.width);

        fog.setfogData(MistJson(3, 4, 4, 4));
        fog.resetFogOfWar("1,2,3,4");
        fog.refresh(3, 4);

        Assert.Equal(new Vector4(0, 0, 256, 256), material.GetVector("_FogOfWarData"));
        // Tile (3, 4) is centred on texel (270, 238) and spans two texels each way.
        Assert.Equal(0, ((Color32)texture.GetPixel(270, 238)).a);
        Assert.Equal(0, ((Color32)texture.GetPixel(272, 238)).a);   // edge toward the open (4, 4)
        Assert.Equal(170, ((Color32)texture.GetPixel(270, 240)).a); // edge toward the closed (3, 3)
        Assert.Equal(170, ((Color32)texture.GetPixel(276, 238)).a); // edge of (4, 4) toward the closed (5, 4)
        Assert.Equal(255, ((Color32)texture.GetPixel(278, 238)).a); // the closed (5, 4)

        // A second call replaces the value of a key it names and keeps the others.
        fog.setfogData("{\"data\":[{\"k\":\"468\",\"v\":0}]}");
        fog.resetFogOfWar("1,2,3,4");
        fog.refresh(3, 4);
        Assert.Equal(255, ((Color32)texture.GetPixel(270, 238)).a);
        Assert.Equal(0, ((Color32)texture.GetPixel(274, 238)).a);

        fog.enabled = false;
        fog.enabled = true;
        Assert.Single(layer.GetComponents<FogOfWar>());
    }

    [Fact]
    public void ThumbnailAndCountReadTheSameData()
    {
        // (2, 31) is bit 63 of the key that also holds (2, 4), so that value is negative.
        var json = MistJson(2, 4, 2, 31, 6, 0, 3, 5);
        Assert.Contains("-", json);
        var thumb = new GameObject("Thumb", typeof(RectTransform), typeof(Image)).AddComponent<CreateThumbMist>();

        Assert.Equal(2, thumb.create(json, 16, 16));
        Assert.Equal(4, WorldUtil.GetOpenedMistCount(json, 16, 16));

        var texture = thumb.GetComponent<Image>().sprite.texture;
        Assert.Equal(8, texture.width);
        Assert.Equal(8, texture.height);
        Assert.Equal(0, texture.GetPixel(1, 5).a);   // (2, 4)
        Assert.Equal(0, texture.GetPixel(3, 7).a);   // (6, 0), on the top row
        Assert.Equal(0.4f, texture.GetPixel(2, 5).a, 3);
    }
}
