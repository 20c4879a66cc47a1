using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with empty PlayerPrefs and normal time, loads the host's scenes through the
/// stand-in's SceneManager, plays frames and runs the host's commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scenes.register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
    }

    protected static void open(params string[] scenes)
    {
        foreach (string scene in scenes)
        {
            SceneManager.LoadScene(scene);
            Engine.Play(0f);
        }
    }

    protected static string run(string command) => Program.run(command);

    protected static GameObject find(string name) => Engine.Find(name);

    protected static T get<T>(string name) where T : class => Engine.Find(name).GetComponent<T>();

    protected static bool shown(string name) => Engine.Find(name).activeSelf;

    /// <summary>What the commands print to the log, ads and URLs among it.</summary>
    protected static string log(params string[] commands)
    {
        TextWriter console = System.Console.Out;
        StringWriter written = new StringWriter();
        System.Console.SetOut(written);
        foreach (string command in commands)
            run(command);
        System.Console.SetOut(console);
        return written.ToString();
    }
}
