namespace Bradavex.Welrodor.Nlp.Spellcheck.NHunspellWrapper.Example
{
    using System;

    /// <summary>
    /// Usage: CONFIG.xml LANGUAGE word... Loads the file into a Spelling and, for each word, prints
    /// whether it checks and, where it does not, the suggestions.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var spelling = new Spelling())
            {
                spelling.LoadConfiguration(args[0]);
                for (var i = 2; i < args.Length; i++)
                {
                    if (spelling.Check(args[i], args[1]))
                        Console.WriteLine(args[i] + ": true");
                    else
                        Console.WriteLine(args[i] + ": false; suggestions: " + string.Join(", ", spelling.Suggest(args[i], args[1])));
                }
            }
        }
    }
}
