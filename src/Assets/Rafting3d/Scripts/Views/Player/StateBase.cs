/*
 * Holds the animation, boat view and tutorial delay that each player animation state passes on to
 * the next, plus shared pause handling.
 */
using Assets.Rafting3d.Scripts.Views.Common;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Player
{
    public class StateBase
    {
        public Animation animation;
        public BoatObstacleAnimationView boat;
        protected float rowingTimeBeforeTutorial;
        public StateBase(Animation anim, BoatObstacleAnimationView boat, float rowingTimeBeforeTutorial)
        {
            animation = anim;
            this.boat = boat;
            this.rowingTimeBeforeTutorial = rowingTimeBeforeTutorial;
        }

        public void Pause(bool toTrue)
        {
            // Pausing stops the clip only if one is playing. Resuming calls Play() with no name,
            // which starts the default clip rather than continuing the stopped one.
            if (toTrue)
            {
                if (animation.isPlaying)
                {
                    animation.Stop();
                }
            }
            else
            {
                animation.Play();
            }
        }
    }
}
