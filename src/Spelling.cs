/*
 * Wraps an NHunspell SpellEngine in a class exposed to COM through an auto-dual class interface.
 * Languages are registered one at a time through AddLanguage or all at once from an XML file via
 * LanguageConfig, and each is mapped to NHunspell's own config type before it reaches the engine.
 * A parallel list of codes records what was added, and Check and Suggest consult it first, so
 * unknown codes return false or an empty array instead of reaching the engine.
 */
namespace Bradavex.Welrodor.Nlp.Spellcheck.NHunspellWrapper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using NHunspell;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Spelling : IDisposable
    {

        /// <summary>
        /// Codes registered with the engine, in insertion order; CanCheckLanguage looks only at
        /// this list.
        /// </summary>
        private List<string> _languages;

        private SpellEngine _spellEngine;

        #region constructor(s)

        /// <summary>
        /// Constructor: Initializes an instance of the <see cref="Spelling"/> class.
        /// </summary>
        public Spelling()
        {
            InitializeSpellEngine();
        }

        /// <summary>
        /// Disposes any existing engine and starts an empty code list, so every previously added
        /// language is dropped.
        /// </summary>
        private void InitializeSpellEngine()
        {
            if (_spellEngine != null)
                _spellEngine.Dispose();

            _spellEngine = new SpellEngine();
            _languages = new List<string>();
        }

        #endregion

        /// <summary>
        /// Load configuration from xml file.
        /// </summary>
        /// <param name="filePath">Path to xml file.</param>
        public void LoadConfiguration(string filePath)
        {
            // A missing or empty path returns silently and keeps the current languages; only an
            // existing file replaces them.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return;

            InitializeSpellEngine();
            var loadedConfigs = LanguageConfig.ProcessConfigFile(filePath);

            foreach (var languageConfig in loadedConfigs)
            {
                AddLanguage(languageConfig);
            }
        }


        public void AddLanguage(LanguageConfig languageConfig)
        {
            if (_spellEngine == null)
                InitializeSpellEngine();

            var mappedLanguageConfig=MapLanguageConfig(languageConfig);
            
            // A code already in the list is skipped, so the first config added for a code wins.
            if (!_languages.Contains(mappedLanguageConfig.LanguageCode))
            {
                if (_spellEngine != null)
                    _spellEngine.AddLanguage(mappedLanguageConfig);

                // The code is recorded after the engine call, so if the engine throws,
                // CanCheckLanguage stays false for that code.
                _languages.Add(mappedLanguageConfig.LanguageCode);
            }
        }


        public bool CanCheckLanguage(string languageCode)
        {
            return _languages.Contains(languageCode);
        }

        /// <summary>
        /// Copies each setting field for field into NHunspell's LanguageConfig; ConfigFile is not
        /// carried over.
        /// </summary>
        private static NHunspell.LanguageConfig MapLanguageConfig(LanguageConfig languageConfig)
        {
            return new NHunspell.LanguageConfig
                       {
                HunspellAffFile = languageConfig.HunspellAffFile,
                HunspellDictFile = languageConfig.HunspellDictFile,
                HunspellKey = languageConfig.HunspellKey,
                HyphenDictFile = languageConfig.HyphenDictFile,
                LanguageCode = languageConfig.LanguageCode,
                MyThesDatFile = languageConfig.MyThesDatFile,
                MyThesIdxFile = languageConfig.MyThesIdxFile,
                Processors = languageConfig.Processors,
            };
        }

        /// <summary>
        /// Spellcheck a word.
        /// </summary>
        /// <param name="word">Word to check.</param>
        /// <param name="languageCode">Language of word.</param>
        /// <returns>True if correct, false otherwise.</returns>
        public bool Check(string word, string languageCode)
        {
            // An unregistered language gives false, the same result as a misspelled word.
            if (!CanCheckLanguage(languageCode))
                return false;
            return _spellEngine[languageCode].Spell(word);
        }

        /// <summary>
        /// Get suggestions for a given word if it's spelled incorrectly.
        /// </summary>
        /// <param name="word">Word to check.</param>
        /// <param name="languageCode">Language of word.</param>
        /// <returns>List of suggestions.</returns>
        public string[] Suggest(string word, string languageCode)
        {
            if (!CanCheckLanguage(languageCode))
                return new string[0];

            return _spellEngine[languageCode].Suggest(word).ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
        }


        private bool _disposed;

        /// <summary>
        /// Only an explicit Dispose releases the engine; the finalizer passes false and touches no
        /// managed objects, and later calls do nothing once _disposed is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_spellEngine != null)
                        _spellEngine.Dispose();
                }
            }

            _disposed = true;
        }

        ~Spelling()
        {
            Dispose(false);
        }
    }
}
