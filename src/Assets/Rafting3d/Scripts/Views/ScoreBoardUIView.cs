/*
 * Shows the model's best score as text. The text is set once in Init after injection, so later
 * changes to the best score are not shown.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class ScoreBoardUIView : View
    {
        [SerializeField] Text score = null;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            score.text = GameStateModel.BestScore.Value.ToString();
        }
	}
}
