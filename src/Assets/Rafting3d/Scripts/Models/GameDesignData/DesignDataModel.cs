/*
 * Loads the DesignDataObject asset once at construction and exposes it through the explicit
 * IDesignDataModel.Data property.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.GameDesignData
{
  public sealed class DesignDataModel : IDesignDataModel
  {
    private const string prefabDataPath = @"Assets\Rafting3d\Resources\";
    private const string prefabDataName = @"DesignDataObject.asset";
    private const string prefabDataNameNoExt = @"DesignDataObject";

    readonly DesignDataObject scritableObject;

    public DesignDataModel()
    {
      // Resources.Load takes the name without extension and returns null if no such asset is in a
      // Resources folder.
      scritableObject = Resources.Load<DesignDataObject>(prefabDataNameNoExt);
    }

    DesignDataObject IDesignDataModel.Data
    {
      get
      {
        return scritableObject;
      }
    }
  }
}
