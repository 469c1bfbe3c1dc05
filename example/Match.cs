// The start: plays a match on the scene from typed shots, doing the engine's part (the clock, the contacts
// that its physics would find, the player's strokes and clicks) and no more.
//   dotnet run --project example -- [--overs N] [--target N] [--endless] [--drag X,Y] SHOT...
// A SHOT is STROKE:HIT,HIT... (STROKE is miss or a batsman animator state; each HIT is the next object met).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Match
{
    public const float step = 0.02f;
    public readonly Scene scene;
    bool adShown = true;

    public Match(Scene scene) { this.scene = scene; }

    public matchrefere Referee => scene.referee.GetComponent<matchrefere>();
    public ballingMachine Machine => scene.machine.GetComponent<ballingMachine>();
    public bool Over => scene.gameOver.activeSelf;

    public static void Main(string[] args)
    {
        Match match = new Match(new Scene());
        List<string> shots = new List<string>();
        string drag = null;
        for (int i = 0; i < args.Length; i++)
            switch (args[i])
            {
                case "--overs": match.Machine.setNumberOfOvers(int.Parse(args[++i])); break;
                case "--target": match.Referee.targetScore = int.Parse(args[++i]); break;
                case "--endless": match.Referee.endlessMode = true; break;
                case "--drag": drag = args[++i]; break;
                default: shots.Add(args[i]); break;
            }
        match.Step();
        match.scene.tutorial.GetComponent<Button>().onClick.Invoke();
        if (!match.scene.tutorial.activeSelf) Console.WriteLine("tutorial closed");
        if (drag != null)
        {
            string[] xy = drag.Split(',');
            Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
            match.scene.draggable.GetComponent<dragAsULike>().OnBeginDrag();
            Console.WriteLine("dragged to " + match.scene.draggable.transform.position);
        }
        foreach (string shot in shots)
            if (!match.Bowl(shot)) break;
        if (match.Over) Console.WriteLine(match.scene.gameOver.GetComponentInChildren<Text>().text);
    }

    // One step of the clock. The pitch meets each ball that comes down on it before the batsman, and throws it up.
    public void Step()
    {
        EngineHost.Step(step);
        foreach (GameObject ball in GameObject.FindGameObjectsWithTag("ball").Concat(GameObject.FindGameObjectsWithTag("dummyBall")))
        {
            Rigidbody body = ball.GetComponent<Rigidbody>();
            if (ball.transform.position.y > 0 || body.velocity.y >= 0 || ball.transform.position.z < 1) continue;
            EngineHost.Collide(ball, GameObject.Find("pitch"));
            body.velocity = new Vector3(body.velocity.x, -0.6f * body.velocity.y, body.velocity.z);
        }
        if (adShown && !scene.adPanel.activeSelf) Console.WriteLine("ad panel closed");
        adShown = scene.adPanel.activeSelf;
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++) Step();
    }

    // Bowls the next ball and plays the shot on it, each HIT a fifth of a second after the one before; false once the match is over.
    public bool Bowl(string shot)
    {
        string[] parts = shot.Split(':');
        GameObject ball = null;
        while (!Over && !ball)
        {
            Step();
            if (scene.overview.activeSelf) Break();
            ball = GameObject.FindGameObjectsWithTag("ball").FirstOrDefault();
        }
        if (!ball) return false;
        while (ball && ball.activeSelf && ball.transform.position.z > 3) Step();
        if (parts[0] != "miss") scene.batsman.GetComponent<Animator>().Play(parts[0]);
        while (ball && ball.activeSelf && ball.transform.position.z > 0.5f) Step();
        if (parts[0] != "miss" && ball) EngineHost.Collide(ball, scene.bat);
        foreach (string hit in parts.Length > 1 ? parts[1].Split(',') : new string[0])
        {
            Wait(0.2f);
            if (!ball || !ball.activeSelf) break;
            EngineHost.Collide(ball, hit == "stumps" ? Scene.Get<GameObject>(Machine, "battingEnd") : GameObject.Find(hit));
            if (hit == "ground") ball.GetComponent<Rigidbody>().isKinematic = true;
        }
        while (ball) Step();
        Console.WriteLine($"ball {Scene.Get<Text>(Machine, "ballsText").text} score {Referee.score} wickets {Referee.remainingWickets()}");
        return !Over;
    }

    // Prints the end-of-over overview, then closes it as its close button would.
    public void Break()
    {
        Transform panel = scene.overview.transform;
        Console.WriteLine(string.Join(" | ", new[] { "runrate", "reqRunRate", "wicketsRemaining" }.Select(n => panel.Find(n).GetComponent<Text>().text)));
        if (panel.Find("graph").gameObject.activeSelf)
            Console.WriteLine("graph " + string.Join(" ", panel.Find("graph").gameObject.GetComponentsInChildren<RectTransform>().Select(r => r.sizeDelta.y)));
        Machine.CloseOverView();
    }
}
