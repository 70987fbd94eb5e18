/*
 * On each switch to PreGame, rebuilds the best-score marker in the level. It does nothing when the
 * best score is 0 or less. Otherwise it destroys the previous instance and places a new one at X 4
 * and Z = best * 10 + 0.5, under the level anchor.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class ScoreBoardView : View
    {
        [SerializeField] GameObject scoreBoardPrefab = null;

        [SerializeField] GameObject levelAnchor = null;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        GameObject scoreBoardInstance;

        [PostConstruct]
        public void Init()
        {
            GameStateModel.CurrentGameState.ValueChangedEvent += StateChanged;
        }

        void StateChanged()
        {
            if (GameStateModel.CurrentGameState.Value == GameState.PreGame)
            {
                ReCreateBoard();
            }
        }

        void ReCreateBoard()
        {
            if(GameStateModel.BestScore.Value <=0)
            {
                return;
            }

            if (scoreBoardInstance != null)
            {
                Destroy(scoreBoardInstance);
            }

            // A best score of 12 gives Z 120.5.
            float universeBounds = GameStateModel.BestScore.Value * 10 + 0.5f;

            Vector3 pos = new Vector3(4, 0, universeBounds);

            scoreBoardInstance = Instantiate(scoreBoardPrefab);
            scoreBoardInstance.transform.position = pos;
            // Parenting after setting the world position keeps that world position, since
            // SetParent keeps world space by default.
            scoreBoardInstance.transform.SetParent(levelAnchor.transform);
        }
	}
}
