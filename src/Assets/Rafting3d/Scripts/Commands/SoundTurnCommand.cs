/*
 * Toggles the shared sound flag; the value always changes, so SoundOn subscribers are always
 * notified.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Commands
{
  public class SoundTurnCommand : strange.extensions.command.impl.Command
  {
    [Inject]
    public GameStateModelBase GameStateModel { get; set; }
    public override void Execute()
    {
      GameStateModel.SoundOn.Value = !GameStateModel.SoundOn.Value;
    }
  }
}
