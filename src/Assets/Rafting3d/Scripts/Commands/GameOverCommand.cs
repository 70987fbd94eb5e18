using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class GameOverCommand : Command
    {
    }
}
