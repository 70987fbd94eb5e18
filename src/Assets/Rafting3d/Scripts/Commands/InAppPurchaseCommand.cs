using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.command.impl;
using Store;
using UISignals;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Buys a crystal pack or no ads in the store, or restores no ads; only what the store answers paid is given.</summary>
    public class InAppPurchaseCommand : Command
    {
        /// <summary>The crystals of each pack, in the shop's order, as the shop shows them.</summary>
        private static readonly int[] CrystalPacks = { 100, 500, 1500, 10000 };

        private const string ProductIdPrefix = "com.YOUR_COMPANY.magicriver.";

        [Inject]
        public InAppType InAppType { get; set; }

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public ViewTryChangeCrystalsCountSignal ViewTryChangeCrystalsCountSignal { get; set; }

        public override void Execute()
        {
            var noAdds = ProductIdPrefix + InAppType.NoAdds;
            if (InAppType == InAppType.RestoreNoAdds)
            {
                InAppStore.RestorePurchases(products =>
                {
                    if (products.Contains(noAdds))
                        GameStateModel.NoAddsPurchsed.Value = true;
                });
                return;
            }
            InAppStore.Purchase(ProductIdPrefix + InAppType, paid =>
            {
                if (!paid)
                    return;
                if (InAppType == InAppType.NoAdds)
                    GameStateModel.NoAddsPurchsed.Value = true;
                else
                    ViewTryChangeCrystalsCountSignal.Dispatch(CrystalPacks[(int)InAppType]);
            });
        }
    }
}
