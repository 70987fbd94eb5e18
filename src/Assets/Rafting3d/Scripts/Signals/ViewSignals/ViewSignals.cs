/*
 * Signals sent by views. The typed ones carry either a signed crystal change, which the bound
 * command refuses if the total would drop below zero, or a flag saying whether the bridge is
 * shown.
 */
using strange.extensions.signal.impl;

namespace Assets.Rafting3d.Scripts.Signals.ViewSignals
{
    public class BoatDestroyedSignal : Signal { }
    public class CrystalCollectedSignal : Signal { }
    public class SetDefaultBoatRotation : Signal { }
    public class UniversePaddingStarted : Signal { }
    public class InterstitialTimeEventSignal : Signal { }
    public class CrystallsRewardNeedToBeShown : Signal { }
    public class ViewTryChangeCrystalsCountSignal : Signal<int> { }
    public class SetBridgeShownSignal : Signal<bool> { }
}
