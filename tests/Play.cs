/*
 * Resets saved data, static script state, language, ads, the random seed and logged errors, then
 * starts a scene through the host. It also gives tests lookups by object name. Fresh returns the
 * data directory so a later call can restart on the same save.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host with fresh saved data and fresh script state.</summary>
static class Play
{
    public static string Fresh(string scene = "select1", string dataDir = null)
    {
        // Each call gets a new empty directory unless one is passed back for a restart.
        dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dataDir;
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Data.preference = new Data.CData_pref();
        Data.leveldata = new Data.CData_level();
        select.bStart = true;
        MagicElim.curLevelDir = "";
        // 999 is a marker that lets tests see whether starting a level set the stage number.
        MagicElim.curStageNumber = 999;
        MagicElim.bStartProp_Add5 = MagicElim.bStartProp_Color = MagicElim.bStartProp_Cross = false;
        UnityEngine.Advertisements.Advertisement.isInitialized = false;
        // A fixed seed keeps random choices the same on every run.
        UnityEngine.Random.InitState(7);
        Runtime.errors.Clear();
        Host.Start(scene);
        return dataDir;
    }

    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        // Returns null when no active object has this name.
        return go == null ? null : go.GetComponent<Text>().text;
    }

    public static bool Open(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Fails the test when the host finds no active button with that name.
    /// </summary>
    public static void Click(string name) { Assert.True(Host.Click(name), "no active button " + name); }

    public static void NoErrors() { Assert.Empty(Runtime.errors); }
}
