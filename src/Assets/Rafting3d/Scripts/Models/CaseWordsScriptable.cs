/*
 * ScriptableObject asset that holds an array of WordCase entries.
 */
using System;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
  [Serializable]
  public sealed class CaseWordsScriptable : ScriptableObject
  {
    public WordCase[] WordsCase;
  }
}
