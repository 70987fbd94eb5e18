/*
 * Runs on NeedRefreshForGarageItems, which is dispatched after each completed mission. Every
 * locked hero sold for missions whose cost has been reached is bought with sound. For example, a
 * cost of 5 with 5 missions complete unlocks that hero.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.Missions;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Heroes bought by missions are bought once as many missions are complete as they cost.</summary>
    public class RefreshGarageItemsCommand : Command
    {
        [Inject]
        public IGarageModel GarageModel { get; set; }

        [Inject]
        public IMissionsDataModel MissionsDataModel { get; set; }

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            foreach (var hero in GarageModel.GarageCollect.garagePositions.Where(p => p.BuyType == GarageItemBuyType.Missions
                && p.ItemType.Value == GarageItemType.Locked && p.cost <= MissionsDataModel.MissionsCountComplete))
            {
                GarageModel.Buy(hero.id, true);
                // When several heroes unlock together, each one overwrites this value, so the last
                // hero bought is the one that stays.
                GameStateModel.NewHeroByMissionsAvaliableHashCode.Value = hero.GetHashCode();
            }
        }
    }
}
