using System;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
    public interface IWordsCasesModel
    {
        string CorrectlyPlugToString(string text, int number, SystemLanguage language);
    }

    /// <summary>The forms of one word in one language: for one, for a few (where the language has it), for many.</summary>
    [Serializable]
    public class WordCase
    {
        public SystemLanguage Language;
        public string[] Forms;
    }
}
