using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (its boot and scene builders) on a reset engine and reset static
/// state, and drives it with the example's commands. A test fails if anything logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    static GameTest()
    {
        foreach (Type type in typeof(PlaceAnswer).Assembly.GetTypes().Concat(typeof(Scenes).Assembly.GetTypes()))
            if (type != typeof(LoadDatabase) && !type.IsGenericTypeDefinition)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsLiteral) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
    }

    /// <summary>Boots with that level unlocked and those hints saved; level 0 is a first launch.</summary>
    protected static void Start(int level = 0, int hints = 0)
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, f.Value);
        if (level > 0)
        {
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Hint", hints);
        }
        Scenes.Boot();
    }

    /// <summary>Runs the commands and returns what the last one printed.</summary>
    protected static string Run(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output = Commands.Run(command);
        return output;
    }

    /// <summary>From the menu through the stage list into the level, then waits for its grid.</summary>
    protected static string OpenLevel(int level)
    {
        Run("press Menu PressPlay", "press StageSelection PressStage " + (level - 1) / 20 + "|2", "wait 2.5");
        return Run("press LevelButton" + ((level - 1) % 20 + 1) + " PressLevelButton", "wait 2.5", "show");
    }

    /// <summary>The trace over answer n (0 first) of the level, from the level's pattern.</summary>
    protected static string Answer(int level, int n)
    {
        List<LoadDatabase.Question> rows = LoadDatabase.allQuestionsList.Where(q => q.level == level.ToString()).ToList();
        List<string> answers = rows.SelectMany(q => q.answer).ToList();
        IEnumerable<string> cells = rows[0].pattern.Split(',').Skip(answers.Take(n).Sum(a => a.Length)).Take(answers[n].Length);
        return "trace " + string.Join(" ", cells.Select(c => c[0] + "," + c[1]));
    }

    /// <summary>Solves the level that is open, answer by answer.</summary>
    protected static void Solve(int level)
    {
        int answers = LoadDatabase.allQuestionsList.Where(q => q.level == level.ToString()).Sum(q => q.answer.Count);
        for (int n = 0; n < answers; n++) Run(Answer(level, n), "wait 0.5");
    }

    /// <summary>Holds the mouse down over each cell in turn, a frame apiece, without releasing.</summary>
    protected static void Hold(params string[] cells)
    {
        foreach (string cell in cells)
        {
            Input.SetMouse(true, Place.Full_Matrix_Grid[cell[0] - '0', cell[2] - '0'].transform.position);
            Engine.Frame();
        }
    }

    protected static void Release()
    {
        Input.SetMouse(false, Input.mousePosition);
        Engine.Frame();
    }

    protected static PlaceAnswer Place { get { return Commands.Find<PlaceAnswer>(); } }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.name == name);
    }

    /// <summary>A device whose dates read 12.14.2026, until the test ends.</summary>
    protected static void UseDotDates()
    {
        CultureInfo dots = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        dots.DateTimeFormat.DateSeparator = ".";
        CultureInfo.CurrentCulture = dots;
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = culture;
        Application.platform = RuntimePlatform.Android;
        Assert.True(Engine.ErrorCount == 0, string.Join("\n", Engine.Log));
    }
}
