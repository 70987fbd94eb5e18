/*
 * Turns a remove-ads press into a NoAdds purchase, which InAppPurchaseCommand handles through
 * InnAppPurchaseInvokeSignal.
 */
using strange.extensions.command.impl;
using UISignals;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class RemoveAdsCommand : Command
    {
        [Inject]
        public InnAppPurchaseInvokeSignal InnAppPurchaseInvokeSignal { get; set; }

        public override void Execute()
        {
            InnAppPurchaseInvokeSignal.Dispatch(InAppType.NoAdds);
        }
    }
}
