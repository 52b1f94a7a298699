/*
 * Keeps one persistent LevelData for the session: the first instance's Awake loads it from
 * Data.txt under persistentDataPath when that file exists, else from the bundled Resources asset,
 * and SaveData writes it back as JSON.
 */
using System.IO;
using UnityEngine;

public class LevelDataHandler : MonoBehaviour
{
  public static LevelDataHandler Instance;
  public LevelData levelData;
  void Awake()
  {
    // Later instances leave Instance and their own levelData unchanged.
    if (Instance == null)
    {
      Instance = this;
      DontDestroyOnLoad(this.gameObject);
      levelData = LoadData();
    }
  }

  public void SaveData()
  {
    string jsonData = JsonUtility.ToJson(levelData);
    File.WriteAllText(Application.persistentDataPath + Path.DirectorySeparatorChar + "Data.txt", jsonData);
  }

  LevelData LoadData()
  {
    LevelData loadedData = null;
    if (File.Exists(Application.persistentDataPath + Path.DirectorySeparatorChar + "Data.txt"))
    {
      loadedData = ScriptableObject.CreateInstance<LevelData>();
      JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.persistentDataPath + Path.DirectorySeparatorChar + "Data.txt"), loadedData);
    }
    else
    {
      loadedData = Resources.Load<LevelData>("LevelData/LevelData");   /////////// loading main data if no saved data is available;
    }
    return loadedData;
  }
  
}
