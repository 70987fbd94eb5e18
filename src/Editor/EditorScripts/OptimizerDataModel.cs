/*
 * Editor-side holder for prefab optimizer data: the constructor loads the
 * PrefabDataOptimizerObject asset from Resources, and two lists hold shared materials and
 * textures.
 */
using Assets.EditorScripts;
using System.Collections.Generic;
using UnityEngine;

namespace EditorScripts
{
  /// <summary>
  /// data for prefab optimizer
  /// </summary>
  public class OptimizerDataModel
  {    
    private const string prefabDataPath = @"Assets\Resources\";
    private const string prefabDataName = @"PrefabDataObject.asset";
    private const string prefabDataNameNoExt = @"PrefabDataObject";

    public PrefabDataOptimizerObject scritableObject;

    public List<Material> CreatedSharedMaterials = new List<Material>();
    public List<Texture> CreatedSharedTextures = new List<Texture>();

    public OptimizerDataModel()
    {
      // Resources.Load returns null when no asset named PrefabDataObject is in a Resources folder.
      scritableObject = Resources.Load<PrefabDataOptimizerObject>(prefabDataNameNoExt);      
    }

    public void Clear()
    {
    }
    
    public void Save()
    {
      
    }
  }
}
