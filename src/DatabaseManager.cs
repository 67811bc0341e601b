/*
 * Each key is one file, key.json, under persistentDataPath/Database. A read returns null when that
 * file is absent. A write creates the folder if needed and overwrites the file. Drop deletes the
 * folder with every table in it.
 */
using System.IO;
using UnityEngine;

// Tables kept as JSON files in a folder of the save.
public class DatabaseManager : SingletonData<DatabaseManager>
{
    private string folder
    {
        get { return Path.Combine(Application.persistentDataPath, "Database"); }
    }

    public T GetValueByDeserialize<T>(string key) where T : class
    {
        string path = Path.Combine(folder, key + ".json");
        if (!File.Exists(path))
        {
            return null;
        }
        return JsonParse.DeserializeObject<T>(File.ReadAllText(path));
    }

    public void SetValueBySerialize(string key, object value)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, key + ".json"), JsonParse.SerializeObject(value));
    }

    public void Drop()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }
}
