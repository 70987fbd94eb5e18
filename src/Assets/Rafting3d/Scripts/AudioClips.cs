/// <summary>
/// The sounds the game can ask for; PlayAudioSignal carries one of these values.
/// </summary>
public enum AudioClips
{
    ButtonTap,
    Oar1,
    Oar2,
    TakeGem,
    PersonSteps,
    BoatCrush,
    EndGame,
    FrogJump,
    NewBestScore,
    BuyHero,
    WindowBubbles,
    GameOverCircleShownSound,
    GameOverBlowEffectSound
}
