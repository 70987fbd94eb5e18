using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
    public sealed class WordsCasesModel : IWordsCasesModel
    {
        private const string prefabDataNameNoExt = "CaseWordsScriptable";

        private CaseWordsScriptable caseWords;

        [PostConstruct]
        public void Init()
        {
            caseWords = Resources.Load<CaseWordsScriptable>(prefabDataNameNoExt);
        }

        /// <summary>Puts the number in for {0}, and each word with cases in the language (else in English, as the texts fall back) into the form the number needs.</summary>
        public string CorrectlyPlugToString(string text, int number, SystemLanguage language)
        {
            if (caseWords.WordsCase.All(c => c.Language != language))
                language = SystemLanguage.English;
            foreach (var wordCase in caseWords.WordsCase.Where(c => c.Language == language))
                text = Regex.Replace(text, @"\w+", m => wordCase.Forms.Contains(m.Value) ? wordCase.Forms[number == 1 ? 0 : 1] : m.Value);
            return text.Replace("{0}", number.ToString());
        }
    }
}
