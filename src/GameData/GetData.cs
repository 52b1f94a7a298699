using System;
using System.Collections.Generic;
using UnityEngine;

public class GetData : Singleton<GetData>
{
  // One level JSON text per stage, a line each in Resources/Levels/<levelName>
  public List<string> getData(string levelName)
  {
    TextAsset levels = Resources.Load<TextAsset>("Levels/" + levelName);
    return new List<string>(levels.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
  }
}
