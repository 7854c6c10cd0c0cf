using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Writes and reads save data as JSON files under the player's data folder.
/// </summary>
public class SaveController
{
    public static string gamePropertiesFilename = "gameProperties.json";

    public static string gameSavePath
    {
        get { return Application.persistentDataPath; }
    }

    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public void SaveData<T>(T data, string filename, string path)
    {
        Directory.CreateDirectory(path);
        File.WriteAllText(Path.Combine(path, filename), JsonSerializer.Serialize(data, options));
    }

    /// <summary>
    /// The saved data, or the type's default (null for a class) when there is no file yet.
    /// </summary>
    public T LoadData<T>(string filename, string path)
    {
        string file = Path.Combine(path, filename);
        if (!File.Exists(file))
        {
            return default(T);
        }
        return JsonSerializer.Deserialize<T>(File.ReadAllText(file), options);
    }
}
