// Stand-in for NHunspell, which is not served here; its work is handed to WeCantSpell.Hunspell.
namespace NHunspell
{
    using System.Collections.Generic;
    using WeCantSpell.Hunspell;

    /// <summary>
    /// Checks words and suggests corrections against one language's word list.
    /// </summary>
    public class Speller
    {
        private readonly WordList _wordList;

        public Speller(WordList wordList)
        {
            _wordList = wordList;
        }

        public bool Spell(string word)
        {
            return _wordList.Check(word);
        }

        public List<string> Suggest(string word)
        {
            return new List<string>(_wordList.Suggest(word));
        }
    }
}
