/*
 * Reads spell-check settings for one or more languages from an XML file whose root is languages,
 * with one language element per entry. Each element's attributes become resolved file paths, a key
 * and a processor count. The static ProcessConfigFile(string) walks every language element and
 * builds one instance per code through the two-argument constructor. Each instance then reparses
 * the file and copies the matching element's values into itself through the private static
 * ProcessConfigFile.
 */
namespace Bradavex.Welrodor.Nlp.Spellcheck.NHunspellWrapper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LanguageConfig
    {
        /// <summary>
        /// Holds an absolute path; the two-argument constructor writes it directly, while the
        /// public setter below resolves and validates it first.
        /// </summary>
        private string _configFile;
        public string ConfigFile
        {
            get
            {
                return _configFile;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // Relative paths are resolved against the current working directory, so the stored
                // value is the absolute form whose existence was just checked.
                var fullPath = Path.GetFullPath(value);
                if (!File.Exists(fullPath))
                    throw new FileNotFoundException("Config file not found: " + fullPath);

                _configFile = fullPath;
            }
        }

        public string HunspellAffFile { get; set; }
        public string HunspellDictFile { get; set; }
        public string HunspellKey { get; set; }
        public string HyphenDictFile { get; set; }
        public string LanguageCode { get; set; }
        public string MyThesDatFile { get; set; }
        public string MyThesIdxFile { get; set; }
        /// <summary>
        /// Parsing sets this to 1 when the processors attribute is absent.
        /// </summary>
        public int Processors { get; set; }

        /// <summary>
        /// Leaves every property at its default; the instance ProcessConfigFile(configFile,
        /// languageCode) fills it afterwards.
        /// </summary>
        public LanguageConfig()
        {
        }

        /// <summary>
        /// Only sets and validates ConfigFile through its setter; no XML is read, and a later
        /// ProcessConfigFile() with LanguageCode still null selects the first language element.
        /// </summary>
        public LanguageConfig(string configFile)
        {
            ConfigFile = configFile;
        }

        /// <summary>
        /// Stores the path without the setter's check, then parses at once; a null languageCode
        /// falls back to the file's first language element.
        /// </summary>
        public LanguageConfig(string configFile, string languageCode)
        {
            _configFile = configFile;
            LanguageCode = languageCode;
            ProcessConfigFile();
        }

        public void ProcessConfigFile(string configFile, string languageCode)
        {
            ProcessConfigFile(configFile, languageCode, this);
        }

        public void ProcessConfigFile()
        {
            ProcessConfigFile(ConfigFile, LanguageCode, this);
        }

        public static LanguageConfig[] ProcessConfigFile(string configFile)
        {
            var configList = new List<LanguageConfig>();
            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(configFile);
            var nodes = xmlDoc.SelectNodes("/languages/language");
            // Each element is parsed again inside the constructor, so a file with three languages
            // is loaded four times in total.
            foreach (XmlNode langNode in nodes)
            {
                if (langNode.Attributes != null)
                {
                    var spellCheckLanguage = new LanguageConfig(configFile, langNode.Attributes["languageCode"].Value);
                    configList.Add(spellCheckLanguage);
                }
            }

            return configList.ToArray();
        }

        private static void ProcessConfigFile(string configFile, string languageCode, LanguageConfig languageConfig)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(configFile);

            var nodes = xmlDoc.SelectNodes("/languages/language");

            // When no code is given the first language element decides, e.g. a file listing en_US
            // then de_DE yields en_US.
            if (languageCode == null)
            {
                if ((nodes == null) || (nodes.Count == 0))
                {
                    throw new ArgumentNullException("languageCode", "Cannot process config file. No language code found.");
                }

                languageCode = nodes[0].Attributes["languageCode"].Value;
            }

            XmlNode selectedLanguageNode = null;
            if (nodes != null)
            {
                foreach (XmlNode langNode in nodes)
                {
                    // Matching uses ordinal, case-sensitive equality and stops at the first hit,
                    // so later elements repeating a code are ignored.
                    if (GetAttributeValue(langNode.Attributes, "languageCode") == languageCode)
                    {
                        selectedLanguageNode = langNode;
                        break;
                    }
                }
            }

            // Reaching here without a match raises NullReferenceException whose message names the
            // requested code and the file.
            if (selectedLanguageNode == null)
                throw new NullReferenceException(string.Format(
                    "There is no configuration for specified language ({0}) in configuration file ({1}).", languageCode,
                    configFile));
            if (languageConfig == null) languageConfig = new LanguageConfig();
            var attributes = selectedLanguageNode.Attributes;

            var directory = GetAttributeValue(attributes, "directory");

            // A missing directory attribute gives null, which counts as not rooted and is combined
            // as an empty string, so Path.Combine then yields the config file's own folder.
            if (!Path.IsPathRooted(directory))
                directory = Path.Combine(Path.GetDirectoryName(configFile), directory ?? "");

            if (attributes != null)
            {
                // Going through the setter turns configFile into an absolute path and rechecks
                // that it exists.
                languageConfig.ConfigFile = configFile;
                languageConfig.LanguageCode = languageCode;
                // Dictionary paths are joined to the resolved folder, e.g. config
                // C:\cfg\langs.xml, directory dicts and hunspellAffFile en_US.aff give
                // C:\cfg\dicts\en_US.aff; a missing attribute leaves null.
                languageConfig.HunspellAffFile = GetFullPathOrNull(directory,GetAttributeValue(attributes, "hunspellAffFile"));
                languageConfig.HunspellDictFile = GetFullPathOrNull(directory,GetAttributeValue(attributes, "hunspellDictFile"));
                languageConfig.HunspellKey = GetAttributeValue(attributes, "hunspellKey");
                // Optional hyphenation and thesaurus files become an empty string rather than null
                // when their attribute is missing.
                languageConfig.HyphenDictFile = GetFullPathOrDefault(directory,GetAttributeValue(attributes, "hyphenDictFile"), string.Empty);
                languageConfig.MyThesDatFile = GetFullPathOrDefault(directory, GetAttributeValue(attributes, "myThesDatFile"), string.Empty);
                languageConfig.MyThesIdxFile = GetFullPathOrDefault(directory, GetAttributeValue(attributes, "myThesIdxFile"), string.Empty);
                // int.Parse throws FormatException for a non-numeric processors value.
                languageConfig.Processors = (GetAttributeValue(attributes, "processors") == null)
                   ? 1
                   : int.Parse(GetAttributeValue(attributes, "processors"));
            }
        }

        /// <summary>
        /// Path.Combine returns relativePath unchanged when it is itself rooted, so an absolute
        /// file attribute ignores the directory.
        /// </summary>
        private static string GetFullPathOrDefault(string defaultFolder, string relativePath, string defaultValue)
        {
            if (defaultFolder == null || relativePath == null)
                return defaultValue;
            return Path.Combine(defaultFolder, relativePath);
        }

        private static string GetFullPathOrNull(string defaultFolder, string relativePath)
        {
            if (defaultFolder == null || relativePath == null)
                return null;
            return Path.Combine(defaultFolder, relativePath);
        }

        /// <summary>
        /// Returns null both for a node without attributes and for a missing attribute, which
        /// callers treat as not configured.
        /// </summary>
        private static string GetAttributeValue(XmlAttributeCollection attributes, string name)
        {
            if (attributes == null)
                return null;
            if (attributes[name] == null)
                return null;
            return attributes[name].Value;
        }
    }
}
