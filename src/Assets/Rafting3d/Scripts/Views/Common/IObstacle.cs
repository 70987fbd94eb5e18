/*
 * Sorts obstacles into ordinary, boat-destroying and bonus kinds.
 */
namespace Assets.Rafting3d.Scripts.Views.Common
{
    public enum ObstacleType
    {
        Default,
        BoatDestructor,
        Bonus
    }

    public interface IObstacle
    {
        ObstacleType ObstacleType { get; set; }
    }
}
