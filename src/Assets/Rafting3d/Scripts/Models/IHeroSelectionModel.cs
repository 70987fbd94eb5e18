/*
 * Exposes the selected hero's id as a DynamicValue.
 */
using BrivaZo.Model;

namespace Assets.Rafting3d.Scripts.Models
{
    public interface IHeroSelectionModel
    {
        DynamicValue<int> CurrentSelectedHeroID { get; }
    }
}
