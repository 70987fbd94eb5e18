/*
 * Each state of the boat's animation responds to turns, to the start of a new game and to death.
 */
namespace Assets.Rafting3d.Scripts.Views.Player
{
    public interface IPlayerAnimationState
    {
        void Turn(bool toRight);

        void StartNewGame();

        void Death();
    }

    /// <summary>The names are the boat's animation clips.</summary>
    public enum PlayerState
    {
        PL_Start,
        PL_Idle,
        PL_LeftGrind,
        PL_RightGrind,
        PL_Death,
        PL_AfterDeathIdle
    }
}
