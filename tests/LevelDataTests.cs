/*
 * Checks the level data in two ways. First, the encryption scene must rewrite each level file in
 * select_stage.targets so it matches the copy kept beside the project, and each encrypted file
 * must read back as the same level as its plain JSON. Second, each level loaded into level_circle
 * must show one goal counter per picked goal.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The level files and the encryption tool: JOBS.md 19 and the data that play reads.</summary>
public class LevelDataTests
{
    [Fact]
    public void TheToolEncryptsEveryLevelAndEachReadsBackAsItsJson()
    {
        Play.Fresh("encryptlevel");
        string dir = Path.Combine(Application.streamingAssetsPath, "encryptlevel");
        // If level5.json is among the targets, reading this output below throws unless the encrypt
        // click writes it again.
        File.Delete(Path.Combine(dir, "level5.jsonenc"));
        Play.Click("encrypt");
        Play.NoErrors();
        // Climbs five folders above the streaming assets folder, then goes into
        // StreamingAssets/encryptlevel, where the expected files lie.
        string repo = Path.Combine(Application.streamingAssetsPath, "..", "..", "..", "..", "..", "StreamingAssets", "encryptlevel");
        for (int i = 0; i < select_stage.targets.Count; i++)
        {
            string level = select_stage.targets[i].dataDir;
            Assert.Equal(File.ReadAllText(Path.Combine(repo, level + "enc")), File.ReadAllText(Path.Combine(dir, level + "enc")));
            // Both reads are compared as serialized JSON, so every serialized field must agree
            // between the encrypted and the plain file.
            Data.readLevel(level, true);
            string encrypted = JsonUtility.ToJson(Data.leveldata);
            Data.readLevel(level, false);
            Assert.Equal(JsonUtility.ToJson(Data.leveldata), encrypted);
        }
    }

    [Fact]
    public void EveryLevelLoadsInPlayAndShowsTheGoalsItWasPickedFor()
    {
        Play.Fresh();
        for (int i = 0; i < select_stage.targets.Count; i++)
        {
            var goals = select_stage.targets[i].targetlist;
            MagicElim.curLevelDir = select_stage.targets[i].dataDir;
            MagicElim.curStageNumber = i;
            Runtime.Load("level_circle");
            Runtime.Frame();
            Play.NoErrors();
            var shown = Array.FindAll(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.name == "targetCount");
            Assert.Equal(goals.Count, shown.Length);
            // Counters are matched to goals by position, so they must be found in goal order;
            // stage i = 0 then shows "001".
            for (int g = 0; g < goals.Count; g++) Assert.Equal("x" + goals[g].number, shown[g].text);
            Assert.Equal(goals[0].index, Camera.main.GetComponent<level>().target[0].targetindex);
            Assert.Equal((i + 1).ToString("000"), Play.Text("stageNumber"));
        }
    }
}
