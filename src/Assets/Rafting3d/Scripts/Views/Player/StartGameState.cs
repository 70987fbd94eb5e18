/*
 * Drives the rower through the opening of a run. StartNewGame picks one of two openings from the
 * game state model. If the previous UI state was Start or a new hero is waiting on the bridge, it
 * plays the start pose and resets the boat to its local origin. Otherwise it plays a left oar
 * stroke with the obstacle animation. Two chained coroutines on the boat then start floating, play
 * a right stroke, settle to idle, and finally replace the boat's current state with a
 * FloatingState. Death stops every coroutine on the boat first, so that pending switch is dropped.
 */
using System.Collections;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views.Common;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Player
{
    public class StartGameState : StateBase, IPlayerAnimationState
    {
        public StartGameState(Animation anim, BoatObstacleAnimationView boat, float rowingTimeBeforeTutorial)
            : base(anim, boat, rowingTimeBeforeTutorial)
        {
        }

        void IPlayerAnimationState.Turn(bool toRight)
        {
        }

        void IPlayerAnimationState.StartNewGame()
        {
            if (boat.GameStateModel.PreviousUIState.Value == UIStateType.Start || boat.GameStateModel.HaveNewHeroToShowOnBridge.Value)
            {
                animation.CrossFade(PlayerState.PL_Start.ToString(), 0);
                // Only the start-pose opening resets the boat position; the rowing opening keeps
                // it where it is.
                boat.transform.localPosition = Vector3.zero;
            }
            else
            {
                boat.AudioSignal.Dispatch(AudioClips.Oar2);
                animation.CrossFade(PlayerState.PL_LeftGrind.ToString(), 0);
                boat.obstacleAnimation.Play();
            }

            boat.StartCoroutine(WaitBeforeTutorial());
        }

        void IPlayerAnimationState.Death()
        {
            // Stops both WaitBeforeTutorial and WaitBeforeFloat, whichever is pending, so a
            // FloatingState cannot overwrite the DefeatingState set next.
            boat.StopAllCoroutines();
            boat.currentState = new DefeatingState(animation, boat, rowingTimeBeforeTutorial);
        }


        private IEnumerator WaitBeforeTutorial()
        {
            // This is the same condition as in StartNewGame: 3 s after the start pose, 0.7 s after
            // the left stroke.
            if (boat.GameStateModel.PreviousUIState.Value == UIStateType.Start || boat.GameStateModel.HaveNewHeroToShowOnBridge.Value)
            {
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return new WaitForSeconds(0.7f);
            }
            boat.StartFloating();
            boat.AudioSignal.Dispatch(AudioClips.Oar1);
            animation.CrossFade(PlayerState.PL_RightGrind.ToString(), 0.2f);
            boat.StartCoroutine(WaitBeforeFloat());
        }

        private IEnumerator WaitBeforeFloat()
        {
            yield return new WaitForSeconds(0.7f);
            animation.CrossFade(PlayerState.PL_Idle.ToString(), 0.2f);
            // With rowingTimeBeforeTutorial of 4 this waits 3 s more, so FloatingState arrives 3.7
            // s after the right stroke begins.
            yield return new WaitForSeconds(rowingTimeBeforeTutorial - 1f);
            boat.currentState = new FloatingState(animation, boat, rowingTimeBeforeTutorial);
        }
    }
}
