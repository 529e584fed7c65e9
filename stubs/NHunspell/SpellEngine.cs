// Stand-in for NHunspell, which is not served here; its work is handed to WeCantSpell.Hunspell.
namespace NHunspell
{
    using System;
    using System.Collections.Generic;
    using WeCantSpell.Hunspell;

    /// <summary>
    /// Holds one speller per language code, each over the word list read from that language's
    /// .aff and .dic files.
    /// </summary>
    public class SpellEngine : IDisposable
    {
        private readonly Dictionary<string, Speller> _spellers = new Dictionary<string, Speller>();

        public Speller this[string languageCode]
        {
            get
            {
                return _spellers[languageCode];
            }
        }

        public void AddLanguage(LanguageConfig config)
        {
            var wordList = WordList.CreateFromFiles(config.HunspellDictFile, config.HunspellAffFile);
            _spellers.Add(config.LanguageCode, new Speller(wordList));
        }

        public void Dispose()
        {
            _spellers.Clear();
        }
    }
}
