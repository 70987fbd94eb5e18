/*
 * The game's phases and the UI's screens; commands set both on the game state model.
 */
namespace Assets.Rafting3d.Scripts.Models
{
    public enum GameState
    {
        Menu,
        PreGame,
        Game,
        PostGame,
        ShopGame
    }

    public enum UIStateType
    {
        Start,
        Game,
        Pause,
        GameOver,
        Garage,
        Shop,
        Missions,
        Settings,
        Tutorial,
        ChooseClosestHero
    }
}
