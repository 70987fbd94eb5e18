/*
 * Player animation state while the raft is floating. Each Turn plays a left or right paddle clip
 * with its oar sound and cross-fades back to idle after 0.3 s. Death and StartNewGame stop the
 * boat's coroutines and replace the boat's current state. Constructing the state clears the flag
 * for showing a new hero on the bridge.
 */
using Assets.Rafting3d.Scripts.Views.Common;
using System.Collections;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Player
{
    public class FloatingState : StateBase, IPlayerAnimationState
    {
        public FloatingState(Animation anim, BoatObstacleAnimationView boat, float rowingTimeBeforeTutorial) : base(anim, boat, rowingTimeBeforeTutorial)
        {
            boat.GameStateModel.HaveNewHeroToShowOnBridge.Value = false;
        }

        public void Turn(bool toRight)
        {
            // Calls are not queued: each starts its own coroutine, so a second turn within 0.3 s
            // still gets the first call's return to idle at that call's own time.
            boat.StartCoroutine(TurnOnce(toRight));
        }

        public void StartNewGame()
        {
            boat.StopAllCoroutines();
            boat.StartBegining();
            boat.currentState = new StartGameState(animation, boat, rowingTimeBeforeTutorial);
        }

        public void Death()
        {
            // Stopping first ends any pending TurnOnce, so it cannot cross-fade to idle during the
            // death animation.
            boat.StopAllCoroutines();
            boat.currentState = new DefeatingState(animation, boat, rowingTimeBeforeTutorial);
        }

        private IEnumerator TurnOnce(bool toRight)
        {
            if (toRight)
            {
                SetAnimatorState(PlayerState.PL_RightGrind);
                boat.AudioSignal.Dispatch(AudioClips.Oar1);
            }
            else
            {
                SetAnimatorState(PlayerState.PL_LeftGrind);
                boat.AudioSignal.Dispatch(AudioClips.Oar2);
            }
            yield return new WaitForSeconds(0.3f);
            SetAnimatorState(PlayerState.PL_Idle);
        }

        private void SetAnimatorState(PlayerState stateType)
        {
            animation.CrossFade(stateType.ToString(), 0.2f);
        }
    }
}
