/*
 * Keeps editor-side prefab records in a ScriptableObject asset: a list of PrefabFileData entries,
 * each pairing a prefab's GUID, path and asset link with its instance, materials and mesh
 * renderers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.EditorScripts
{
  [Serializable]
  public class PrefabDataOptimizerObject : ScriptableObject
  {
    public List<PrefabFileData> PrefabDataObjects = new List<PrefabFileData>();
  }

  /// <summary>
  /// Prefab data for optimization
  /// </summary>
  [Serializable]
  public class PrefabFileData
  {
    public string GUID;
    public string filePath;
    public UnityEngine.Object fileLink;
    public GameObject instancedGameObject;
    
    public List<Material> Materials = new List<Material>();
    public List<MeshRenderer> MeshRenderers = new List<MeshRenderer>();
  }
}
