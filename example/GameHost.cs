/*
 * Drives the game from text commands and reports on it in text. Setup resets the engine and
 * registers the assets and scenes, and Start loads scene 0 and runs it for half a second. After
 * that, each Execute call turns one command line into engine input, usually followed by a single
 * Step so the game sees it on a frame, and then prints any popup not announced before. Click and
 * Call reproduce what the game's buttons do, and Show prints the loaded scene, the level state,
 * the open popups and the IMGUI menu, all through Out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the engine: registers the game's resources and scenes, loads the loader
/// scene, reads the player's commands and prints what the player would see.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// All printing in this class goes to this writer; assigning another TextWriter redirects it.
    /// </summary>
    public static TextWriter Out = Console.Out;

    /// <summary>
    /// Holds the popups already announced, so that PrintNewPopups reports each one only once.
    /// </summary>
    private static readonly HashSet<IngamePopup> printedPopups = new HashSet<IngamePopup>();

    /// <summary>
    /// A fresh engine with the game's resources and scenes; prefsPath null keeps PlayerPrefs in
    /// memory only.
    /// </summary>
    public static void Setup(string prefsPath)
    {
        // The order matters: the engine is reset before anything is registered, and assets are
        // registered before scenes because the scene builders read Assets' static fields.
        EngineHost.Reset();
        PlayerPrefs.UseFile(prefsPath);
        printedPopups.Clear();
        Assets.Register();
        SceneBuilders.Register();
    }

    /// <summary>
    /// Loads the loader scene, which starts the game, and runs until the menu is up.
    /// </summary>
    public static void Start()
    {
        EngineHost.LoadScene(0);
        // Runs half a second of game time, after which the menu should be up.
        EngineHost.Run(0.5f);
        PrintNewPopups();
    }

    /// <summary>
    /// Maps world coordinates to screen pixels for the orthographic main camera, whose half-height
    /// in world units is orthographicSize and whose half-width is that times the aspect. For a
    /// camera at (0, 0) with size 9 on a 1280 by 720 screen (aspect 16/9, half-width 16), world (0,
    /// 0) gives (640, 360) and world (16, 9) gives (1280, 720).
    /// </summary>
    private static Vector3 WorldToScreen(float x, float y)
    {
        Camera camera = Camera.main;
        float size = camera.orthographicSize;
        float aspect = (float)Screen.width / Screen.height;
        Vector3 c = camera.transform.position;
        return new Vector3(((x - c.x) / (size * aspect) + 1f) / 2f * Screen.width, ((y - c.y) / size + 1f) / 2f * Screen.height, 0f);
    }

    private static float Number(string text)
    {
        // Uses the invariant culture, so "0.5" reads as one half whatever the system locale is;
        // text that is not a number throws FormatException.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs one command line; false for quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // Splits on spaces and drops empty pieces, so repeated spaces are ignored and a blank line
        // does nothing.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // Takes everything after the command word with its inner spaces kept, so a click label can
        // hold several words.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "quit":
                // Quit returns before any popups are printed.
                return false;
            case "run":
                // Arguments are read by position from words, and each command expects its
                // arguments to be present.
                EngineHost.Run(Number(words[1]));
                break;
            case "mouse":
                EngineHost.SetMouse(WorldToScreen(Number(words[1]), Number(words[2])));
                EngineHost.Step();
                break;
            case "press":
            case "release":
                EngineHost.SetMouseButton(int.Parse(words[1]), words[0] == "press");
                EngineHost.Step();
                break;
            case "key":
                // A tap: the key is down for one step and up on the next.
                EngineHost.SetKey(Key(words[1]), true);
                EngineHost.Step();
                EngineHost.SetKey(Key(words[1]), false);
                EngineHost.Step();
                break;
            case "hold":
            case "let":
                // hold leaves the key down until a matching let.
                EngineHost.SetKey(Key(words[1]), words[0] == "hold");
                EngineHost.Step();
                break;
            case "click":
                // A missing button is reported, but a frame still passes.
                if (!Click(rest))
                {
                    Out.WriteLine("no button '" + rest + "'");
                }
                EngineHost.Step();
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                EngineHost.Step();
                break;
            case "screen":
                EngineHost.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                EngineHost.Step();
                break;
            case "show":
                // Only prints; no step is taken, so game time does not move.
                Show();
                break;
            default:
                Out.WriteLine("unknown command: " + words[0]);
                break;
        }
        PrintNewPopups();
        return true;
    }

    private static KeyCode Key(string name)
    {
        // The parse ignores case, so "space" and "Space" name the same key; an unknown name throws
        // ArgumentException.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// Presses the shown button with that label: the newest popup's first, then the level UI's
    /// (booster buttons by spell, Menu, Precision), then the IMGUI buttons.
    /// </summary>
    public static bool Click(string label)
    {
        // Walks shown from the end, so the newest popup wins when two popups show the same label.
        for (int i = IngamePopup.shown.Count - 1; i >= 0; i--)
        {
            IngamePopup popup = IngamePopup.shown[i];
            if (popup.buttons.Contains(label))
            {
                popup.Press(label);
                return true;
            }
        }
        foreach (BoosterButton button in BoosterButton.all)
        {
            // Booster buttons are matched by the name of their spell, for example "Pause".
            if (button.spell.ToString() == label)
            {
                button.OnClick();
                return true;
            }
        }
        // Menu and Precision are only offered while both a level and its UI exist.
        if (The.level != null && The.ui != null)
        {
            if (label == "Menu")
            {
                The.level.ShowMenu();
                return true;
            }
            if (label == "Precision")
            {
                The.level.TogglePrecision();
                return true;
            }
        }
        if (EngineHost.GuiButtons.Contains(label))
        {
            return EngineHost.ClickGuiButton(label);
        }
        return false;
    }

    /// <summary>
    /// The classes whose public static methods the scenes' buttons are wired to.
    /// </summary>
    private static readonly Type[] handlerTypes = { typeof(ScenesLogic), typeof(ServerLevels) };

    /// <summary>
    /// What a scene button wired to a static handler does: calls Type.Method with the given
    /// arguments (a LevelConfig parameter gets the level being played).
    /// </summary>
    private static void Call(string target, string[] args)
    {
        // The type is the text before the last dot and the method is the text after it, so "A.B"
        // looks up method B on a handler class named A. A target with no dot finds nothing.
        int dot = target.LastIndexOf('.');
        Type type = dot < 0 ? null : handlerTypes.FirstOrDefault(t => t.Name == target.Substring(0, dot));
        // Only public static methods with exactly as many parameters as there are arguments match;
        // among several such overloads the first one found is used.
        MethodInfo method = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Out.WriteLine("no such handler: " + target + " with " + args.Length + " arguments");
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        var values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            // A LevelConfig parameter always receives The.level and ignores its argument text,
            // though a word must still be given to fill the count. Enum names are parsed without
            // regard to case, and other types go through Convert.ChangeType with the invariant
            // culture.
            values[i] = p == typeof(LevelConfig) ? The.level
                : p.IsEnum ? Enum.Parse(p, args[i], true)
                : Convert.ChangeType(args[i], p, CultureInfo.InvariantCulture);
        }
        // Only exceptions thrown inside the handler arrive wrapped in TargetInvocationException
        // and are printed; an argument that fails to convert throws from the loop above instead.
        try
        {
            method.Invoke(null, values);
        }
        catch (TargetInvocationException e)
        {
            Out.WriteLine("error: " + e.InnerException.Message);
        }
    }

    private static void PrintNewPopups()
    {
        foreach (IngamePopup popup in IngamePopup.shown.ToArray())
        {
            if (printedPopups.Add(popup))
            {
                Out.WriteLine("[popup " + popup.GetType().Name + "] " + popup.text.Replace("\n", " / ")
                    + "  buttons: " + string.Join(" | ", popup.buttons));
            }
        }
        // Drops entries that now compare equal to null, so popups that are gone do not pile up in
        // the set.
        printedPopups.RemoveWhere(p => p == null);
    }

    /// <summary>
    /// Balls before the push ball, followed through prev, are counted as waiting. From the push
    /// ball on, following next, every ball that is not a meta ball is listed with its position to
    /// one decimal. With no push ball the result is "0 on path, 0 waiting: ".
    /// </summary>
    private static string Chain(ZumaPath path)
    {
        var parts = new List<string>();
        Ball ball = path.pushBall;
        int waiting = 0;
        for (Ball b = ball == null ? null : ball.prev; b != null; b = b.prev)
        {
            waiting++;
        }
        for (; ball != null; ball = ball.next)
        {
            if (!ball.metaBall)
            {
                Vector3 at = ball.transform.position;
                parts.Add(Name(ball) + string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", at.x, at.y));
            }
        }
        return parts.Count + " on path, " + waiting + " waiting: " + string.Join(" ", parts);
    }

    private static string Name(Ball ball)
    {
        // Gives the color, then the special kind in parentheses when it is not None.
        return ball.color + (ball.special != BallSpecial.None ? "(" + ball.special + ")" : string.Empty);
    }

    private static string Held(Transform slot)
    {
        // GetComponentInChildren also checks the slot itself; an empty slot prints "none".
        Ball ball = slot.GetComponentInChildren<Ball>();
        return ball == null ? "none" : Name(ball);
    }

    /// <summary>
    /// Prints the scene as a player would see it.
    /// </summary>
    public static void Show()
    {
        // The "0%" format multiplies by 100, so a loading progress of 0.5 prints as "50%". The
        // scene name comes from SceneBuilders.Names, looked up by the loaded index.
        Out.WriteLine("scene " + SceneBuilders.Names[Application.loadedLevel] + "  time " + Time.time.ToString("0.0")
            + "  timeScale " + Time.timeScale + "  camera size " + (Camera.main == null ? 0f : Camera.main.orthographicSize).ToString("0.##")
            + "  banner " + CameraHelper.bannerPixelsPercent.ToString("0.#") + "%  loading " + MainMenuUi.progress.ToString("0%"));
        Out.WriteLine("rubies " + Wealth.Get(WealthType.RUBIES) + "  lives " + Wealth.Get(WealthType.LIVES));
        LevelConfig level = The.level;
        // A level object without a cannon is not a played level (e.g. a downloaded level's data).
        if (level != null && level.cannon != null)
        {
            Out.WriteLine("level " + level.Name + (level.ArcadeMode ? " (arcade, zone " + level.ArcadeZone + ")" : string.Empty)
                + "  score " + The.gameLogic.score.GetValue() + "  energy " + The.ui.energyBar.bar.value.ToString("0.00")
                + "  shoot combo " + level.ShootCombo + "  roll combo " + level.RollCombo);
            foreach (ZumaPath path in level.paths)
            {
                Out.WriteLine("path " + path.nodes.Length + " nodes, length " + path.discreteLength.ToString("0.0") + ": " + Chain(path));
            }
            if (The.ui.paused || The.gameLogic.Paused)
            {
                Out.WriteLine("paused: the chain and the cannon wait");
            }
            if (The.ui.RandomBoosterOverlayActive())
            {
                Out.WriteLine("the Random booster overlay is up: use the Random booster (click Random) to go on");
            }
            Cannon cannon = level.cannon;
            Out.WriteLine("cannon at " + (Vector2)cannon.transform.position + " ball " + Held(cannon.shootEmitter) + " next " + Held(cannon.nextBall));
            // Each booster shows its spell and count, with "(off)" when its button is not
            // interactable.
            Out.WriteLine("boosters " + string.Join("  ", BoosterButton.all.Select(b => b.spell + " " + b.count + (b.interactable ? "" : " (off)"))));
            foreach (Coin coin in UnityEngine.Object.FindObjectsOfType<Coin>())
            {
                Out.WriteLine("coin " + coin.name + " at " + (Vector2)coin.transform.position);
            }
            if (level.activeQuest != null)
            {
                Out.WriteLine("quest: " + The.ui.GetQuestPanel().label.text);
            }
            foreach (WaterBase water in UnityEngine.Object.FindObjectsOfType<WaterBase>())
            {
                Out.WriteLine("water tile " + water.lastTile.name + " rendered by " + water.lastCamera.name);
            }
        }
        foreach (IngamePopup popup in IngamePopup.shown)
        {
            Out.WriteLine("open popup " + popup.GetType().Name + ": " + popup.text.Replace("\n", " / ") + "  buttons: " + string.Join(" | ", popup.buttons));
        }
        // The menu line is printed only when the IMGUI has buttons.
        if (EngineHost.GuiButtons.Count > 0)
        {
            Out.WriteLine("menu: " + string.Join(" | ", EngineHost.GuiLabels) + "  buttons: " + string.Join(" | ", EngineHost.GuiButtons));
        }
    }
}
