// Shared start for the tests: a fresh world and prefs file, the host's scene builders and typed
// commands, the scripts' static state as it was when the program started, and the helpers several
// test files use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> initial;
    static readonly float frameStep = EngineHost.FrameStep;
    protected readonly StringWriter Output = new StringWriter();
    protected readonly Commands Commands;
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
        RestoreStatics();
        EngineHost.FrameStep = frameStep;
        Console.SetOut(Output);
        EngineHost.Reset();
        Scenes.RegisterAll();
        Commands = new Commands(Output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }

    /// From the first scene to the main menu, as the program starts.
    protected void StartMenu()
    {
        EngineHost.LoadFirstScene("Intro");
        EngineHost.Run(11);
    }

    /// Quits and starts again on the same prefs file.
    protected void Restart()
    {
        PlayerPrefs.Save();
        RestoreStatics();
        EngineHost.Reset();
        Scenes.RegisterAll();
        StartMenu();
    }

    protected void Run(params string[] lines) { foreach (var l in lines) Commands.Run(l); }
    protected static void Wait(float seconds) => EngineHost.Run(seconds);
    protected static GameObject Find(string name) => Commands.Find(name);
    protected static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected string Log => Output.ToString();
    protected int TimesLogged(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject[] All(string name) => EngineHost.AllObjects.Where(g => g.name == name).ToArray();

    /// Runs frames until done() holds, for at most the given seconds; whether it holds.
    protected static bool WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += EngineHost.FrameStep) EngineHost.Frame();
        return done();
    }

    /// A picture file as the engine reads it: the PNG signature and a header with its size.
    protected static string Png(int w, int h)
    {
        var b = new byte[33];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
        b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(file, b);
        return file;
    }

    static void RestoreStatics()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            var types = typeof(GamePrefs).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()
                .Where(t => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine.SocialPlatforms") || t.Namespace.StartsWith("UnityEngine.Purchasing")) || t == typeof(Social) || t == typeof(QualitySettings) || t == typeof(RenderSettings)));
            foreach (var t in types.Where(t => !t.ContainsGenericParameters))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && (!f.IsInitOnly || f.GetValue(null) is IList || f.GetValue(null) is IDictionary)) initial[f] = Copy(f.GetValue(null));
            }
        }
        foreach (var kv in initial)
        {
            if (!kv.Key.IsInitOnly) { kv.Key.SetValue(null, Copy(kv.Value)); continue; }
            // A readonly collection keeps its object: its items go back in place.
            if (kv.Key.GetValue(null) is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in (IDictionary)kv.Value) d[e.Key] = e.Value; }
            else { var l = (IList)kv.Key.GetValue(null); if (l.IsFixedSize) continue; l.Clear(); foreach (var item in (IList)kv.Value) l.Add(item); }
        }
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if ((value is IList || value is IDictionary) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
        {
            var copy = Activator.CreateInstance(value.GetType());
            if (value is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)copy)[e.Key] = e.Value;
            else foreach (var item in (IList)value) ((IList)copy).Add(item);
            return copy;
        }
        return value;
    }
}
