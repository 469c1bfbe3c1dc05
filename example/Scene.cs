// The game's scene, built in code as the engine would load it: the objects, names, tags and serialized
// fields that the scripts expect. Art is left out: every object is a blank placeholder.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class Scene
{
    public readonly GameObject referee, camera, machine, bowler, bat, batsman, sound, audience, overview, gameOver,
        tutorial, cloud, draggable, adPanel;
    public readonly GameObject[] audienceGroups;

    public Scene()
    {
        // The GameObject constructor adds each new object to the engine's scene list, so the clear
        // must come first; building a second Scene empties the first one's objects, timers and
        // clock.
        EngineHost.Clear();
        // Camera.main looks for the "MainCamera" tag, so this tag is how the scripts find this
        // camera.
        camera = Make("Main Camera", new Vector3(0, 2, -6), "MainCamera");
        camera.AddComponent<Camera>();

        batsman = Make("batsman", new Vector3(0, 0, 0));
        batsman.AddComponent<Animator>();
        bat = Make("bat", new Vector3(0.5f, 1, 0), parent: batsman);
        sound = Make("SoundManager", Vector3.up);
        // Set takes name and value pairs, so this gives audioManager three clips, each named after
        // the field it fills.
        Set(sound.AddComponent<audioManager>(), "peopleCheer", new AudioClip("peopleCheer"), "hitBallOnStump",
            new AudioClip("hitBallOnStump"), "ballHitOnBat", new AudioClip("ballHitOnBat"));
        Set(bat.AddComponent<batScript>(), "SoundManager", sound);

        audience = Make("audience", new Vector3(0, 5, 60));
        // Four groups, audienceGroup1 to audienceGroup4, at x 10, 20, 30 and 40 under the audience
        // object; the array keeps that order for audienceTrigger.
        audienceGroups = Enumerable.Range(1, 4).Select(i => Make("audienceGroup" + i, new Vector3(i * 10, 5, 60), parent: audience)).ToArray();
        foreach (GameObject group in audienceGroups) group.AddComponent<Animator>();
        Set(audience.AddComponent<audienceTrigger>(), "audience_group", audienceGroups);

        // Match.Step finds this object by the name "pitch", and a shot's HIT names an object found
        // by name, so "ground", "base", "boundary" and "fourLIne" can be typed as hits just as
        // they are spelled here.
        Make("pitch", new Vector3(0, 0, 10));
        Make("ground", Vector3.up * -0.1f);
        Make("base", new Vector3(0, 0, -3));
        Make("boundary", new Vector3(0, 0, 70), "boundary");
        Make("fourLIne", new Vector3(0, 0, 65), "fourLIne");

        // Prefab takes these out of the scene list, so GameObject.Find and tag searches never
        // return them; only copies made from them join the scene.
        GameObject marker = EngineHost.Prefab(Make("marker"));
        GameObject skyHit = EngineHost.Prefab(Make("skyHit"));
        GameObject ball = Make("ball", tag: "ball");
        Set(ball.AddComponent<ballScript>(), "ballPosition", marker, "skyHitEffect", skyHit);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<TrailRenderer>().time = 0;
        // The ball template leaves the scene here, so FindGameObjectsWithTag("ball") in Match.Bowl
        // sees only the copies that are bowled.
        EngineHost.Prefab(ball);

        machine = Make("ballingMachine", new Vector3(0, 1.5f, 20));
        bowler = Make("bowler", new Vector3(0, 0, 21));
        bowler.AddComponent<Animator>();
        GameObject ballsText = Make("balls");
        adPanel = Make("adPanel");
        // The stub VideoPlayer advances by deltaTime only while adPanel is active, so it ends
        // after 3 seconds, 150 steps of 0.02.
        adPanel.AddComponent<VideoPlayer>().length = 3;
        overview = Make("overview");
        // Match.Break reads these three Texts by name through panel.Find, so the names must stay
        // as they are.
        foreach (string name in new[] { "runrate", "reqRunRate", "wicketsRemaining" })
            Make(name, parent: overview).AddComponent<Text>();
        GameObject graph = Make("graph", parent: overview), bars = Make("bars", parent: graph);
        for (int i = 1; i <= 5; i++)
        {
            GameObject bar = Make("bar" + i, parent: bars);
            bar.AddComponent<Image>();
            // Match.Break prints the sizeDelta.y of every RectTransform under graph, one per bar,
            // so five values.
            bar.AddComponent<RectTransform>();
            Make("label", parent: bar).AddComponent<Text>();
        }
        Set(graph.AddComponent<graphPlotter>(), "parent", bars);
        // While overview is inactive, it and its children are left out of Active, so no Find, tag
        // search or Update reaches them.
        overview.SetActive(false);
        // Each Instantiate copies a prefab into the scene and wakes it at once; the batting-end
        // copy is the object a "stumps" hit collides with, read back by Match through Scene.Get.
        GameObject stumpPrefab = Stumps(new Vector3(0, 0, -0.5f)), ballingSideStumpPrefab = Stumps(new Vector3(0, 0, 21));
        Set(machine.AddComponent<ballingMachine>(), "ball", ball, "overTheWicketSide", Make("overTheWicket", new Vector3(-1, 1.5f, 20)).transform,
            "aroundTheWicket", Make("aroundTheWicket", new Vector3(1, 1.5f, 20)).transform,
            "battingEnd", Object.Instantiate(stumpPrefab), "stumpPrefab", stumpPrefab,
            "ballingEnd", Object.Instantiate(ballingSideStumpPrefab), "ballingSideStumpPrefab", ballingSideStumpPrefab,
            "bowlerAnimator", bowler.GetComponent<Animator>(), "ballsText", ballsText.AddComponent<Text>(),
            "adPanel", adPanel, "overviewOfTheGame", overview);

        referee = Make("MatchReferee");
        gameOver = Make("gameOverPanel");
        Make("result", parent: gameOver).AddComponent<Text>();
        gameOver.SetActive(false);
        // These fields are written before the first step, so Start, which only runs on
        // EngineHost.Step, already sees 3 wickets in place of the field's default of 10, and any
        // --target or --endless set in Match.Main.
        Set(referee.AddComponent<matchrefere>(), "SoundManager", sound, "audience", audience, "bat", bat, "bowlingMachine", machine,
            "scoreText", Make("score").AddComponent<Text>(), "gameOverPanel", gameOver, "numberOfWickets", 3);

        tutorial = Make("tutorial");
        tutorial.AddComponent<Button>();
        tutorial.AddComponent<tutorialController>();
        cloud = Make("cloud", new Vector3(20, 30, 80));
        Set(cloud.AddComponent<cloudMovement>(), "resetPosition", new GameObject[0]);
        draggable = Make("draggable", new Vector3(0, 2, 0));
        draggable.AddComponent<dragAsULike>();
    }

    // Stumps with their two bails, kept out of the scene as a prefab; the stumps hold the bails up.
    static GameObject Stumps(Vector3 position)
    {
        GameObject stumps = Make("stumps", position);
        stumps.AddComponent<wicketManager>();
        // With gravity off and no starting velocity, the physics step leaves each bail where it is
        // until a script moves it.
        for (int i = 0; i < 2; i++) Make("bail", position + Vector3.up * 0.7f, "bail", stumps).AddComponent<Rigidbody>().useGravity = false;
        // Prefab walks the children, so the two bails leave the scene along with the stumps.
        return EngineHost.Prefab(stumps);
    }

    static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", GameObject parent = null)
    {
        // Untagged is also the GameObject default, so leaving out the tag changes nothing.
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    // Sets serialized fields, as the engine does from the scene file: pairs of a field's name and its value.
    public static void Set(object script, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            script.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, pairs[i + 1]);
    }

    /// <summary>
    /// NonPublic lets Match read private serialized fields, such as the machine's battingEnd and
    /// ballsText.
    /// </summary>
    public static T Get<T>(object script, string field) =>
        (T)script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
}
