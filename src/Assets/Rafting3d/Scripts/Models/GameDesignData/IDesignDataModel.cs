/*
 * Gives access to the loaded design data, such as the interstitial skip limit.
 */
namespace Assets.Rafting3d.Scripts.Models.GameDesignData
{
    public interface IDesignDataModel
    {
        DesignDataObject Data { get; }
    }
}
