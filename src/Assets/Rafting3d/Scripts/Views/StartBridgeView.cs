/*
 * Shows or hides the bridge object on SetBridgeShownSignal. The listener added after injection
 * passes the signal's flag straight to SetActive.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views
{
    public class StartBridgeView : View
    {
        [Inject] public SetBridgeShownSignal SetBridgeShownSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            SetBridgeShownSignal.AddListener(SetEnabledBridge);
        }

        private void SetEnabledBridge(bool toTrue)
        {
            gameObject.SetActive(toTrue);
        }
    }
}
