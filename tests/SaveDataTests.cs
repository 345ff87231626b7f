/*
 * Tests how SaveDataController saves and loads its file. Menu resets the engine and points
 * persistentDataPath at the given folder. It then registers a MainMenu that holds only a
 * SaveDataController, starts the game, steps once and returns the static instance. Calling Menu
 * twice on the same folder gives a new controller, which can only know the first one's saves by
 * reading performance.dat. The second test writes that file with BinaryFormatter holding a
 * List<string> instead of records.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    /// <summary>
    /// The load happens during the single step, so the returned instance has already read the file.
    /// </summary>
    static SaveDataController Menu(string data)
    {
        Engine.Reset();
        Application.persistentDataPath = data;
        Engine.RegisterScene("MainMenu", () => new GameObject("SaveData").AddComponent<SaveDataController>());
        Engine.StartGame();
        Engine.Step();
        return SaveDataController.instance;
    }

    [Fact]
    public void SavesTheBestOfEachValueAndLoadsItInTheMenu()
    {
        string data = Play.NewData();
        SaveDataController first = Menu(data);
        first.Save(new SaveDataModel("GlorMorn", "Normal", 0.9f, 50000, 120));
        // The second save has a lower rank but a higher score and combo; the reloaded record keeps
        // 0.9, 52000 and 130.
        first.Save(new SaveDataModel("GlorMorn", "Normal", 0.8f, 52000, 130));

        SaveDataController fresh = Menu(data);
        // Because the instance is a new one, the values below came from disk.
        Assert.NotSame(first, fresh);
        // Records are keyed by song and difficulty joined with a colon, and the Single assert
        // shows the two saves merged into one entry.
        var record = (SaveDataModel)fresh.saveDataHashList["GlorMorn:Normal"];
        Assert.Equal(0.9f, record.rank);
        Assert.Equal(52000, record.score);
        Assert.Equal(130, record.maxCombo);
        Assert.Single(fresh.saveDataList);
    }

    [Fact]
    public void RefusesASaveFileHoldingAnotherType()
    {
        string data = Play.NewData();
        using (FileStream f = File.Create(Path.Combine(data, "performance.dat")))
            new BinaryFormatter().Serialize(f, new List<string> { "not a record" });
        Engine.Reset();
        Application.persistentDataPath = data;
        Engine.RegisterScene("MainMenu", () => new GameObject("SaveData").AddComponent<SaveDataController>());
        Engine.StartGame();
        // The file is read during the step, so the type mismatch surfaces there as a
        // SerializationException.
        Assert.Throws<SerializationException>(() => Engine.Step());
        // The file was let go: it opens for sole use again.
        File.Open(Path.Combine(data, "performance.dat"), FileMode.Open).Close();
    }
}
