/*
 * Builds a localized score-sharing message and opens the Android share intent with it. The English
 * template is localized, its words are adjusted to the score and device language, the current
 * score is filled in, and the store link is appended.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using GameHelpers.Localize;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
  public class ShareScoreCommand : strange.extensions.command.impl.Command
  {
    private const string iosAppLink = @"https://itunes.apple.com/app/magic-river/idYOUR_IOS_APP_ID";

    private const string androidAppLink = @"https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";

    /// <summary>
    /// Serves both as the localization key and as the format template; {0} receives the score.
    /// </summary>
    private const string sharingStr = "OMG! I scored {0} points in #MagicRiver! Can you beat my score?";

    [Inject]
    public GameStateModelBase GameStateModelBase { get; set; }
    [Inject]
    public IWordsCasesModel WordsCasesModel { get; set; }
    [Inject]
    public IDesignDataModel DesignDataModel { get; set; }

    public override void Execute()
    {
      string sharingTmpl = Localizer.Instance.GetString(sharingStr);

      // The raw score and system language let the template's words agree with the number; the
      // result still contains {0} for the later Format call.
      sharingTmpl = WordsCasesModel.CorrectlyPlugToString(sharingTmpl, GameStateModelBase.CurrentScore.Value, Application.systemLanguage);

      // Invariant culture keeps the digit and sign format the same whatever the device locale.
      string score = GameStateModelBase.CurrentScore.Value.ToString(CultureInfo.InvariantCulture);
      string msg = string.Format(sharingTmpl, score) + " https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";
      AndroidSocialGate.StartShareIntent("Magic River", msg, DesignDataModel.Data.ShareImage, string.Empty);
    }


  }
}
