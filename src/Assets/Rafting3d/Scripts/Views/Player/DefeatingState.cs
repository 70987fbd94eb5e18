/*
 * Player animation state after a crash. Constructing it starts the death sequence on the boat: the
 * death clip plays, the interstitial event and Defeat are raised shortly after, and then an idle
 * clip loops forward and backward. The loop continues until StartNewGame switches to
 * StartGameState. Turn is ignored, and every coroutine runs on the boat, so stopping the boat's
 * coroutines ends the loop.
 */
using Assets.Rafting3d.Scripts.Views.Common;
using System.Collections;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Player
{
    public class DefeatingState : StateBase, IPlayerAnimationState
    {
        public DefeatingState(Animation anim, BoatObstacleAnimationView boat, float rowingTimeBeforeTutorial) : base(anim, boat, rowingTimeBeforeTutorial)
        {
            Death();
        }

        public void Turn(bool toRight)
        {
        }

        public void StartNewGame()
        {
            boat.StopAllCoroutines();
            boat.StartBegining();
            boat.StopCoroutine(LoopDefeatIdle(PlayerState.PL_AfterDeathIdle));
            boat.BreakCirclesAnimation();
            boat.currentState = new StartGameState(animation, boat, rowingTimeBeforeTutorial);
        }

        public void Death()
        {
            boat.StartDefeating();
            boat.StartCoroutine(Defeat());
            boat.StartCirclesAnimation();
        }

        private IEnumerator Defeat()
        {
            SetAnimatorState(PlayerState.PL_Death);
            float animL = animation[PlayerState.PL_Death.ToString()].length;
            // The interstitial and Defeat fire 0.2 s into the clip; the second wait covers the
            // rest, so a 1.5 s clip waits 1.3 s more before the idle starts.
            yield return new WaitForSeconds(0.2f);
            boat.RaiseInterstitialEvent();
            boat.Defeat();
            yield return new WaitForSeconds(animL - 0.2f);
            SetAnimatorState(PlayerState.PL_AfterDeathIdle);
        }

        private void SetAnimatorState(PlayerState stateType)
        {
            // The after-death idle plays at once and is kept looping by a coroutine; every other
            // state cross-fades over 0.5 s.
            if (stateType == PlayerState.PL_AfterDeathIdle)
            {
                boat.StartCoroutine(LoopDefeatIdle(stateType));
                animation.Play(stateType.ToString());
                return;
            }
            animation.CrossFade(stateType.ToString(), 0.5f);
        }

        private IEnumerator LoopDefeatIdle(PlayerState stateType)
        {
            var time = animation[stateType.ToString()].length;
            var clipName = stateType.ToString();
            // Alternates forward and reversed playback (speed -1), each for the clip's length,
            // until the boat's coroutines are stopped.
            while (true)
            {
                animation[clipName].speed = 1;
                animation.Play(clipName);
                yield return new WaitForSeconds(time);
                animation[clipName].speed = -1;
                animation.Play(clipName);
                yield return new WaitForSeconds(time);
            }
        }
    }
}
