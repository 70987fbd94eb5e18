/*
 * Reverses the boat's rotation direction when rotation is enabled. The phase alternates between 1
 * and -1, and an initial 0 is first set to 1, so the first turn yields -1.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;

namespace Assets.Rafting3d.Scripts.Commands
{
  public class TurnBoatCommand : strange.extensions.command.impl.Command
  {
    [Inject]
    public GameStateModelBase GameStateModel { get; set; }
    [Inject]
    public IDesignDataModel DesignDataModel { get; set; }

    public override void Execute()
    {
      if (GameStateModel.BoatRotationEnabled.Value)
      {
        if (GameStateModel.BoatRotationPhase.Value == 0)
        {
          GameStateModel.BoatRotationPhase.Value = 1;
        }
        GameStateModel.BoatRotationPhase.Value = -GameStateModel.BoatRotationPhase.Value;
      }
    }
  }
}
