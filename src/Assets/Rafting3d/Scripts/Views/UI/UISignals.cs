/*
 * Signals sent from the UI, along with the enums some of them carry. GameContext binds most of
 * these signals to commands, and a Signal<T> hands its value to the command it triggers.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.signal.impl;

namespace UISignals
{
    /// <summary>Crystal packs first, in the shop's order (the shop casts its item index).</summary>
    public enum InAppType
    {
        /// <summary>
        /// The order of these values matters, because InAppPurchaseCommand indexes its crystal pack
        /// table by this value; CrystalsPack3, which is 2, gives 1500 crystals. Adding a value
        /// before NoAdds would shift which pack each index pays out.
        /// </summary>
        CrystalsPack1,
        CrystalsPack2,
        CrystalsPack3,
        CrystalsPack4,
        /// <summary>
        /// The product id is built from this value's name, not its number, appended after the store
        /// prefix.
        /// </summary>
        NoAdds,
        RestoreNoAdds
    }

    public enum ViralType
    {
        Facebook,
        Twitter
    }

    public class PlayAudioSignal : Signal<AudioClips> { }
    public class ChangeUIStateSignal : Signal<UIStateType> { }
    public class PauseSignal : Signal<bool> { }
    public class InnAppPurchaseInvokeSignal : Signal<InAppType> { }
    public class OpenViralLinkSignal : Signal<ViralType> { }

    public class PreviousUISignal : Signal { }
    public class TurnBoatSignal : Signal { }
    public class GoToMenuSignal : Signal { }
    public class RestartGameSignal : Signal { }
    public class SoundTurnSignal : Signal { }
    public class RestorePurchasesSignal : Signal { }
    public class OpenRateUsSignal : Signal { }
    public class OpenRankSignal : Signal { }
    public class OpenAchievementsSignal : Signal { }
    public class StartGameSignal : Signal { }
    public class PressedRewardedVideoSignal : Signal { }
    public class OpenShareSignal : Signal { }
    public class RemoveAdsSignal : Signal { }
    public class CompleteMissionShownSignal : Signal { }
    public class VideoRewardReceivedSignal : Signal { }
}
