/*
 * Tests SaveManager in both formats: a binary file in the saves folder under the data path, and a
 * PlayerPrefs key. It also covers saving one chosen object, PersistData's JSON form, and how
 * PersistDataUtility picks savables by format and id. Each load of a missing slot is expected to
 * log the missing file or key and leave current values untouched.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    [Fact]
    public void SaveAndLoadBinary()
    {
        Build<SaveManager>("SaveManager");
        var crate = Build<ExampleSavingScript>("Crate");
        var menu = Build<ExampleMenuScript>("Menu");
        menu.fileName = "slot";
        Engine.Tick(0.02f);

        crate.transform.position = new Vector3(1f, 2f, 3f);
        // The save is written to slot.sav in the saves folder and read back over the moved crate.
        menu.Save();
        crate.transform.position = new Vector3();
        menu.Load();

        Assert.True(File.Exists(Path.Combine(dataPath, "saves", "slot.sav")));
        Assert.Equal(new Vector3(1f, 2f, 3f), crate.transform.position);

        crate.transform.position = new Vector3(4f, 0f, 0f);
        menu.fileName = "missing";
        menu.Load();
        // The missing file is logged by its full path, and the crate keeps its current position.
        Assert.Contains("'" + dataPath + "/saves/missing.sav' not found", log.ToString());
        Assert.Equal(new Vector3(4f, 0f, 0f), crate.transform.position);
    }

    [Fact]
    public void SaveAndLoadThroughPlayerPrefs()
    {
        var manager = Build<SaveManager>("SaveManager");
        var mouse = Build<MouseSpeedSettingSaver>("Mouse");
        Engine.Tick(0.02f);

        mouse.SetSpeed(80f);
        // The PlayerPrefs entry is stored as JSON under the saver's id mouseSpeedSetting.
        manager.Save("prefs");
        mouse.SetSpeed(10f);
        manager.Load("prefs");

        Assert.Equal(80f, mouse.Speed);
        Assert.Equal(new[] { "prefs" }, manager.GetLoadFiles(SaveFormat.PlayerPrefs));
        Assert.Contains("\"mouseSpeedSetting\"", PlayerPrefs.GetString("prefs"));

        mouse.SetSpeed(10f);
        manager.Load("missing");
        // A missing key is logged and the current speed of 10 is kept.
        Assert.Contains("Key 'missing' not found", log.ToString());
        Assert.Equal(10f, mouse.Speed);
    }

    [Fact]
    public void SaveOneObject()
    {
        Build<SaveManager>("SaveManager");
        var target = Build<ExampleSavingScript>("Target");
        var other = Build<ExampleSavingScript>("Other");
        var saver = Build<SaveSpecificObject>("Saver", "saveTarget", target.gameObject, "saveName", "one");
        Engine.Tick(0.02f);

        target.transform.position = new Vector3(5f, 0f, 0f);
        other.transform.position = new Vector3(7f, 0f, 0f);
        // Only the target is saved, so loading restores it to 5 while the other object stays at 0.
        saver.Save();
        target.transform.position = other.transform.position = new Vector3();
        saver.Load();

        Assert.Equal(5f, target.transform.position.x);
        Assert.Equal(0f, other.transform.position.x);
    }

    [Fact]
    public void PersistData_JsonRoundTripKeepsEveryKind_AndIgnoresJsonWithoutThem()
    {
        var data = new PersistData();
        data.SetString("s", "text");
        data.SetInt("i", 3);
        data.SetFloat("f", 1.5f);
        data.SetBool("b", true);

        var copy = new PersistData();
        // Every kind survives the JSON round trip. Keys stay tied to their own kind, so s is not
        // an int key.
        copy.FromJson(data.ToJson());
        var untouched = new PersistData();
        untouched.SetInt("kept", 1);
        // Neither JSON without the expected content nor null changes data already held.
        untouched.FromJson("{\"other\":\"{}\"}");
        untouched.FromJson("null");

        Assert.Equal(("text", 3, 1.5f, true), (copy.GetString("s"), copy.GetInt("i"), copy.GetFloat("f"), copy.GetBool("b")));
        Assert.False(copy.IsIntHasKey("s"));
        Assert.Equal(1, untouched.GetInt("kept"));
    }

    [Fact]
    public void Savables_ArePickedByFormat_AndLoadedOnlyUnderTheirId()
    {
        var mouse = Build<MouseSpeedSettingSaver>("Mouse");
        var crate = Build<ExampleSavingScript>("Crate");
        var savables = new ISaveable[] { mouse, crate };

        // Only the mouse saver belongs to the PlayerPrefs format; the crate is picked for Binary
        // under the id Crateexample.
        var prefs = PersistDataUtility.CreatePersistData(savables, SaveFormat.PlayerPrefs);
        var other = new PersistData();
        other.SetFloat("mouseSpeed", 5f);
        // Data under another id, or no data at all, is not loaded, so the mouse speed stays at 50
        // and the 5 is not applied.
        PersistDataUtility.LoadPersistData(savables, new Dictionary<string, PersistData> { { "someoneElse", other } }, SaveFormat.PlayerPrefs);
        PersistDataUtility.LoadPersistData(savables, null, SaveFormat.PlayerPrefs);

        Assert.Equal(new[] { "mouseSpeedSetting" }, prefs.Keys);
        Assert.Equal(new[] { "Crateexample" }, PersistDataUtility.CreatePersistData(savables, SaveFormat.Binary).Keys);
        Assert.Equal(50f, mouse.Speed);
    }
}
