/*
 * Tests Spelling from end to end over the same data files. They cover loading a whole
 * configuration file, adding one language at a time, checking and suggesting by language code, and
 * what happens on reloads, duplicate codes and codes that were never loaded. Each test makes its
 * own Spelling inside a using block, so no loaded languages carry over between tests.
 */
namespace Bradavex.Welrodor.Nlp.Spellcheck.NHunspellWrapper.Tests
{
    using System;
    using System.IO;
    using Xunit;

    public class SpellingTests
    {
        private static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
        private static readonly string LanguagesFile = Path.Combine(DataFolder, "languages.xml");

        [Fact]
        public void LoadConfigurationLoadsEveryLanguageOfTheFile()
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(LanguagesFile);

                // Loading a file registers each language it lists and nothing else.
                Assert.True(spelling.CanCheckLanguage("en_US"));
                Assert.True(spelling.CanCheckLanguage("de_DE"));
                Assert.False(spelling.CanCheckLanguage("fr_FR"));
            }
        }

        [Fact]
        public void AddLanguageMakesItsWordsCheck()
        {
            using (var spelling = new Spelling())
            {
                spelling.AddLanguage(new LanguageConfig(LanguagesFile, "de_DE"));

                Assert.True(spelling.Check("Katzen", "de_DE"));
                // AddLanguage registers only the given language, even though en_US is in the same
                // file.
                Assert.False(spelling.CanCheckLanguage("en_US"));
            }
        }

        [Fact]
        public void CheckKnowsEachLanguagesWords()
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(LanguagesFile);

                // Words are checked per language: a word from one list fails in the other.
                Assert.True(spelling.Check("houses", "en_US"));
                Assert.False(spelling.Check("hous", "en_US"));
                Assert.False(spelling.Check("Haus", "en_US"));
                Assert.True(spelling.Check("Haus", "de_DE"));
                Assert.False(spelling.Check("house", "de_DE"));
            }
        }

        [Fact]
        public void SuggestGivesTheRightWord()
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(LanguagesFile);

                // The test only asks that the expected word is among the suggestions, not where it
                // appears or how many there are.
                Assert.Contains("house", spelling.Suggest("hous", "en_US"));
                Assert.Contains("Blume", spelling.Suggest("Blme", "de_DE"));
            }
        }

        [Fact]
        public void MissingPathKeepsLanguagesWhileAnotherFileReplacesThemAll()
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(LanguagesFile);
                // A path to a missing file does not throw and does not clear the languages already
                // loaded.
                spelling.LoadConfiguration(Path.Combine(DataFolder, "missing.xml"));
                Assert.True(spelling.CanCheckLanguage("de_DE"));

                spelling.LoadConfiguration(Path.Combine(DataFolder, "no-directory.xml"));
                // A file that does exist replaces the whole set, so de_DE from the first file is
                // gone and en_US now comes from the new file.
                Assert.False(spelling.CanCheckLanguage("de_DE"));
                Assert.True(spelling.Check("apples", "en_US"));
            }
        }

        [Fact]
        public void SecondLanguageWithTheSameCodeIsIgnored()
        {
            using (var spelling = new Spelling())
            {
                spelling.AddLanguage(new LanguageConfig(LanguagesFile, "en_US"));
                var german = new LanguageConfig(LanguagesFile, "de_DE");
                // The German files are relabelled en_US so that they clash with the English
                // language added above.
                german.LanguageCode = "en_US";
                spelling.AddLanguage(german);

                // English still checks and the German word still fails, so the first language with
                // the code was kept and adding the second one did not throw.
                Assert.True(spelling.Check("house", "en_US"));
                Assert.False(spelling.Check("Haus", "en_US"));
            }
        }

        [Fact]
        public void LanguageNotLoadedGivesFalseAndNoSuggestions()
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(LanguagesFile);

                // An unknown code gives false and an empty list, not an exception.
                Assert.False(spelling.Check("house", "fr_FR"));
                Assert.Empty(spelling.Suggest("hous", "fr_FR"));
            }
        }
    }
}
