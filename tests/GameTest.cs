// Shared start for the tests: a fresh world and prefs file, the host's scene builders and typed
// commands, and the scripts' static state as it was when the program started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> initial;
    protected readonly StringWriter Output = new StringWriter();
    protected readonly Commands Commands;
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
        RestoreStatics();
        Console.SetOut(Output);
        EngineHost.Reset(true);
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
        EngineHost.Reset(true);
        Scenes.RegisterAll();
        StartMenu();
    }

    protected void Run(params string[] lines) { foreach (var l in lines) Commands.Run(l); }
    protected static void Wait(float seconds) => EngineHost.Run(seconds);
    protected static GameObject Find(string name) => Commands.Find(name);
    protected static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected string Log => Output.ToString();

    static void RestoreStatics()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            var types = typeof(GamePrefs).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()
                .Where(t => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine.SocialPlatforms") || t.Namespace.StartsWith("UnityEngine.Purchasing")) || t == typeof(Social)));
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
