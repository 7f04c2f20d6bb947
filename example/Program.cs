// The start: does the Unity editor's part. It builds the game's scene in code and runs the stand-in
// engine's frames from the console, each line typed being one frame's input (keys in the README).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

var scene = Scene.Build();
var lines = new ConcurrentQueue<string>();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line);
    lines.Enqueue("q");
}) { IsBackground = true }.Start();
for (string shown = null; !Engine.quit; Thread.Sleep(20))
{
    lines.TryDequeue(out var line);
    scene.Frame(line);
    var view = scene.View();
    if (view != shown) Console.WriteLine(shown = view);
}

public class Scene
{
    public LevelManager level;
    public Buttons buttons;
    public Button plusOne;
    public Part[] parts;

    /// <summary>Creates the scene's objects and sets the fields that Unity's Inspector sets.</summary>
    public static Scene Build()
    {
        Engine.Reset();
        var ring = new GameObject();
        ring.AddComponent<Ring>();
        var scene = new Scene { parts = new[] { MakePart(ring, 1, 1), MakePart(ring, 2, -1) } };
        var manager = new GameObject();
        var level = scene.level = manager.AddComponent<LevelManager>();
        manager.AddComponent<Prebs>();
        manager.AddComponent<GPGS>();
        manager.AddComponent<AdvManage>();
        scene.buttons = manager.AddComponent<Buttons>();
        level.SpawnPoints = new[] { Child(null, -5).transform, Child(null, 5).transform };
        level.ball = new GameObject { tag = "ball" };
        Engine.scene.Remove(level.ball);
        level.ball.AddComponent<Ball>().colors = new[] { new Color(1, 0.2f, 0.2f), new Color(0.2f, 0.4f, 1) };
        level.ball.AddComponent<SpriteRenderer>();
        level.ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        level.StartScene = new GameObject();
        level.ScoreScene = new GameObject();
        level.ScoreScene.SetActive(false);
        level.tScore = Child(null, 0).AddComponent<Text>();
        level.tScore.gameObject.SetActive(false);
        level.tBigScore = Child(level.ScoreScene, 0).AddComponent<Text>();
        level.tMaxScore = Child(level.ScoreScene, 0).AddComponent<Text>();
        scene.plusOne = Child(level.ScoreScene, 0).AddComponent<Button>();
        Child(level.ScoreScene, 0).AddComponent<Button>(); // Play Again: its tap hands in the +1 button
        return scene;
    }

    static GameObject Child(GameObject parent, float y)
    {
        var child = new GameObject();
        child.transform.parent = parent?.transform;
        child.transform.position = new Vector3(0, y, 0);
        return child;
    }

    static Part MakePart(GameObject ring, int type, float y)
    {
        var part = Child(ring, y).AddComponent<Part>();
        part.iType = type;
        part.gameObject.AddComponent<CircleCollider2D>().radius = 0.8f;
        return part;
    }

    /// <summary>One frame, given the line typed on it (null: none): empty = tap, p, +, l, a, q = Back.</summary>
    public void Frame(string line)
    {
        bool scoreShows = level.ScoreScene.activeSelf;
        Engine.Frame(line == "", line == "q");
        if (line == "p" && scoreShows) buttons.PlayAgain(plusOne);
        if (line == "+" && scoreShows && plusOne.interactable) buttons.PlusOne(plusOne);
        if (line == "l") buttons.Leader();
        if (line == "a") buttons.Ach();
    }

    /// <summary>What a player sees: the screen, the score texts, the part facing up and the balls.</summary>
    public string View()
    {
        var view = level.ScoreScene.activeSelf
            ? $"score | round {level.tBigScore.text} best {level.tMaxScore.text}{(plusOne.interactable ? " | +1" : "")}"
            : level.StartScene.activeSelf ? "start" : "play";
        if (level.tScore.gameObject.activeSelf) view += " | score " + level.tScore.text;
        view += " | up " + parts.MaxBy(p => p.transform.position.y).iType;
        foreach (var ball in GameObject.FindGameObjectsWithTag("ball").Select(g => g.GetComponent<Ball>()))
        {
            var p = ball.transform.position;
            view += $" | ball {ball.iType} {(ball.iDirection == 1 ? "up" : "down")} ({(int)MathF.Round(p.x)},{(int)MathF.Round(p.y)})";
        }
        return view;
    }
}
