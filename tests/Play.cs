/*
 * Drives the example host for the tests. Start clears the static state that outlives a scene (the
 * chosen weapon, the camera zoom and the saved build layouts), sends the engine's output to a new
 * log, starts the named scene and types the commands. Do types further commands, and the lookups
 * read the live scene by object name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host as a fresh player would and types its commands; returns what it printed.</summary>
static class Play
{
    static StringWriter log;

    public static string Start(string scene, params string[] commands)
    {
        GameData.weapon = null;
        GameData.cameraZoom = 0f;
        Build.stackA = Build.pyramidA = Build.wallA = Build.houseA = Build.houseB = null;
        Build.towerA = Build.towerB = Build.castleA = Build.castleB = Build.charthouseA = null;
        Engine.Output = log = new StringWriter();
        Host.Start(scene);
        return Do(commands);
    }

    /// <summary>Types more commands; returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        // Only the text printed after this point is returned, so each call reports just what its
        // own commands produced.
        int from = log.ToString().Length;
        foreach (string command in commands) Host.Command(command);
        return log.ToString().Substring(from);
    }

    public static int Count(string name) { return Engine.SceneObjects.Count(o => o.name == name); }
    public static GameObject Find(string name) { return Engine.FindAny(name); }
    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    public static Transform At(string name) { return Find(name).transform; }
}
