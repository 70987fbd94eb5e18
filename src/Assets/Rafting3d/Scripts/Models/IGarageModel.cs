/*
 * The heroes' garage: each slot is empty, locked or bought, and is paid for with crystals or with
 * completed missions.
 */
namespace Assets.Rafting3d.Scripts.Models
{
    public enum GarageItemType
    {
        Empty,
        Locked,
        Bought
    }

    public enum GarageItemBuyType
    {
        Crystals,
        Missions
    }

    public interface IGarageModel
    {
        GarageCollection GarageCollect { get; set; }

        void Buy(int id, bool withSound);

        int GetBoughtCount();

        int GetAlaliableToBuyCount(GarageItemBuyType buyType, int currentCurrencyCount);
    }
}
