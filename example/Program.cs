// The start: plays the engine's part for the game's boot scene and nothing more. It builds the scene
// as the engine would load it, lets VersionCheck start the game, runs frames and prints the log.
// Usage: dotnet run --project example [persistentDataPath] [streamingAssetsPath]
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class BootScene
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            EngineHost.PersistentDataPath = args[0];
        }
        if (args.Length > 1)
        {
            EngineHost.StreamingAssetsPath = args[1];
        }
        Debug.Log("Boot scene: persistent data at " + Application.persistentDataPath + ", streaming assets at " + Application.streamingAssetsPath);
        var game = Build();
        EngineHost.RunFrames(60, 1 / 30f);
        Debug.Log("Game object scripts: " + string.Join(", ", System.Array.ConvertAll(game.GetComponents<MonoBehaviour>(), c => c.GetType().Name)));
        Debug.Log("Loading panel: " + GameObject.Find("LoadingPanel").transform.Find("stateLbl").GetComponent<Text>().text);
    }

    /// <summary>
    /// The boot scene: a main camera, the LoadingPanel canvas, and the Game object that VersionCheck
    /// starts from. Returns the Game object.
    /// </summary>
    public static GameObject Build()
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";

        var panel = new GameObject("LoadingPanel", typeof(RectTransform), typeof(Canvas));
        Child(panel, "stateLbl", typeof(Text));
        Child(panel, "speedLbl", typeof(Text));
        var loading = Child(panel, "Loading");
        var mask = Child(loading, "Mask");
        var bar = Child(mask, "Bar");
        ((RectTransform)bar.transform).sizeDelta = new Vector2(600, 20);
        loading.AddComponent<ProgressBar>();
        Child(panel, "btnRetry", typeof(Button));
        Child(panel, "EventSystem", typeof(EventSystem));

        var game = new GameObject("Game", typeof(AudioSource), typeof(AudioSource));
        game.AddComponent<VersionCheck>();
        return game;
    }

    private static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var types = new System.Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        var child = new GameObject(name, types);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
