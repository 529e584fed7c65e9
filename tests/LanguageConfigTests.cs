/*
 * Tests how language settings are read from the XML files in the data folder next to the test
 * assembly. They cover one language picked by code, every language in file order, the first
 * language when no code is given, and how paths are joined to the file's folder. They also cover
 * what is thrown for an unknown code or a missing file.
 */
namespace Bradavex.Welrodor.Nlp.Spellcheck.NHunspellWrapper.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Xunit;

    public class LanguageConfigTests
    {
        /// <summary>
        /// Built from AppContext.BaseDirectory, so the data files are found no matter which working
        /// directory the test runner uses.
        /// </summary>
        private static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
        private static readonly string LanguagesFile = Path.Combine(DataFolder, "languages.xml");

        [Fact]
        public void ReadsOneLanguageWithPathsJoinedToItsDirectory()
        {
            var english = new LanguageConfig(LanguagesFile, "en_US");
            var german = new LanguageConfig(LanguagesFile, "de_DE");

            Assert.Equal(LanguagesFile, english.ConfigFile);
            Assert.Equal(Path.Combine(DataFolder, "en_US", "en_US.aff"), english.HunspellAffFile);
            Assert.Equal(Path.Combine(DataFolder, "en_US", "en_US.dic"), english.HunspellDictFile);
            // Unset hyphenation and thesaurus paths come back as empty strings, but an unset key
            // comes back as null, so the two kinds of missing value differ.
            Assert.Equal(string.Empty, english.HyphenDictFile);
            Assert.Equal(string.Empty, english.MyThesDatFile);
            Assert.Null(english.HunspellKey);
            // The processor count is read per language: 1 for en_US, 2 for de_DE.
            Assert.Equal(1, english.Processors);
            Assert.Equal(Path.Combine(DataFolder, "de_DE", "hyph_de_DE.dic"), german.HyphenDictFile);
            Assert.Equal(2, german.Processors);
        }

        [Fact]
        public void ReadsEveryLanguageOfAFileInOrder()
        {
            var configs = LanguageConfig.ProcessConfigFile(LanguagesFile);

            // The order of this list follows the order of the languages in the file.
            Assert.Equal(new[] { "en_US", "de_DE" }, configs.Select(c => c.LanguageCode));
            Assert.Equal(Path.Combine(DataFolder, "de_DE", "de_DE.dic"), configs[1].HunspellDictFile);
        }

        [Fact]
        public void NullCodeTakesTheFirstLanguage()
        {
            Assert.Equal("en_US", new LanguageConfig(LanguagesFile, null).LanguageCode);
        }

        [Fact]
        public void LanguageWithoutDirectoryResolvesAgainstTheConfigFolder()
        {
            var config = new LanguageConfig(Path.Combine(DataFolder, "no-directory.xml"), "en_US");

            // The relative path from the file is joined to the config folder as written, as one
            // segment with its forward slash, and no language directory is put in between.
            Assert.Equal(Path.Combine(DataFolder, "en_US/en_US.aff"), config.HunspellAffFile);
            Assert.Equal(Path.Combine(DataFolder, "en_US/en_US.dic"), config.HunspellDictFile);
        }

        [Fact]
        public void MissingLanguageOrFileThrows()
        {
            // An unknown code fails with NullReferenceException. The one-argument constructor
            // fails with FileNotFoundException when the file is absent.
            Assert.Throws<NullReferenceException>(() => new LanguageConfig(LanguagesFile, "fr_FR"));
            Assert.Throws<FileNotFoundException>(() => new LanguageConfig(Path.Combine(DataFolder, "missing.xml")));
        }
    }
}
