using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Adds the amount to the crystals, unless that would leave fewer than none.</summary>
    public class ViewTryChangeCrystalsCountCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public int Amount { get; set; }

        public override void Execute()
        {
            if (GameStateModel.CrystalsCount.Value + Amount >= 0)
                GameStateModel.CrystalsCount.Value += Amount;
        }
    }
}
