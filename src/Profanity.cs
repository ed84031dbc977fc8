using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

public static class Profanity
{
    const string WORD_LIST_NAME = "badwords";
    static TextAsset _profanityList;
    static TextAsset ProfanityList
    {
        get
        {
            if (_profanityList == null)
            {
				_profanityList = Resources.Load(WORD_LIST_NAME) as TextAsset;
            }
            return _profanityList;
        }

    }

    public static bool ContainsProfanity(this string str)
    {
        // Read in all of the bad words from our resource 
        using (StringReader reader = new StringReader(ProfanityList.text))
        {
            string line = string.Empty;
            do
            {
                // Read in a single bad word
                line = reader.ReadLine();

                if (line != null)
                {
                    // Turn what we read in and convert it to a searchable string for a regex.
                    string pattern = ToRegexPattern(line);

                    // Create a regex using our search string.
                    Regex r = new Regex(pattern, RegexOptions.IgnoreCase);

                    // Test the string for any bad words.
                    if (r.IsMatch(str))
                        return true;
                }
            } while (line != null);
        }
        return false;
    }

    /// <summary>
    /// Turn a wildcard bad word into a regex search
    /// </summary>
    static string ToRegexPattern(string wildcardSearch)
    {
        string regexSearch = Regex.Escape(wildcardSearch);
        regexSearch = regexSearch.Replace(@"\*", ".*?");
        regexSearch = regexSearch.Replace(@"\?", ".");

        if (regexSearch.StartsWith(".*?"))
        {
            regexSearch = regexSearch.Substring(3);
            regexSearch = @"(^\b)*?" + regexSearch;
        }

        regexSearch = @"\b" + regexSearch + @"\b";

        return regexSearch;
    }
}
