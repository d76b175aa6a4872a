// The host: does Unity's part for the game. It runs frames at the frame step in real time and reads
// commands on stdin, one a frame (a line starting with # is a comment):
//   run SECONDS                 let the game run that long before the next command
//   call TYPE.METHOD [ARG...]   call a UI event handler on the active component of that type
//                               (TYPE#N: the Nth of several, from 0 in hierarchy order; else the last)
//   down TYPE X / up TYPE X     pointer down/up on a touch panel of that type at screen x
//   tap X Y                     a tap (touch and mouse) at a screen point
//   esc                         the Escape (back) key
//   pause 1|0                   the app goes to the background (1) or comes back (0)
//   screen                      print the texts on screen and the open windows
//   quit                        send OnApplicationQuit and stop (so does the end of the input)
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using NLib;
using UnityEngine;

PlayerPrefs.filePath = Path.Combine(Environment.CurrentDirectory, "save.json");
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = System.Console.ReadLine()) != null) lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

// Made first, so its Update hands the UI events over before the game's Updates, as Unity's does.
new GameObject("EventSystem").AddComponent<EventDispatcher>();
new GameObject("GameMain").AddComponent<GameMain>();

var clock = Stopwatch.StartNew();
long frame = 0, waitUntil = 0;
Action release = null;
while (true)
{
    release?.Invoke();
    release = null;
    if (frame >= waitUntil && lines.TryTake(out var command))
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0 && words[0] == "quit") break;
        try
        {
            switch (words.Length > 0 && !words[0].StartsWith("#") ? words[0] : "")
            {
                case "":
                    break;
                case "run":
                    waitUntil = frame + (long)(float.Parse(words[1]) / EngineLoop.frameStep);
                    break;
                case "call":
                    var dot = words[1].LastIndexOf('.');
                    EventDispatcher.send(words[1].Substring(0, dot), words[1].Substring(dot + 1), words.Skip(2).ToArray());
                    break;
                case "down":
                case "up":
                    Input.SetMousePosition(new Vector3(float.Parse(words[2]), Screen.height * 0.5f, 0f));
                    Input.SetMouseButton(0, words[0] == "down");
                    EventDispatcher.send(words[1], words[0] == "down" ? "onPointerDown" : "onPointerUp", new string[0]);
                    break;
                case "tap":
                    Input.SetMousePosition(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f));
                    Input.SetMouseButton(0, true);
                    release = () => Input.SetMouseButton(0, false);
                    break;
                case "esc":
                    Input.SetKey(KeyCode.Escape, true);
                    release = () => Input.SetKey(KeyCode.Escape, false);
                    break;
                case "pause":
                    EngineLoop.SetPaused(words[1] == "1");
                    break;
                case "screen":
                    System.Console.Write(EngineLoop.DescribeScreen());
                    System.Console.WriteLine("windows: " + string.Join(", ", MonoSingleton<GameUIManager>.instance.getWindowNames()));
                    break;
                default:
                    System.Console.WriteLine("unknown command: " + command);
                    break;
            }
        }
        catch (Exception e)
        {
            System.Console.WriteLine("cannot do '" + command + "': " + e.Message);
        }
    }
    else if (frame >= waitUntil && lines.IsCompleted) break;

    EngineLoop.Step();
    frame++;
    var ahead = (long)(frame * EngineLoop.frameStep * 1000) - clock.ElapsedMilliseconds;
    if (ahead > 0) Thread.Sleep((int)ahead);
}
Application.Quit();

/// <summary>
/// Calls a UI event handler from inside the frame, the way Unity's event system calls a listener.
/// </summary>
class EventDispatcher : MonoBehaviour
{
    static Action s_pending;

    /// <summary>Finds the active component of that type under the UI canvas (the topmost of several, or TYPE#N the Nth from the top of the hierarchy) and calls the method with the arguments.</summary>
    public static void send(string typeName, string methodName, string[] args)
    {
        s_pending = () =>
        {
            try
            {
                var nameAndIndex = typeName.Split('#');
                var all = MonoSingleton<GameUIManager>.instance.getCanvas().GetComponentsInChildren<MonoBehaviour>().Where(b => b.GetType().Name == nameAndIndex[0]).ToList();
                var target = nameAndIndex.Length > 1 ? all[int.Parse(nameAndIndex[1])] : all.Last();
                var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                method.Invoke(target, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
            }
            catch (Exception e)
            {
                System.Console.WriteLine("cannot call " + typeName + "." + methodName + ": " + (e.InnerException ?? e).Message);
            }
        };
    }

    void Update()
    {
        var pending = s_pending;
        s_pending = null;
        pending?.Invoke();
    }
}
