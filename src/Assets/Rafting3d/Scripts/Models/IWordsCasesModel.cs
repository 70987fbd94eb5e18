using System;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
    public interface IWordsCasesModel
    {
        string CorrectlyPlugToString(string text, int number, SystemLanguage language);
    }

    /// <summary>The forms of one word in one language: the first for one, the second for any other number.</summary>
    [Serializable]
    public class WordCase
    {
        public SystemLanguage Language;
        public string[] Forms;
    }
}
