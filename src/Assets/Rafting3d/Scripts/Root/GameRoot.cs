using strange.extensions.context.impl;

namespace Assets.Rafting3d.Scripts.Root
{
    /// <summary>The scene's one object: starts the game's context.</summary>
    public sealed class GameRoot : ContextView
    {
        void Awake()
        {
            context = new GameContext(this);
            context.Start();
        }
    }
}
