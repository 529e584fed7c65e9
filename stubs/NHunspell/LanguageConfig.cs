// Stand-in for NHunspell, which is not served here; its work is handed to WeCantSpell.Hunspell.
namespace NHunspell
{
    /// <summary>
    /// The files of one language as the engine takes them. Only the .aff and .dic files are read;
    /// the key, hyphenation and thesaurus paths and the processors count are held and nothing reads
    /// them.
    /// </summary>
    public class LanguageConfig
    {
        public string HunspellAffFile { get; set; }
        public string HunspellDictFile { get; set; }
        public string HunspellKey { get; set; }
        public string HyphenDictFile { get; set; }
        public string LanguageCode { get; set; }
        public string MyThesDatFile { get; set; }
        public string MyThesIdxFile { get; set; }
        public int Processors { get; set; }
    }
}
