/*
 * Finds acronyms in a document's text, works out their definitions and reports where they are
 * defined, left undefined or used inconsistently. GetInitialList scans docTextForRegex for
 * candidates, fills ListOfAllAcronyms and returns the spelling variants it found.
 * AcronymsSentenceMethod reads that list, plus the bespoke find/replace acronyms of oStyle, and
 * fills arrAcronymMatches with one row per accepted acronym holding its main, alternative and
 * variant definitions, so GetInitialList must run first for found candidates to be included.
 * SetAcroLocations, AcronymSentenceReturnMatches and AcronymsWithoutDefintitions then read
 * arrAcronymMatches together with the plain text dt given to the constructor, and
 * GenerateTableOfAbbrevs turns a count grid into text. Long loops raise OnProgressUpdated with a
 * total first and then one step per item, while CleanBrackets, MoreCleanBrackets and
 * BreaksInBrackets overwrite dt, so they are called on a new instance for each piece of text.
 */
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    //! Abbreviation and sentence-related checks
    public class Abbreviations
    {
        //! The key operation for updating the progress bar
        public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

        //! Split derived sentences
        public SentenceToInvestigate[] sentences;

        //! Array of returned matches: acronym, definitions and alternative definitions
        public string[,] arrAcronymMatches;

        //! Dynamic logger
        public MemoryLogger logger;
        //! Dummy text to be searched
        private string dt = string.Empty;
        //! Whether an error has been hit (for logging)
        public bool blnHitError;
        //! Bespoke style
        public StyleResults oStyle;
        //! List of definitions to locate
        public string strAcroDefinitions;
        /// <summary>
        /// Entries are appended after a leading list marker (the string resolved from 1376140962),
        /// each followed by that marker, so a whole entry is found with IndexOf(marker + entry +
        /// marker). GetInitialList resets and fills it, and AcronymsSentenceMethod adds bespoke
        /// acronyms and splits it into rows. LocateWholeTerm hands it to CheckNoCharacterAfter, so
        /// that a 'U' or 's' after a term does not count as an ending when the term plus that
        /// letter is itself listed.
        /// </summary>
        public string ListOfAllAcronyms;
        //! For the acronym checks, to pass the document text containing XML tags
        public string docTextForRegex;
        //! For the acronym checks, the style of paragraphs following headings
        public int[] arrExpectedType;
        public string[] arrDocParagraphs;
        #region setup

        /// <summary>
        /// Constructor 
        /// </summary>
        public Abbreviations(string strToSearch)
        {
            // Every helper that reads dt works on this text. CleanBrackets, MoreCleanBrackets and
            // BreaksInBrackets overwrite dt with their result, which is why AcronymsSentenceMethod
            // makes a new instance for each definition it cleans rather than reusing one.
            dt = strToSearch;
        }

        //! Returns the list of acronym definitions found so far
        public string strListOfAcronymDefinitions()
        {
            //! Acronym definitions (takes the form; ACRONYM DEFINITION-OF-ACRONYM ACRONY2 DEFINTION-OF-ACRONYM2 etc.)
            string strListOfAcronymDefinitions = ResourceLoader.ResolveString(1376140962);
            // Needs arrAcronymMatches as filled by AcronymsSentenceMethod. Rows with no main
            // definition in column 2 add nothing, whatever their other columns hold.
            for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
            {
                if (!string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                {
                    // r stops below GetUpperBound(1). With the 18 columns AcronymsSentenceMethod
                    // allocates, that bound is 17, so columns 2 and 4 to 16 are read: the main
                    // definition, the alternative and their variants. Column 3 is skipped, and no
                    // method here writes to it.
                    for (int r = 2; r < arrAcronymMatches.GetUpperBound(1); r++)
                    {
                        if (r != 3)
                        {
                            if (!string.IsNullOrEmpty(arrAcronymMatches[i, r]))
                            {

                                strListOfAcronymDefinitions = strListOfAcronymDefinitions + arrAcronymMatches[i, r] + ResourceLoader.ResolveString(1376140962);
                            }
                            else
                            {
                                // An empty column below 11 is passed over, but an empty one from
                                // 11 on ends the row, since AcronymsSentenceMethod stores into 11
                                // to 16 at the first empty slot. Each definition found is followed
                                // by the list marker, so the result reads marker, definition,
                                // marker, definition and so on.
                                if (r >= 11) break;
                            }
                        }
                    }
                }
            }
            return (strListOfAcronymDefinitions);
        }

        #endregion
        #region setup

        /// <summary>
        /// Raised by the long loops: once with (0, total, 25, 0) before a loop, where total is the
        /// number of matches or rows to be walked, then with (1, 0, 0, 0) for each item. Every
        /// raise first checks for a subscriber, so the methods also run with none attached.
        /// </summary>
        public event ProgressUpdateHandler OnProgressUpdated;

        //! Method to return an Array of Acronym definitions to provide clear instances of acronym use
        public string GetInitialList(ref string[,] arrString, ref int[,] arrInt, int FunctionChooser)
        {
            bool blnFoundBespoke = false;
            ListOfAllAcronyms = ResourceLoader.ResolveString(1376140962);

            // oStyle is read only when FunctionChooser is 10. For any other value every bespoke
            // step below is skipped, and oStyle may then be null.
            if (FunctionChooser == 10)
            {
                blnFoundBespoke = oStyle.BespokeExists;

            }

            string strExcludedThisTime = ResourceLoader.ResolveString(1376140970);
            if (blnFoundBespoke == true)
            {
                if (!string.IsNullOrEmpty(oStyle.strExclude))
                {
                    // Bespoke exclusions are appended upper-cased, matching the upper-cased
                    // strAcroNoStops that is looked up in this string at the isolation step.
                    strExcludedThisTime = strExcludedThisTime + oStyle.strExclude.ToUpper();
                    strExcludedThisTime = strExcludedThisTime.Replace('¬', ';');
                }
            }
            string strStart2 = ResourceLoader.ResolveString(1376140349);
            string strSlimFit = ResourceLoader.ResolveString(1376140317);
            string strEnd = ResourceLoader.ResolveString(1376140375);
            string strTemp = string.Empty;
            string strAcroNoStops = string.Empty;
            string strLastChar = string.Empty;
            string strFoundExcluded = string.Empty;
            string strMatchValue = string.Empty;

            bool blnIsolated = false;
            bool blnSkip = false;

            int intCharCode = 0;
            int k = 0;

            string[] strPatternParts = new string[] { strStart2, ResourceLoader.ResolveString(1376140681), strEnd,
                ResourceLoader.ResolveString(1376140757), strSlimFit, ResourceLoader.ResolveString(1376140620) };
            // The candidate pattern is put together from six resolved pieces. Only groups 0, 5, 11
            // and 15 of its matches are read below: 5, 11 and 15 are alternative captures of the
            // candidate, and group 0 supplies the last character of the whole match.
            Regex rX_FullAcro = new Regex(String.Concat(strPatternParts));
            // Matches run over docTextForRegex, not dt, so that field must be set before calling.
            System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_FullAcro.Matches(docTextForRegex);

            if (OnProgressUpdated != null)
            {
                OnProgressUpdated(0, mcFullAcro.Count, 25, 0);
            }

            foreach (Match mFullAcro in mcFullAcro)
            {
                if (OnProgressUpdated != null)
                {
                    OnProgressUpdated(1, 0, 0, 0);
                }
                // The candidate is the first non-empty capture of groups 5, 11 and 15. strTemp is
                // declared outside the loop, so if all three are empty it keeps the previous
                // match's candidate.
                if (!string.IsNullOrEmpty((mFullAcro.Groups[5]).ToString()))
                {
                    strTemp = (mFullAcro.Groups[5]).ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty((mFullAcro.Groups[11]).ToString()))
                    {
                        strTemp = (mFullAcro.Groups[11]).ToString();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty((mFullAcro.Groups[15]).ToString()))
                        {
                            strTemp = (mFullAcro.Groups[15]).ToString();
                        }
                    }
                }
                // strLastChar holds the final character of the whole match. A '$' there later
                // makes the candidate be skipped.
                if (!string.IsNullOrEmpty((mFullAcro.Groups[0]).ToString()))
                {
                    strLastChar = (mFullAcro.Groups[0]).ToString();
                    strLastChar = strLastChar.Substring(strLastChar.Length - 1, 1);
                }
                // If the candidate contains the string RemoveFullStops removes, and the match
                // shows one more of that string right after the candidate, that one is added to
                // the candidate, unless the candidate contains resolved string 1376140637.
                if (strTemp.IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                {
                    if (mFullAcro.Value.IndexOf(strTemp + ResourceLoader.ResolveString(1376140629)) > -1)
                    {
                        if (strTemp.IndexOf(ResourceLoader.ResolveString(1376140637)) == -1) strTemp = strTemp + ResourceLoader.ResolveString(1376140629);
                    }
                }

                //! To remove punctuation
                string strEnding = strTemp.Substring(strTemp.Length - 1, 1);
                // Trailing punctuation is trimmed according to the candidate's last character. For
                // resolved string 1376139938, two other resolved strings are removed everywhere in
                // the candidate and a remaining final 1376139938 is cut. For 1376139946 or
                // 1376139954, only that last character is cut.
                if (strEnding == ResourceLoader.ResolveString(1376139938))
                {
                    strTemp = strTemp.Replace(ResourceLoader.ResolveString(1376139963), string.Empty);
                    strTemp = strTemp.Replace(ResourceLoader.ResolveString(1376139904), string.Empty);
                    if (strTemp.Substring(strTemp.Length - 1, 1) == ResourceLoader.ResolveString(1376139938))
                    {
                        strTemp = strTemp.Substring(0, strTemp.Length - 1);
                    }
                }
                else if (strEnding == ResourceLoader.ResolveString(1376139946) || strEnding == ResourceLoader.ResolveString(1376139954))
                {
                    strTemp = strTemp.Substring(0, strTemp.Length - 1);
                }

                //! If this acronym has not already been found in the Exclude list
                if (strFoundExcluded.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376140962)) == -1)
                {
                    //! Further check 
                    blnSkip = LettersAllRoman(strTemp, false);

                    // A candidate is skipped when LettersAllRoman accepts it (two or more
                    // characters, all in that method's permitted set) or when its whole match ends
                    // in '$'. Skipped candidates never reach the exclusion list or
                    // ListOfAllAcronyms.
                    if (blnSkip == false)
                    {
                        if (!string.IsNullOrEmpty(strLastChar))
                        {
                            if (System.Convert.ToChar(strLastChar) == '$')
                            {
                                blnSkip = true;
                            }
                        }
                    }

                    if (blnSkip == false)
                    {
                        // blnIsolated is reset for every match. Only an isolated candidate is
                        // checked against the exclusions or added to ListOfAllAcronyms.
                        blnIsolated = false;
                        strMatchValue = mFullAcro.Value.ToString();
                        strAcroNoStops = RemoveFullStops(strTemp);
                        // The size checks decide whether the match really isolates the candidate.
                        // Only candidates that pass (blnIsolated) go into a list.
                        if (strMatchValue.IndexOf(ResourceLoader.ResolveString(1376139927) + strTemp) > -1)
                        {
                            // When the match shows the candidate right after resolved string
                            // 1376139927, the three tests below accept it if it is followed by
                            // 1376139932, by 1376140004 or by the string RemoveFullStops removes.
                            if (strMatchValue.IndexOf(ResourceLoader.ResolveString(1376139927) + strTemp + ResourceLoader.ResolveString(1376139932)) > -1)
                            {
                                blnIsolated = true;
                            }
                            else if (strMatchValue.IndexOf(ResourceLoader.ResolveString(1376139927) + strTemp + ResourceLoader.ResolveString(1376140004)) > -1)
                            {
                                blnIsolated = true;
                            }
                            else if (strMatchValue.IndexOf(ResourceLoader.ResolveString(1376139927) + strTemp + ResourceLoader.ResolveString(1376140629)) > -1)
                            {
                                blnIsolated = true;

                            }
                            else if (strMatchValue.Length > (strAcroNoStops.Length - 1))
                            {
                                // This last test accepts any candidate that reaches it. The match
                                // contains strTemp, and RemoveFullStops only ever shortens its
                                // input, so with strTemp of 4 characters and strAcroNoStops of 2,
                                // a 6-character match gives 6 > 1.
                                blnIsolated = true;
                            }
                        }
                        else if (strMatchValue.IndexOf(ResourceLoader.ResolveString(1376140012) + strTemp) > -1)
                        {
                            // This branch applies only to matches that start with one of two
                            // resolved two-character strings, and only to candidates of at most 4
                            // characters that contain the string RemoveFullStops removes. The last
                            // two characters of the match are then read from the end. A capital A
                            // to Z (codes 65 to 90) isolates the candidate, a space (32) ends the
                            // scan, and anything else moves on to the next character. A match
                            // ending in 'X' is isolated at once, while one ending in a space is
                            // not.
                            if (strMatchValue.Substring(0, 2) == ResourceLoader.ResolveString(1376140021)
                            | strMatchValue.Substring(0, 2) == ResourceLoader.ResolveString(1376140026))
                            {
                                if (strTemp.IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                                {
                                    if (strTemp.Length <= 4)
                                    {
                                        for (int j = 1; j <= 2; j++)
                                        {
                                            intCharCode = System.Convert.ToChar(strMatchValue.Substring(strMatchValue.Length - j, 1));
                                            if (intCharCode <= 90)
                                            {
                                                if (intCharCode >= 65)
                                                {
                                                    blnIsolated = true;
                                                }
                                                else if (intCharCode == 32)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (strMatchValue.IndexOf(strTemp + ResourceLoader.ResolveString(1376139971)) > -1)
                        {
                            // A candidate followed in the match by resolved string 1376139971 is
                            // isolated, whatever precedes it.
                            blnIsolated = true;
                        }
                        if (blnIsolated == true)
                        {
                            // Excluded spellings are gathered in strFoundExcluded, wrapped in list
                            // markers, and counted in k. The test at the top of the loop skips a
                            // spelling already gathered, so k counts distinct excluded spellings;
                            // it later sizes the variant arrays.
                            if (strExcludedThisTime.IndexOf(ResourceLoader.ResolveString(1376140962) + strAcroNoStops.ToUpper() + ResourceLoader.ResolveString(1376140962)) > -1)
                            {
                                if (k == 0)
                                {
                                    // The first excluded hit starts the list with a marker, so
                                    // that every entry, the first included, can be found as
                                    // marker, entry, marker.
                                    strFoundExcluded = ResourceLoader.ResolveString(1376140962);
                                }
                                strFoundExcluded = strFoundExcluded + strTemp + ResourceLoader.ResolveString(1376140962);
                                k++;
                            }
                            else if (ListOfAllAcronyms.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376140962)) == -1)
                            {
                                // A new isolated candidate is appended to ListOfAllAcronyms unless
                                // it is already there, either on its own or followed by resolved
                                // string 1376139979.
                                if (ListOfAllAcronyms.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376139979)) == -1)
                                {
                                    ListOfAllAcronyms = ListOfAllAcronyms + strTemp + ResourceLoader.ResolveString(1376140962);
                                }
                            }
                        }
                    }
                }
            }

            // Both lists start with a marker, so their entries can be looked up marker-wrapped
            // like the others.
            string strBespokeForFindReplace1 = ResourceLoader.ResolveString(1376140962);
            string strBespokeForFindReplace2 = ResourceLoader.ResolveString(1376140962);

            if (blnFoundBespoke == true)
            {
                // Each bespoke find/replace row with a replacement reserves a slot in the variant
                // arrays. For example, 2 excluded hits plus 3 such rows give k = 2 + 3 = 5.
                for (int j = 0; j <= oStyle.arrFindReplace.GetUpperBound(0); j++)
                {
                    // Column 0 of each bespoke row goes into strBespokeForFindReplace1. The
                    // bespoke pass below searches that list to tell whether a spelling found in
                    // the document is a bespoke one.
                    if (!string.IsNullOrEmpty(oStyle.arrFindReplace[j, 0]))
                    {
                        strBespokeForFindReplace1 = strBespokeForFindReplace1 + oStyle.arrFindReplace[j, 0] + ResourceLoader.ResolveString(1376140962);
                    }
                    if (!string.IsNullOrEmpty(oStyle.arrFindReplace[j, 1]))
                    {
                        strBespokeForFindReplace2 = strBespokeForFindReplace2 + oStyle.arrFindReplace[j, 1] + ResourceLoader.ResolveString(1376140962);
                        // Column 1 of a bespoke row is treated as an excluded hit and raises k, so
                        // its spellings are generated and searched for in the document like the
                        // others.
                        if (string.IsNullOrEmpty(strFoundExcluded)) strFoundExcluded = ResourceLoader.ResolveString(1376140962);
                        strFoundExcluded = strFoundExcluded + oStyle.arrFindReplace[j, 1] + ResourceLoader.ResolveString(1376140962);
                        k++;
                    }
                }
            }
            string[] strExcludedEntries = new string[1];
            string[] strSpellingList = new string[1];
            string strSpellings = string.Empty;
            string strRegexMatch2 = string.Empty;
            string strSpacedLetters = string.Empty;
            string strListOfWordsMightBeAcros = string.Empty;
            // Indexed by variant row. They record whether a row matched a bespoke entry and which
            // bespoke row it was.
            bool[] blnBespokeRow = new bool[k + 1];
            int[] intBespokeRow = new int[k + 1];

            //! These two arrays store the acronym variants (string) and their counts (int)
            string[,] arrStrAcroDef = new string[(k), 3];
            // Both arrays have k rows of three columns. Column 0 holds a spelling, column 1 a
            // second spelling of the same letters, and column 2 the bespoke replacement text
            // (strings) or a bespoke flag (counts). The counts in columns 0 and 1 are occurrences
            // in the document. With k = 0 both arrays are empty and are returned as they are.
            int[,] arrIntAcroDef = new int[(k), 3];

            // Excluded and bespoke spellings are added to ListOfAllAcronyms, so that
            // AcronymsSentenceMethod searches for their definitions too.
            ListOfAllAcronyms = ListOfAllAcronyms + strFoundExcluded;

            if (k > 0)
            {
                // The character at each end is dropped before splitting, which leaves the entries
                // between the outer markers.
                strFoundExcluded = strFoundExcluded.Substring(1, strFoundExcluded.Length - 2);
                strExcludedEntries = strFoundExcluded.Split(';');

                // Each of the k entries becomes four search spellings, built in order because q =
                // 1 reuses the q = 0 result. q 0 is upper case without the RemoveFullStops string,
                // q 1 the same with all but the first letter lowered, q 2 upper case with resolved
                // string 1376139984 between the letters, and q 3 the entry as written, made safe
                // for a regex. For an entry 'abc' these are 'ABC', 'Abc', 'A', joiner, 'B',
                // joiner, 'C', and an escaped 'abc'.
                for (int j = 0; j < k; j++)
                {
                    for (int q = 0; q < 4; q++)
                    {
                        if (q == 0)
                        {
                            strTemp = RemoveFullStops(strExcludedEntries[j]);
                            strTemp = strTemp.ToUpper();
                        }
                        else if (q == 1)
                        {
                            strTemp = strTemp.Substring(0, 1) + strTemp.Substring(1, strTemp.Length - 1).ToLower();
                        }
                        else if (q == 2)
                        {
                            strTemp = strTemp.ToUpper();
                            strSpacedLetters = string.Empty;
                            for (int o = 0; o < strTemp.Length; o++)
                            {
                                if (o < (strTemp.Length - 1))
                                {
                                    strSpacedLetters = strSpacedLetters + strTemp.Substring(o, 1) + ResourceLoader.ResolveString(1376139984);
                                }
                                else
                                {
                                    strSpacedLetters = strSpacedLetters + strTemp.Substring(o, 1);
                                }
                            }
                            strTemp = string.Copy(strSpacedLetters);
                        }
                        else if (q == 3)
                        {
                            strTemp = string.Copy(strExcludedEntries[j]);
                            TextAdjuster oText = new TextAdjuster(strTemp);
                            strTemp = oText.MakeSafeForRegex(false);
                        }
                        // Only spellings not yet listed are kept. The word-case form from q 1 goes
                        // to strListOfWordsMightBeAcros instead of strSpellings, and only when it
                        // is longer than 2 characters, because it is first checked against the
                        // document below.
                        if (strSpellings.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376140962)) == -1)
                        {
                            if (q != 1)
                            {
                                if (String.IsNullOrEmpty(strSpellings)) strSpellings = ResourceLoader.ResolveString(1376140962);
                                strSpellings = strSpellings + strTemp + ResourceLoader.ResolveString(1376140962);
                            }
                            else
                            {
                                if (strTemp.Length > 2)
                                {
                                    strListOfWordsMightBeAcros = strListOfWordsMightBeAcros + strTemp + ResourceLoader.ResolveString(1376140962);
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strSpellings))
                {
                    if (!string.IsNullOrEmpty(strListOfWordsMightBeAcros))
                    {
                        // The word-case forms are searched for in the document, and each distinct
                        // group-1 capture joins strSpellings. Word forms whose captures do not
                        // appear in the text are never searched for as spellings.
                        strSpellingList = strListOfWordsMightBeAcros.Split(';');
                        ArrayAdjuster oWordsArray = new ArrayAdjuster(strSpellingList);
                        strSpellingList = oWordsArray.SortItRevOneD();
                        strRegexMatch2 = ResourceLoader.ResolveString(1376139993) + oWordsArray.fnBigPattern();
                        strRegexMatch2 = strRegexMatch2.Substring(0, strRegexMatch2.Length - 1) + ResourceLoader.ResolveString(1376139782);
                        Regex rX_Words = new Regex(strRegexMatch2);
                        System.Text.RegularExpressions.MatchCollection mcWords = rX_Words.Matches(docTextForRegex);
                        foreach (Match mWord in mcWords)
                        {
                            strTemp = mWord.Groups[1].ToString();
                            if (strSpellings.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376140962)) == -1)
                            {
                                strSpellings = strSpellings + strTemp + ResourceLoader.ResolveString(1376140962);
                            }
                        }
                    }
                    // Only the leading character is dropped before this split. The adjuster then
                    // sorts the spellings and fnBigPattern turns them into one pattern, whose
                    // group 1 captures the spelling found.
                    strSpellings = strSpellings.Substring(1, strSpellings.Length - 1);
                    strSpellingList = strSpellings.Split(';');
                    ArrayAdjuster oMultiArray = new ArrayAdjuster(strSpellingList);
                    strSpellingList = oMultiArray.SortItRevOneD();
                    strRegexMatch2 = ResourceLoader.ResolveString(1376139799) + oMultiArray.fnBigPattern();
                    strRegexMatch2 = strRegexMatch2.Substring(0, strRegexMatch2.Length - 1) + ResourceLoader.ResolveString(1376139805);

                    string strTemp2 = string.Empty;
                    string strTemp3 = string.Empty;

                    // The pattern runs over docTextForRegex. strRegexMatch2 is emptied so that it
                    // can collect the spellings that take a slot below, each after resolved string
                    // 1376139890, and it becomes the method's return value.
                    Regex rX_FullAcro2 = new Regex(strRegexMatch2);
                    System.Text.RegularExpressions.MatchCollection mcFullAcro2 = rX_FullAcro2.Matches(docTextForRegex);
                    strRegexMatch2 = string.Empty;

                    if (OnProgressUpdated != null)
                    {
                        OnProgressUpdated(0, mcFullAcro2.Count, 25, 0);
                    }
                    foreach (Match mFullAcro2 in mcFullAcro2)
                    {
                        if (OnProgressUpdated != null)
                        {
                            OnProgressUpdated(1, 0, 0, 0);
                        }
                        strTemp = mFullAcro2.Groups[1].ToString();

                        // Every spelling found, whether it gets a slot or not, is added to
                        // ListOfAllAcronyms if it is not there yet.
                        if (ListOfAllAcronyms.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376140962)) == -1)
                        {
                            if (ListOfAllAcronyms.IndexOf(ResourceLoader.ResolveString(1376140962) + strTemp + ResourceLoader.ResolveString(1376139979)) == -1)
                            {
                                ListOfAllAcronyms = ListOfAllAcronyms + strTemp + ResourceLoader.ResolveString(1376140962);
                            }
                        }
                        // A spelling containing the string RemoveFullStops removes gets one more
                        // of it appended, the same form candidates take at the start of the
                        // method.
                        if (strTemp.IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                        {
                            strTemp = strTemp + ResourceLoader.ResolveString(1376140629);
                        }
                        // Rows are tried in order. An empty row takes the spelling as its first
                        // form with count 1. A row whose first form starts with the same character
                        // counts an identical spelling. When the two spellings are equal after
                        // RemoveFullStops and upper-casing, the row takes this one as its second
                        // form, or counts it when it already is that form, and any third spelling
                        // of those letters stops the search uncounted. 'ABC', 'Abc', 'ABC' give
                        // row 0 = 'ABC' (2) and 'Abc' (1). A spelling finding no row once all k
                        // rows are used is dropped.
                        for (int j = 0; j < k; j++)
                        {
                            if (arrIntAcroDef[j, 0] != 0)
                            {
                                if (strTemp.Substring(0, 1) == arrStrAcroDef[j, 0].Substring(0, 1))
                                {
                                    if (strTemp != arrStrAcroDef[j, 0])
                                    {
                                        strTemp2 = string.Copy(arrStrAcroDef[j, 0]);
                                        strTemp3 = string.Copy(strTemp);
                                        strTemp2 = RemoveFullStops(strTemp2);
                                        strTemp3 = RemoveFullStops(strTemp3);
                                        strTemp2 = strTemp2.ToUpper();
                                        strTemp3 = strTemp3.ToUpper();
                                        if (strTemp2 == strTemp3)
                                        {
                                            if (string.IsNullOrEmpty(arrStrAcroDef[j, 1]))
                                            {
                                                arrStrAcroDef[j, 1] = string.Copy(strTemp);
                                                strRegexMatch2 = strRegexMatch2 + ResourceLoader.ResolveString(1376139890) + strTemp;
                                                arrIntAcroDef[j, 1]++;
                                            }
                                            else if (strTemp == arrStrAcroDef[j, 1])
                                            {
                                                arrIntAcroDef[j, 1]++;
                                            }
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        arrIntAcroDef[j, 0]++;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                arrStrAcroDef[j, 0] = string.Copy(strTemp);
                                strRegexMatch2 = strRegexMatch2 + ResourceLoader.ResolveString(1376139890) + strTemp;
                                arrIntAcroDef[j, 0] = 1;
                                break;
                            }
                        }

                    }
                    // The bespoke pass runs only when FunctionChooser was 10 and a bespoke style
                    // exists. For each row, the first form and then the second are compared with
                    // bespoke column 0, and the loop over q stops at the first form with a zero
                    // count.
                    if (blnFoundBespoke == true)
                    {
                        for (int j = 0; j <= arrIntAcroDef.GetUpperBound(0); j++)
                        {
                            bool blnMatchFound = false;
                            //! Run searches over both variants to see if any match the bespoke style
                            for (int q = 0; q < 2; q++)
                            {
                                if (arrIntAcroDef[j, q] > 0)
                                {
                                    if (strBespokeForFindReplace1.IndexOf(ResourceLoader.ResolveString(1376140962) + (arrStrAcroDef[j, q]) + ResourceLoader.ResolveString(1376140962)) > -1)
                                    {
                                        for (int m = 0; m <= oStyle.arrFindReplace.GetUpperBound(0); m++)
                                        {
                                            if (arrStrAcroDef[j, q] == oStyle.arrFindReplace[m, 0])
                                            {
                                                blnBespokeRow[j] = true;
                                                intBespokeRow[j] = m;
                                                blnMatchFound = true;
                                                // A bespoke hit sets the flag in count column 2 and,
                                                // when the bespoke row has text in column 2, copies
                                                // it into string column 2.
                                                arrIntAcroDef[j, 2] = 1;
                                                if (!string.IsNullOrEmpty(oStyle.arrFindReplace[intBespokeRow[j], 2]))
                                                {
                                                    arrStrAcroDef[j, 2] = string.Copy(oStyle.arrFindReplace[intBespokeRow[j], 2]);
                                                }
                                                // When the first form matched, the second form's
                                                // text becomes bespoke column 1, but its count is
                                                // left as it was. When the second form matched, the
                                                // two forms swap text and counts, so the matched
                                                // spelling moves to column 0.
                                                if (q == 0)
                                                {
                                                    arrStrAcroDef[j, 1] = string.Copy(oStyle.arrFindReplace[intBespokeRow[j], 1]);
                                                }
                                                else
                                                {
                                                    strTemp = string.Copy(arrStrAcroDef[j, 1]);
                                                    int intTemp = arrIntAcroDef[j, 1];
                                                    arrStrAcroDef[j, 1] = string.Copy(arrStrAcroDef[j, 0]);
                                                    arrIntAcroDef[j, 1] = arrIntAcroDef[j, 0];
                                                    arrStrAcroDef[j, 0] = string.Copy(strTemp);
                                                    arrIntAcroDef[j, 0] = intTemp;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                                //! If bespoke style finds a match, skip to next iteration
                                if (blnMatchFound == true)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    //! To order the arrays by incidence
                    int intX = 0;
                    // intX is the next row to write as the arrays are packed to the front.
                    // Bespoke-flagged rows move as they are. Other rows are kept only if both
                    // forms were seen, arranged so that column 0 holds the less frequent form and
                    // column 1 the more frequent, with a tie putting the old second form first.
                    // Rows with one form are cleared, and rows never used stay where they are.
                    // 'ABC' seen 5 times and 'Abc' 2 times end as 'Abc' (2) and 'ABC' (5).
                    int intY = 0;
                    string strArrStrMove = string.Empty;
                    for (int j = 0; j < k; j++)
                    {
                        if (arrIntAcroDef[j, 2] == 0)
                        {
                            if (arrIntAcroDef[j, 0] > 0)
                            {
                                if (arrIntAcroDef[j, 1] > 0)
                                {
                                    if (j != intX)
                                    {
                                        if (arrIntAcroDef[j, 0] < arrIntAcroDef[j, 1])
                                        {
                                            arrStrAcroDef[intX, 0] = string.Copy(arrStrAcroDef[j, 0]);
                                            arrStrAcroDef[intX, 1] = string.Copy(arrStrAcroDef[j, 1]);
                                            arrIntAcroDef[intX, 0] = arrIntAcroDef[j, 0];
                                            arrIntAcroDef[intX, 1] = arrIntAcroDef[j, 1];

                                        }
                                        else
                                        {
                                            arrStrAcroDef[intX, 1] = string.Copy(arrStrAcroDef[j, 0]);
                                            arrStrAcroDef[intX, 0] = string.Copy(arrStrAcroDef[j, 1]);
                                            arrIntAcroDef[intX, 1] = arrIntAcroDef[j, 0];
                                            arrIntAcroDef[intX, 0] = arrIntAcroDef[j, 1];

                                        }
                                        arrIntAcroDef[j, 0] = 0;
                                        arrIntAcroDef[j, 1] = 0;
                                        arrStrAcroDef[j, 0] = string.Empty;
                                        arrStrAcroDef[j, 1] = string.Empty;
                                    }
                                    else
                                    {
                                        if (arrIntAcroDef[j, 0] >= arrIntAcroDef[j, 1])
                                        {
                                            strArrStrMove = string.Copy(arrStrAcroDef[j, 0]);
                                            arrStrAcroDef[intX, 0] = string.Copy(arrStrAcroDef[j, 1]);
                                            arrStrAcroDef[intX, 1] = string.Copy(strArrStrMove);
                                            intY = arrIntAcroDef[j, 0];
                                            arrIntAcroDef[intX, 0] = arrIntAcroDef[j, 1];
                                            arrIntAcroDef[intX, 1] = intY;
                                        }
                                    }
                                    intX++;
                                }
                                else
                                {
                                    arrIntAcroDef[j, 0] = 0;
                                    arrStrAcroDef[j, 0] = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            if (j != intX)
                            {
                                arrStrAcroDef[intX, 0] = string.Copy(arrStrAcroDef[j, 0]);
                                arrStrAcroDef[intX, 1] = string.Copy(arrStrAcroDef[j, 1]);
                                if (!string.IsNullOrEmpty(arrStrAcroDef[j, 2]))
                                {
                                    arrStrAcroDef[intX, 2] = string.Copy(arrStrAcroDef[j, 2]);
                                }
                                arrIntAcroDef[intX, 0] = arrIntAcroDef[j, 0];
                                arrIntAcroDef[intX, 1] = arrIntAcroDef[j, 1];
                                arrIntAcroDef[intX, 2] = arrIntAcroDef[j, 2];
                                arrIntAcroDef[j, 0] = 0;
                                arrIntAcroDef[j, 1] = 0;
                                arrIntAcroDef[j, 2] = 0;
                                arrStrAcroDef[j, 0] = string.Empty;
                                arrStrAcroDef[j, 1] = string.Empty;
                                arrStrAcroDef[j, 2] = string.Empty;
                            }
                            intX++;
                        }
                    }

                    // The adjuster sorts both arrays by ref. The string array is then replaced by
                    // ReduceMultiArraySize(0, intX), intX being the number of kept rows; the count
                    // array is not passed to that call.
                    MultiArrayAdjuster oMultiArrayTwo = new MultiArrayAdjuster(arrStrAcroDef);
                    oMultiArrayTwo.SortItTwoArrays(ref arrStrAcroDef, ref arrIntAcroDef);
                    arrStrAcroDef = oMultiArrayTwo.ReduceMultiArraySize(0, intX);
                }
            }
            // arrString and arrInt receive the packed variant rows, and the returned string lists
            // each slotted spelling after resolved string 1376139890. When nothing was excluded or
            // bespoke, k is 0, both arrays are empty and the string returned is empty.
            arrString = arrStrAcroDef;
            arrInt = arrIntAcroDef;
            return strRegexMatch2;
        }

        //! To find the definitions of the accepted acronyms at their first instance and store them in arrAcronymMatches
        public string AcronymsSentenceMethod()
        {
            // strShortWords is used later to test the first and last words of a definition.
            // strCommonAcronyms lists acronyms that get no row at all.
            string strShortWords = ResourceLoader.ResolveString(1376139898);
            string strCommonAcronyms = ResourceLoader.ResolveString(1376140085);
            // When GetInitialList has not run, the list starts as a single marker. oStyle is read
            // without a null check, so it must be set before calling.
            if (string.IsNullOrEmpty(ListOfAllAcronyms)) ListOfAllAcronyms = ResourceLoader.ResolveString(1376140962);
            // Every non-empty bespoke column-0 entry is added, so bespoke acronyms get a row even
            // when they were not found as candidates. A bespoke acronym that was also found then
            // appears twice in the list.
            if (oStyle.BespokeExists == true)
            {
                for (int i = 0; i <= oStyle.arrFindReplace.GetUpperBound(0); i++)
                {
                    if (!string.IsNullOrEmpty(oStyle.arrFindReplace[i, 0]))
                    {
                        ListOfAllAcronyms = ListOfAllAcronyms + oStyle.arrFindReplace[i, 0] + ResourceLoader.ResolveString(1376140962);
                    }
                }
            }

            string[] strArray1 = ListOfAllAcronyms.Split(';');
            string listOfAccepted = ResourceLoader.ResolveString(1376140962);

            for (int i = 0; i < strArray1.Length; i++)
            {
                if (!string.IsNullOrEmpty(strArray1[i]))
                {
                    // An entry is dropped when its upper-case form is in strCommonAcronyms; the
                    // others keep their own spelling.
                    if (strCommonAcronyms.IndexOf(ResourceLoader.ResolveString(1376140962) + strArray1[i].ToUpper() + ResourceLoader.ResolveString(1376140962)) == -1)
                    {
                        listOfAccepted = listOfAccepted + strArray1[i] + ResourceLoader.ResolveString(1376140962);
                    }
                }
            }

            string[] strArray2 = listOfAccepted.Split(';');
            ArrayAdjuster oMultiArray = new ArrayAdjuster(strArray2);
            // The return value of SortItRevOneD is not kept here. The rows follow strArray2, and
            // fnBigPattern below is taken from the same adjuster.
            oMultiArray.SortItRevOneD();

            // One row per entry of strArray2, with empty entries giving rows that have nothing in
            // column 1. Column 1 holds the acronym, 2 the main definition, 4 an alternative
            // definition, 5 to 10 variants of the main and 11 to 16 variants of the alternative.
            // This method does not write columns 0, 3 and 17.
            arrAcronymMatches = new string[strArray2.Length, 18];
            for (int i = 0; i < strArray2.Length; i++)
            {
                if (!string.IsNullOrEmpty(strArray2[i]))
                {
                    arrAcronymMatches[i, 1] = string.Copy(strArray2[i]);
                }
            }
            // When fnBigPattern adds nothing there are no accepted acronyms. The search is then
            // skipped and every definition column stays empty.
            string strBigPattern = ResourceLoader.ResolveString(1376139437) + oMultiArray.fnBigPattern();
            if (strBigPattern != ResourceLoader.ResolveString(1376139437))
            {
                // The pattern's last character becomes resolved string 1376139445, and each
                // RemoveFullStops string is replaced by resolved string 1376139984, the joiner
                // GetInitialList also places between letters.
                strBigPattern = strBigPattern.Substring(0, strBigPattern.Length - 1) + ResourceLoader.ResolveString(1376139445);
                strBigPattern = strBigPattern.Replace(ResourceLoader.ResolveString(1376140629), ResourceLoader.ResolveString(1376139984));

                // Split('(') gives one more piece than there are '(' characters, so this value is
                // the '(' count minus one; for 4 of them it is 5 - 2 = 3. It shifts the group
                // numbers read below, because the groups of each strBigPattern copy come before
                // those of the later parts.
                int intNumberOfAccepted = strBigPattern.Split('(').Length - 2;

                // Seven pieces hold strBigPattern three times, one copy per form. With n =
                // intNumberOfAccepted, the acronym is captured by group 3 for forms 1 and 2, by
                // group 6 + n for form 2 and by group 8 + 2n for form 3. The group just before
                // each of these supplies the text that strNewAcro2 is built from.
                string[] strTemp = new string[] {ResourceLoader.ResolveString(1376139453), strBigPattern, ResourceLoader.ResolveString(1376139403), strBigPattern,
                        ResourceLoader.ResolveString(1376139502), strBigPattern, ResourceLoader.ResolveString(1376139456)};
                Regex rX_FullAcro = new Regex(String.Concat(strTemp));
                System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_FullAcro.Matches(docTextForRegex);

                // number of instances to search for
                int numOfInstances = mcFullAcro.Count;

                //! Store the returned results in arrays
                int[] intForm = new int[numOfInstances];
                // Parallel arrays indexed by match number. intForm holds the form (1, 2 or 3, or 0
                // for rejected), intRow the row in strArray2, strMatchText the matched text, and
                // strNewAcro2 the acronym as a regex piece.
                string[] strNewAcro = new string[numOfInstances];
                string[] strNewAcro2 = new string[numOfInstances];
                int[] intRow = new int[numOfInstances];
                string[] strMatchText = new string[numOfInstances];

                // x indexes the parallel arrays and advances for every match, including matches
                // whose value is empty, so slot x always belongs to match x.
                int x = 0;
                if (OnProgressUpdated != null)
                {
                    OnProgressUpdated(0, numOfInstances, 25, 0);
                }

                foreach (Match mFullAcro in mcFullAcro)
                {
                    if (OnProgressUpdated != null)
                    {
                        OnProgressUpdated(1, 0, 0, 0);
                    }
                    if (!string.IsNullOrEmpty(mFullAcro.Value.ToString()))
                    {
                        //! Store the value
                        strMatchText[x] = mFullAcro.Value.ToString();
                        string strFoundAcro = string.Empty;
                        // Which acronym group is filled decides the form. intForm stays 0 when the
                        // capture is not one of the rows of strArray2.
                        if (!string.IsNullOrEmpty(mFullAcro.Groups[3].ToString()))
                        {
                            strNewAcro[x] = mFullAcro.Groups[3].ToString();

                            // intRow[x] stays 0 when no entry equals the capture. The equality
                            // test after the loop therefore both confirms a hit and rejects a
                            // capture that matches no row, unless it equals row 0 itself.
                            for (int j = 0; j <= strArray2.GetUpperBound(0); j++)
                            {
                                if (strNewAcro[x] == strArray2[j])
                                {
                                    intRow[x] = j;
                                    break;
                                }
                            }
                            if (strNewAcro[x] == strArray2[intRow[x]])
                            {
                                // The first two characters of the match decide between forms 1 and
                                // 2: a carriage return (code 13) in either of them gives form 2.
                                int intFirstCode = System.Convert.ToInt32(System.Convert.ToChar(strMatchText[x].Substring(0, 1)));
                                int intSecondCode = System.Convert.ToInt32(System.Convert.ToChar(strMatchText[x].Substring(1, 1)));

                                if (!(intSecondCode == 13) & !(intFirstCode == 13))
                                {
                                    strFoundAcro = mFullAcro.Groups[2].ToString();

                                    int intLastCode = System.Convert.ToInt32(System.Convert.ToChar(strMatchText[x].Substring(strMatchText[x].Length - 1, 1)));
                                    // Two leading spaces (code 32) with no ')' (41) at the end
                                    // also give form 2. Anything else is form 1, whose surrounding
                                    // punctuation is carried into the piece built for it.
                                    if ((intSecondCode == 32) & (intFirstCode == 32) & !(intLastCode == 41))
                                    {
                                        intForm[x] = 2;
                                        // strNewAcro2 is the regex piece for this hit: the group-2
                                        // text followed by resolved string 1376139482.
                                        strNewAcro2[x] = strFoundAcro + ResourceLoader.ResolveString(1376139482);
                                    }
                                    else
                                    {
                                        intForm[x] = 1;
                                        // This variable stores the starting bracket if required
                                        string strOpenBracket = string.Empty;

                                        // Group 1 holds what comes before the capture. Unless it
                                        // equals resolved string 1376139296, it is trimmed of
                                        // spaces, and when it starts with resolved string
                                        // 1376139437, has that string second, or is just
                                        // 1376139313, it is rewritten into strOpenBracket, which
                                        // goes in front of the captured text in strNewAcro2.
                                        string strRegexMatchPunct = mFullAcro.Groups[1].ToString();
                                        if (strRegexMatchPunct != ResourceLoader.ResolveString(1376139296))
                                        {
                                            strRegexMatchPunct = strRegexMatchPunct.Trim(' ');
                                            if (!string.IsNullOrEmpty(strRegexMatchPunct))
                                            {
                                                if (strRegexMatchPunct.Substring(0, 1) == ResourceLoader.ResolveString(1376139437))
                                                {
                                                    strOpenBracket = string.Copy(strRegexMatchPunct);
                                                    strOpenBracket = strOpenBracket.Replace(ResourceLoader.ResolveString(1376139437), ResourceLoader.ResolveString(1376139304));
                                                    strOpenBracket = strOpenBracket.Replace(ResourceLoader.ResolveString(1376139313), ResourceLoader.ResolveString(1376139321));
                                                    strOpenBracket = strOpenBracket.Replace(ResourceLoader.ResolveString(1376139890), ResourceLoader.ResolveString(1376139278));
                                                }
                                                else
                                                {
                                                    if (strRegexMatchPunct.Length > 1)
                                                    {
                                                        if (strRegexMatchPunct.Substring(1, 1) == ResourceLoader.ResolveString(1376139437))
                                                        {
                                                            strRegexMatchPunct = mFullAcro.Groups[1].ToString();
                                                            strRegexMatchPunct = strRegexMatchPunct.Substring(1, strRegexMatchPunct.Length - 1);
                                                            strOpenBracket = ResourceLoader.ResolveString(1376139287) + strRegexMatchPunct.Trim();
                                                        }
                                                    }
                                                    else if (strRegexMatchPunct.Substring(0, 1) == ResourceLoader.ResolveString(1376139313))
                                                    {
                                                        strOpenBracket = ResourceLoader.ResolveString(1376139287) + strRegexMatchPunct;
                                                    }
                                                }

                                            }
                                        }
                                        // This variable stores the finishing bracket if required
                                        string strCloseBracket = string.Empty;

                                        // The closing group sits at n + 4. Unless it equals
                                        // resolved string 1376139296, it is appended after
                                        // resolved string 1376139287 as strCloseBracket.
                                        if (mFullAcro.Groups[intNumberOfAccepted + 4].ToString() != ResourceLoader.ResolveString(1376139296))
                                        {
                                            strCloseBracket = ResourceLoader.ResolveString(1376139287) + mFullAcro.Groups[intNumberOfAccepted + 4];
                                        }

                                        // Resolved string 1376139296 is put between strOpenBracket
                                        // and the captured text only when the match has resolved
                                        // string 1376139295 right before that text.
                                        if (strMatchText[x].IndexOf(ResourceLoader.ResolveString(1376139295) + strFoundAcro) == -1)
                                        {
                                            strNewAcro2[x] = strOpenBracket + strFoundAcro + strCloseBracket;
                                        }
                                        else
                                        {
                                            strNewAcro2[x] = strOpenBracket + ResourceLoader.ResolveString(1376139296) + strFoundAcro + strCloseBracket;
                                        }
                                    }
                                }
                                else
                                {
                                    intForm[x] = 2;
                                    strFoundAcro = mFullAcro.Groups[2].ToString();
                                    strNewAcro2[x] = strFoundAcro + ResourceLoader.ResolveString(1376139482);
                                }
                            }
                        }
                        else
                        {
                            // With group 3 empty, form 2 is tried through the second copy of the
                            // pattern (acronym group 6 + n, text group 5 + n), and after that form
                            // 3 through the third copy.
                            if (!string.IsNullOrEmpty(mFullAcro.Groups[6 + intNumberOfAccepted].ToString()))
                            {
                                strNewAcro[x] = mFullAcro.Groups[6 + intNumberOfAccepted].ToString();
                                for (int i = 0; i <= strArray2.GetUpperBound(0); i++)
                                {
                                    if (strNewAcro[x] == strArray2[i])
                                    {
                                        intRow[x] = i;
                                        break;
                                    }
                                }
                                if (strNewAcro[x] == strArray2[intRow[x]])
                                {
                                    intForm[x] = 2;
                                    // The piece ends in resolved string 1376139304 when the match
                                    // lacks 1376139313, or in 1376139321 when it has 1376139313
                                    // but lacks 1376139437.
                                    strFoundAcro = mFullAcro.Groups[5 + intNumberOfAccepted].ToString();
                                    if (strMatchText[x].IndexOf(ResourceLoader.ResolveString(1376139313)) == -1)
                                    {
                                        strNewAcro2[x] = strFoundAcro + ResourceLoader.ResolveString(1376139304);
                                    }
                                    else if (strMatchText[x].IndexOf(ResourceLoader.ResolveString(1376139437)) == -1)
                                    {
                                        strNewAcro2[x] = strFoundAcro + ResourceLoader.ResolveString(1376139321);
                                    }
                                    else
                                    {
                                        // A second-form match that contains both bracket
                                        // characters is dropped (form 0).
                                        intForm[x] = 0;
                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(mFullAcro.Groups[8 + 2 * intNumberOfAccepted].ToString()))
                                {
                                    strNewAcro[x] = mFullAcro.Groups[8 + 2 * intNumberOfAccepted].ToString();
                                    for (int i = 0; i <= strArray2.GetUpperBound(0); i++)
                                    {
                                        if (strNewAcro[x] == strArray2[i])
                                        {
                                            intRow[x] = i;
                                            break;
                                        }
                                    }
                                    if (strNewAcro[x] == strArray2[intRow[x]])
                                    {
                                        // Form 3 takes its text from group 7 + 2n and ends the
                                        // piece with resolved string 1376139296.
                                        intForm[x] = 3;
                                        strFoundAcro = mFullAcro.Groups[7 + 2 * intNumberOfAccepted].ToString();
                                        strNewAcro2[x] = strFoundAcro + ResourceLoader.ResolveString(1376139296);
                                    }
                                }
                            }
                        }

                        // x counts matches, not rows, so this adjustment is applied only to the
                        // first strArray2.Length matches.
                        if (x <= (strArray2.GetUpperBound(0)))
                        {
                            if (!string.IsNullOrEmpty(strNewAcro2[x]))
                            {
                                int intNonSpacePos = strNewAcro2[x].IndexOf(ResourceLoader.ResolveString(1376139313));
                                if (intNonSpacePos > -1)
                                {
                                    if (strNewAcro2[x].IndexOf(ResourceLoader.ResolveString(1376139321)) == -1)
                                    {
                                        // When the piece contains 1376139313 but not 1376139321,
                                        // the character just before 1376139313 is replaced by
                                        // resolved string 1376139287. For a position of 4,
                                        // characters 0 to 2 are kept, character 3 is dropped and
                                        // the rest follows from 4. At position 0 the string is
                                        // simply put in front.
                                        if (intNonSpacePos > 0)
                                        {
                                            strNewAcro2[x] = strNewAcro2[x].Substring(0, intNonSpacePos - 1) + ResourceLoader.ResolveString(1376139287) +
                                               strNewAcro2[x].Substring(intNonSpacePos, strNewAcro2[x].Length - intNonSpacePos);
                                        }
                                        else
                                        {
                                            strNewAcro2[x] = ResourceLoader.ResolveString(1376139287) + strNewAcro2[x];
                                        }
                                    }
                                }
                            }
                        }
                    }
                    x++;
                }
                // In the second stage, each row's matches are taken in document order and their
                // definition is searched for in the sentence around them.
                for (int i = 0; i < strArray2.GetUpperBound(0); i++)
                {
                    bool blnFirstInstance = true;
                    int intLastChapter = 0;
                    // strCont starts as the plain text dt, not docTextForRegex. It is cut after
                    // each located hit, so the next search begins past it.
                    string strCont = string.Copy(dt);

                    for (int j = 0; j < numOfInstances; j++)
                    {
                        if (intRow[j] != i)
                        {
                            continue;
                        }
                        int intRankToSearch = intForm[j];
                        string strFindReplace = string.Empty;
                        string strAcroDef = string.Empty;
                        // strNewAcro2 is null for matches that got no form, and string.Copy then
                        // throws. The catch leaves strAcroDef empty, so the hit is skipped below.
                        try
                        {
                            strFindReplace = string.Copy(strNewAcro2[j]);
                            strFindReplace = strFindReplace.Replace(ResourceLoader.ResolveString(1376140629), ResourceLoader.ResolveString(1376139984));
                            strAcroDef = string.Copy(strMatchText[j]);
                        }
                        catch (Exception) { }

                        if (blnFirstInstance == true)
                        {
                            blnFirstInstance = false;
                        }
                        else
                        {
                            // From the second hit on, strCont is cut at intLastChapter, one past
                            // the end of the previous hit, and positions become relative to the
                            // cut text. For a hit at 120 whose match is 30 long, the next search
                            // starts at 151. After a miss intLastChapter is 0 and nothing is cut.
                            strCont = strCont.Substring(intLastChapter, strCont.Length - intLastChapter);
                        }

                        string strDefinitionFound = string.Empty;
                        int intSkipped = 0;
                        int intSkippedTotal = 0;
                        bool blnLocated = false;
                        int locateString = -1;
                        if (!string.IsNullOrEmpty(strAcroDef))
                        {
                            locateString = strCont.IndexOf(strAcroDef);
                        }
                        if (locateString > -1)
                        {
                            blnLocated = true;
                            // A match that does not start with resolved string 1376139296 is
                            // rejected when a letter stands just before it. intLastChapter still
                            // moves past the rejected hit.
                            if (strAcroDef.Substring(0, 1) != ResourceLoader.ResolveString(1376139296))
                            {
                                if (locateString > 0)
                                {
                                    string strPriorChar = strCont.Substring(locateString - 1, 1);
                                    TextAdjuster oPrior = new TextAdjuster(strPriorChar);
                                    if (oPrior.IsCharacterLowercase(0))
                                    {
                                        blnLocated = false;
                                    }
                                    else if (oPrior.IsCharacterUppercase(0))
                                    {
                                        blnLocated = false;
                                    }
                                }
                            }
                            intLastChapter = locateString + strAcroDef.Length + 1;
                        }
                        else
                        {
                            intLastChapter = 0;
                        }
                        if (blnLocated == false)
                        {
                            continue;
                        }

                        // The sentence is taken from strCont around the matched text, and every
                        // definition pattern below runs on it.
                        string strSentence = ReturnSentence(strCont, locateString, locateString + strAcroDef.Length, false);
                        string strSentenceUpper = strSentence.ToUpper();
                        // strAcroClean is the acronym without the RemoveFullStops string. Its
                        // first and last letters, each in both cases, drive the definition
                        // patterns.
                        string strAcroClean = strArray2[i].Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                        int intAcroLength = strAcroClean.Length;
                        string strFirstLetters = strAcroClean.Substring(0, 1);
                        string strLastLetters = strAcroClean.Substring(strAcroClean.Length - 1, 1);
                        string strCheckChar;
                        // If the last letter, upper-cased, equals resolved string 1376139364, the
                        // letter before it joins the last letters. The apostrophe test (codes 8217
                        // and 39) picks the same character either way.
                        if (strLastLetters.ToUpper() == ResourceLoader.ResolveString(1376139364))
                        {
                            strCheckChar = strAcroClean.Substring(intAcroLength - 2, 1);
                            int intCharCode = System.Convert.ToInt32(System.Convert.ToChar(strCheckChar));
                            if (intCharCode == 8217 | intCharCode == 39)
                            {
                                strLastLetters = strLastLetters + strAcroClean.Substring(intAcroLength - 2, 1);
                            }
                            else
                            {
                                strLastLetters = strLastLetters + strCheckChar;
                            }
                        }
                        // Each set holds the upper then the lower form, so 'b' becomes 'Bb'.
                        strFirstLetters = strFirstLetters.ToUpper() + strFirstLetters.ToLower();
                        strLastLetters = strLastLetters.ToUpper() + strLastLetters.ToLower();
                        int intPosition = 0;
                        // When the acronym's last character is in resolved list 1376139372 at a
                        // position after the first, and the sentence has 1376139376 (or else
                        // 1376139335) with a character from that same list two places after it,
                        // resolved string 1376139340 joins the last letters.
                        if (ResourceLoader.ResolveString(1376139372).IndexOf(strAcroClean.Substring(strAcroClean.Length - 1, 1)) > 0)
                        {
                            intPosition = strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139376));
                            if (intPosition == -1)
                            {
                                intPosition = strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139335));
                            }
                            if (intPosition != -1)
                            {
                                if (intPosition < strSentenceUpper.Length - 2)
                                {
                                    string strNextChar = strSentenceUpper.Substring(intPosition + 2, 1);
                                    if (ResourceLoader.ResolveString(1376139372).IndexOf(strNextChar) > -1)
                                    {
                                        strLastLetters = strLastLetters + ResourceLoader.ResolveString(1376139340);
                                    }
                                }
                            }
                        }
                        if (intAcroLength > 2)
                        {
                            // For acronyms longer than 2, the last two characters are looked up,
                            // marker-wrapped, in list 1376139349. Positions 1 and 4 each add
                            // letters when the sentence holds their resolved string, and any other
                            // position above 0 changes nothing. Position 0 or no hit moves on to
                            // the last three characters, looked up the same way in list
                            // 1376139658, where positions 1 and 5 act.
                            intPosition = ResourceLoader.ResolveString(1376139349).IndexOf(ResourceLoader.ResolveString(1376140962) + strAcroClean.Substring(strAcroClean.Length - 2, 2) + ResourceLoader.ResolveString(1376140962));
                            if (intPosition > 0)
                            {
                                if (intPosition == 1)
                                {
                                    if (strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139687)) > -1)
                                    {
                                        strLastLetters = strLastLetters + ResourceLoader.ResolveString(1376139698);
                                    }
                                }
                                else if (intPosition == 4)
                                {
                                    if (strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139707)) > -1)
                                    {
                                        strLastLetters = strLastLetters + ResourceLoader.ResolveString(1376139340);
                                    }
                                }
                            }
                            else
                            {
                                intPosition = ResourceLoader.ResolveString(1376139658).IndexOf(ResourceLoader.ResolveString(1376140962) + strAcroClean.Substring(strAcroClean.Length - 3, 3) + ResourceLoader.ResolveString(1376140962));
                                if (intPosition > 0)
                                {
                                    if (intPosition == 1)
                                    {
                                        if (strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139674)) > -1)
                                        {
                                            strLastLetters = strLastLetters + ResourceLoader.ResolveString(1376139758);
                                        }
                                    }
                                    else if (intPosition == 5)
                                    {
                                        if (strSentenceUpper.IndexOf(ResourceLoader.ResolveString(1376139767)) > -1)
                                        {
                                            strLastLetters = strLastLetters + ResourceLoader.ResolveString(1376139769);
                                        }
                                    }
                                }
                                else
                                {
                                    // When neither list matched, for forms 1 and 2 with acronyms
                                    // longer than 3, a pattern built from the last three
                                    // characters of the acronym as written is run over the
                                    // sentence.
                                    if (intRankToSearch <= 2)
                                    {
                                        if (intAcroLength > 3)
                                        {
                                            string strEnding = strArray2[i].Substring(strArray2[i].Length - 3, 3);
                                            string strEndingPattern = string.Empty;
                                            // Each of the three characters becomes resolved
                                            // 1376139313, its upper and lower case, and resolved
                                            // 1376139726. strEnding ends up holding all three
                                            // pieces, and strEndingPattern the last 8 characters
                                            // of strEnding.
                                            for (int s = 0; s < 3; s++)
                                            {
                                                if (s < 2)
                                                {
                                                    strEndingPattern = strEndingPattern + ResourceLoader.ResolveString(1376139313) + strEnding.Substring(s, 1).ToUpper() +
                                                        strEnding.Substring(s, 1).ToLower() + ResourceLoader.ResolveString(1376139726);
                                                }
                                                else
                                                {
                                                    strEnding = strEndingPattern + ResourceLoader.ResolveString(1376139313) + strEnding.Substring(s, 1).ToUpper() +
                                                        strEnding.Substring(s, 1).ToLower() + ResourceLoader.ResolveString(1376139726);
                                                    strEndingPattern = strEnding.Substring(strEnding.Length - 8, 8);
                                                }
                                            }
                                            Regex rX_Ending = new Regex(ResourceLoader.ResolveString(1376139734) + strEnding + ResourceLoader.ResolveString(1376139890) + strEndingPattern +
                                                ResourceLoader.ResolveString(1376139740) + strArray2[i] + ResourceLoader.ResolveString(1376139570) + strEnding +
                                                ResourceLoader.ResolveString(1376139890) + strEndingPattern + ResourceLoader.ResolveString(1376139526));
                                            System.Text.RegularExpressions.MatchCollection mcEnding = rX_Ending.Matches(strSentence);
                                            // Group 2 is used only for form 1 and group 4 only for
                                            // form 2. The first character of the group used, in
                                            // both cases, joins the last letters.
                                            foreach (Match mEnding in mcEnding)
                                            {
                                                int intGroup = 0;
                                                if (!string.IsNullOrEmpty(mEnding.Groups[2].ToString()))
                                                {
                                                    if (intRankToSearch == 1)
                                                    {
                                                        intGroup = 2;
                                                    }
                                                }
                                                else if (!string.IsNullOrEmpty(mEnding.Groups[4].ToString()))
                                                {
                                                    if (intRankToSearch == 2)
                                                    {
                                                        intGroup = 4;
                                                    }
                                                }
                                                if (intGroup > 0)
                                                {
                                                    string strGroup = mEnding.Groups[intGroup].ToString();
                                                    strLastLetters = strLastLetters + strGroup.Substring(0, 1).ToUpper() + strGroup.Substring(0, 1).ToLower();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (intRankToSearch <= 2)
                        {
                            // The same is done with a fixed resolved pattern, except that the
                            // whole group, as captured and then lowered, joins the last letters.
                            Regex rX_Extra = new Regex(ResourceLoader.ResolveString(1376139548));
                            System.Text.RegularExpressions.MatchCollection mcExtra = rX_Extra.Matches(strSentence);
                            foreach (Match mExtra in mcExtra)
                            {
                                int intGroup = 0;
                                if (!string.IsNullOrEmpty(mExtra.Groups[2].ToString()))
                                {
                                    if (intRankToSearch == 1)
                                    {
                                        intGroup = 2;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(mExtra.Groups[4].ToString()))
                                {
                                    if (intRankToSearch == 2)
                                    {
                                        intGroup = 4;
                                    }
                                }
                                if (intGroup > 0)
                                {
                                    string strGroup = mExtra.Groups[intGroup].ToString();
                                    strLastLetters = strLastLetters + strGroup + strGroup.ToLower();
                                }
                            }
                        }
                        string strDefPattern = string.Empty;
                        // The definition pattern depends on the form. Form 1 puts the first- and
                        // last-letter sets before strFindReplace, forms 2 and 3 put them after it,
                        // each with its own resolved pieces. A form-0 hit builds no pattern here.
                        if (intRankToSearch == 1)
                        {
                            strDefPattern = ResourceLoader.ResolveString(1376138931) + strFirstLetters + ResourceLoader.ResolveString(1376138887) + strLastLetters +
                                ResourceLoader.ResolveString(1376138870) + strFindReplace;
                        }
                        else if (intRankToSearch == 2)
                        {
                            strDefPattern = strFindReplace + ResourceLoader.ResolveString(1376139060) + strFirstLetters + ResourceLoader.ResolveString(1376139036) +
                                strLastLetters + ResourceLoader.ResolveString(1376138481);
                        }
                        else if (intRankToSearch == 3)
                        {
                            strDefPattern = strFindReplace + ResourceLoader.ResolveString(1376138360) + strFirstLetters + ResourceLoader.ResolveString(1376138696) +
                                strLastLetters + ResourceLoader.ResolveString(1376137903);
                        }
                        Regex rX_Definition = new Regex(strDefPattern);
                        System.Text.RegularExpressions.MatchCollection mcDefinition = rX_Definition.Matches(strSentence);
                        if (mcDefinition.Count == 0)
                        {
                            if (oStyle.BespokeExists == true)
                            {
                                for (int m = 0; m <= oStyle.arrFindReplace.GetUpperBound(0); m++)
                                {
                                    if (!string.IsNullOrEmpty(oStyle.arrFindReplace[m, 0]))
                                    {
                                        strAcroClean = strArray2[i].Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                                        if (oStyle.arrFindReplace[m, 0] == strAcroClean)
                                        {
                                            if (!string.IsNullOrEmpty(oStyle.arrFindReplace[m, 1]))
                                            {
                                                if (oStyle.arrFindReplace[m, 1].IndexOf(ResourceLoader.ResolveString(1376139296)) > -1)
                                                {
                                                    strFirstLetters = oStyle.arrFindReplace[m, 1].Substring(0, 1).ToLower() + oStyle.arrFindReplace[m, 1].Substring(0, 1).ToUpper();
                                                    int intLastWordStart = oStyle.arrFindReplace[m, 1].Trim().LastIndexOf(ResourceLoader.ResolveString(1376139296)) + 1;
                                                    strLastLetters = oStyle.arrFindReplace[m, 1].Substring(intLastWordStart, 1).ToLower() + oStyle.arrFindReplace[m, 1].Substring(intLastWordStart, 1).ToUpper();
                                                    if (intRankToSearch == 1)
                                                    {
                                                        strDefPattern = ResourceLoader.ResolveString(1376138931) + strFirstLetters + ResourceLoader.ResolveString(1376138887) + strLastLetters +
                                                            ResourceLoader.ResolveString(1376138870) + strFindReplace;
                                                    }
                                                    else if (intRankToSearch == 2)
                                                    {
                                                        strDefPattern = strFindReplace + ResourceLoader.ResolveString(1376139060) + strFirstLetters + ResourceLoader.ResolveString(1376139036) +
                                                            strLastLetters + ResourceLoader.ResolveString(1376138481);
                                                    }
                                                    else if (intRankToSearch == 3)
                                                    {
                                                        strDefPattern = strFindReplace + ResourceLoader.ResolveString(1376138360) + strFirstLetters + ResourceLoader.ResolveString(1376138696) +
                                                            strLastLetters + ResourceLoader.ResolveString(1376137903);
                                                    }
                                                    rX_Definition = new Regex(strDefPattern);
                                                    mcDefinition = rX_Definition.Matches(strSentence);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (mcDefinition.Count == 0)
                            {
                                if (intRankToSearch == 2)
                                {
                                    rX_Definition = new Regex(strFindReplace + ResourceLoader.ResolveString(1376137768) + strFirstLetters + ResourceLoader.ResolveString(1376139036) +
                                        strLastLetters + ResourceLoader.ResolveString(1376137728));
                                    mcDefinition = rX_Definition.Matches(strSentence);
                                    if (mcDefinition.Count == 0)
                                    {
                                        rX_Definition = new Regex(strFindReplace + ResourceLoader.ResolveString(1376137768) + strFirstLetters + ResourceLoader.ResolveString(1376139036) +
                                            strLastLetters + ResourceLoader.ResolveString(1376138227));
                                        mcDefinition = rX_Definition.Matches(strSentence);
                                        if (mcDefinition.Count == 0)
                                        {
                                            if (strSentence.IndexOf(strArray2[i] + ResourceLoader.ResolveString(1376138058)) > -1 |
                                                strSentence.IndexOf(strArray2[i] + ResourceLoader.ResolveString(1376139296) + Convert.ToString(Convert.ToChar(8211))) > -1)
                                            {
                                                strFindReplace = strFindReplace.Replace(ResourceLoader.ResolveString(1376139304), ResourceLoader.ResolveString(1376139313) +
                                                    Convert.ToString(Convert.ToChar(8211)) + ResourceLoader.ResolveString(1376138067));
                                                rX_Definition = new Regex(strFindReplace + ResourceLoader.ResolveString(1376138073) + strFirstLetters + ResourceLoader.ResolveString(1376139036) +
                                                    strLastLetters + ResourceLoader.ResolveString(1376137406) + Convert.ToString(Convert.ToChar(8211)) + ResourceLoader.ResolveString(1376137275));
                                                mcDefinition = rX_Definition.Matches(strSentence);
                                            }
                                            else
                                            {
                                                if (strArray2[i].Length > 3)
                                                {
                                                    string strThirdLetter = strArray2[i].Substring(2, 1);
                                                    strThirdLetter = strThirdLetter.ToUpper() + strThirdLetter.ToLower();
                                                    rX_Definition = new Regex(strFindReplace + ResourceLoader.ResolveString(1376137230) + strFirstLetters + ResourceLoader.ResolveString(1376137321) +
                                                        strThirdLetter + ResourceLoader.ResolveString(1376137708));
                                                    mcDefinition = rX_Definition.Matches(strSentence);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (intRankToSearch == 3)
                                {
                                    rX_Definition = new Regex(ResourceLoader.ResolveString(1376138931) + strFirstLetters + ResourceLoader.ResolveString(1376137543) + strLastLetters +
                                        ResourceLoader.ResolveString(1376136739) + strFindReplace);
                                    mcDefinition = rX_Definition.Matches(strSentence);
                                }
                            }
                        }
                        else
                        {
                            if (intRankToSearch == 1)
                            {
                                foreach (Match mDefinition in mcDefinition)
                                {
                                    int intEndOfMatch = strSentence.IndexOf(mDefinition.Value.ToString()) + mDefinition.Value.Length;
                                    string strRemainder = string.Empty;
                                    if (intEndOfMatch > 0)
                                    {
                                        if (strSentence.Length - intEndOfMatch - 1 > 0)
                                        {
                                            strRemainder = strSentence.Substring(intEndOfMatch - 1, strSentence.Length - intEndOfMatch - 1);
                                        }
                                        else
                                        {
                                            strRemainder = string.Copy(strSentence);
                                        }
                                    }
                                    else
                                    {
                                        strRemainder = string.Copy(strSentence);
                                    }
                                    int intStop = strRemainder.IndexOf(ResourceLoader.ResolveString(1376139445));
                                    if (strRemainder.IndexOf(ResourceLoader.ResolveString(1376139726)) > -1)
                                    {
                                        if (strRemainder.IndexOf(ResourceLoader.ResolveString(1376139726)) < intStop)
                                        {
                                            intStop = strRemainder.IndexOf(ResourceLoader.ResolveString(1376139726));
                                        }
                                    }
                                    if (intStop > 14)
                                    {
                                        if (strRemainder.IndexOf(ResourceLoader.ResolveString(1376137146)) == -1)
                                        {
                                            if (strRemainder.IndexOf(ResourceLoader.ResolveString(1376137088)) == -1)
                                            {
                                                if (strRemainder.IndexOf(ResourceLoader.ResolveString(1376137111)) == 0 &
                                                    strRemainder.IndexOf(ResourceLoader.ResolveString(1376139296) + Convert.ToString(Convert.ToChar(8211)) + ResourceLoader.ResolveString(1376139296)) == -1)
                                                {
                                                    rX_Definition = new Regex(ResourceLoader.ResolveString(1376137117));
                                                    mcDefinition = rX_Definition.Matches(strSentence);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (mcDefinition.Count <= 0)
                        {
                            continue;
                        }

                        string strCleanDefinition = string.Empty;
                        strAcroClean = strArray2[i].Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                        intAcroLength = strAcroClean.Length;
                        string[] arrInitials = new string[1];
                        int intStartLetter = 0;
                        foreach (Match mDefinition in mcDefinition)
                        {
                            strDefinitionFound = mDefinition.Groups[1].ToString();
                            if (string.IsNullOrEmpty(strDefinitionFound))
                            {
                                strDefinitionFound = mDefinition.ToString();
                            }
                            Abbreviations oAbbClean = new Abbreviations(strDefinitionFound);
                            strDefinitionFound = oAbbClean.CleanBrackets();
                            strCleanDefinition = strDefinitionFound.Trim();
                            strDefinitionFound = oAbbClean.MoreCleanBrackets(strAcroClean);
                            strCheckChar = strDefinitionFound.Substring(strDefinitionFound.Length - 1, 1);
                            if (strCheckChar.ToUpper() == ResourceLoader.ResolveString(1376139364))
                            {
                                strCheckChar = strDefinitionFound.Substring(strDefinitionFound.Length - 2, 1);
                                if (System.Convert.ToInt32(System.Convert.ToChar(strCheckChar)) == 8217)
                                {
                                    strDefinitionFound = strDefinitionFound.Substring(0, strDefinitionFound.Length - 2);
                                }
                                else if (strCheckChar == ResourceLoader.ResolveString(1376139946))
                                {
                                    strDefinitionFound = strDefinitionFound.Substring(0, strDefinitionFound.Length - 2);
                                }
                            }
                            strDefinitionFound = strDefinitionFound.Trim();
                            TextAdjuster oText = new TextAdjuster(strDefinitionFound);
                            strDefinitionFound = oText.CreateNoForeignVersionUpper();
                            Abbreviations oAbbBreaks = new Abbreviations(strDefinitionFound);
                            strDefinitionFound = oAbbBreaks.BreaksInBrackets(strAcroClean);
                            strDefinitionFound = strDefinitionFound.Replace(ResourceLoader.ResolveString(1376137197), ResourceLoader.ResolveString(1376139296));
                            strDefinitionFound = strDefinitionFound.Replace(ResourceLoader.ResolveString(1376137200), ResourceLoader.ResolveString(1376139296));
                            strDefinitionFound = strDefinitionFound.Replace(ResourceLoader.ResolveString(1376137158), ResourceLoader.ResolveString(1376139296));
                            arrInitials = strDefinitionFound.Split(' ');
                            intStartLetter = 1;
                            if (intAcroLength > 3)
                            {
                                string strLastWord = arrInitials[arrInitials.GetUpperBound(0)];
                                string strFirstWord = arrInitials[0];
                                string strPart;
                                int intFound;
                                if (strAcroClean.Substring(strAcroClean.Length - 1, 1) == strLastWord.Substring(0, 1))
                                {
                                    for (int q = 2; q <= 5; q++)
                                    {
                                        strPart = strAcroClean.Substring(strAcroClean.Length - q, q);
                                        intFound = strLastWord.IndexOf(strPart);
                                        if (intFound == -1)
                                        {
                                            break;
                                        }
                                        if (intFound == 0)
                                        {
                                            strAcroClean = strAcroClean.Substring(0, strAcroClean.Length - (q - 1));
                                            intAcroLength = strAcroClean.Length;
                                            break;
                                        }
                                    }
                                }
                                for (int q = 2; q <= 5; q++)
                                {
                                    if (q <= strAcroClean.Length)
                                    {
                                        strPart = strAcroClean.Substring(0, q).ToUpper();
                                        intFound = strFirstWord.IndexOf(strPart);
                                        if (intFound == 0)
                                        {
                                            if (strDefinitionFound.IndexOf(ResourceLoader.ResolveString(1376139296) + strPart.Substring(strPart.Length - 1, 1)) == -1)
                                            {
                                                intStartLetter = q + 1;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        string[] arrWords = new string[arrInitials.Length];
                        for (int q = 0; q <= arrInitials.GetUpperBound(0); q++)
                        {
                            arrWords[q] = string.Copy(arrInitials[q]);
                        }
                        for (int q = 0; q <= arrInitials.GetUpperBound(0); q++)
                        {
                            if (!string.IsNullOrEmpty(arrInitials[q]))
                            {
                                arrInitials[q] = arrInitials[q].Substring(0, 1);
                            }
                        }
                        bool blnMatch = true;
                        bool blnComplete = false;
                        string strLetter = string.Empty;
                        int intStartWord = 0;
                        for (int q = 1; q <= intAcroLength; q++)
                        {
                            if (blnMatch == false)
                            {
                                break;
                            }
                            if (blnComplete == true)
                            {
                                break;
                            }
                            bool blnStartReached = false;
                            int intLetterPos = intAcroLength - q + 1;
                            strLetter = strAcroClean.Substring(intLetterPos - 1, 1).ToUpper();
                            intSkippedTotal = intSkippedTotal + intSkipped;
                            int intFirstWord = q - 1 + intSkippedTotal;
                            intSkipped = 0;
                            if (arrInitials.GetUpperBound(0) >= intFirstWord)
                            {
                                for (int p = intFirstWord; p <= arrInitials.GetUpperBound(0); p++)
                                {
                                    int intWordIndex = arrInitials.GetUpperBound(0) - p;
                                    if (strLetter == arrInitials[intWordIndex] | intLetterPos < intStartLetter)
                                    {
                                        blnMatch = true;
                                        if (intLetterPos == intStartLetter)
                                        {
                                            blnStartReached = true;
                                            blnComplete = true;
                                            if (intStartLetter == 1)
                                            {
                                                if (intWordIndex > 0)
                                                {
                                                    if (strShortWords.IndexOf(ResourceLoader.ResolveString(1376137167) + arrWords[intWordIndex].ToLower() + ResourceLoader.ResolveString(1376137167)) > -1)
                                                    {
                                                        if (strLetter == arrInitials[intWordIndex - 1])
                                                        {
                                                            intWordIndex--;
                                                        }
                                                    }
                                                }
                                                intStartWord = intWordIndex;
                                            }
                                            else
                                            {
                                                if (intWordIndex < 4)
                                                {
                                                    intStartWord = 0;
                                                }
                                                else
                                                {
                                                    intStartLetter = 1;
                                                    blnStartReached = false;
                                                    blnComplete = false;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                    if (strLetter == ResourceLoader.ResolveString(1376137172) & arrInitials[intWordIndex] == ResourceLoader.ResolveString(1376137180))
                                    {
                                        blnMatch = true;
                                        break;
                                    }
                                    if (strLetter == ResourceLoader.ResolveString(1376137180) & arrInitials[intWordIndex] == ResourceLoader.ResolveString(1376137172))
                                    {
                                        blnMatch = true;
                                        break;
                                    }
                                    if (blnMatch == true)
                                    {
                                        intSkipped++;
                                        if (intSkipped == 1)
                                        {
                                            if (intLetterPos > 1)
                                            {
                                                if (intWordIndex >= 1)
                                                {
                                                    string strPrevLetter = strAcroClean.Substring(intLetterPos - 2, 1).ToUpper();
                                                    if (strPrevLetter == arrInitials[intWordIndex])
                                                    {
                                                        if (strLetter != arrInitials[intWordIndex - 1])
                                                        {
                                                            intSkipped = intSkipped - 2;
                                                            blnMatch = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (strPrevLetter == arrInitials[intWordIndex - 1])
                                                        {
                                                            if (strLetter != arrInitials[intWordIndex - 1])
                                                            {
                                                                if (intAcroLength > 3)
                                                                {
                                                                    intSkipped = intSkipped - 2;
                                                                    blnMatch = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (intSkipped == 3)
                                            {
                                                blnMatch = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                blnMatch = false;
                            }
                            if (q == intAcroLength)
                            {
                                if (blnMatch == true)
                                {
                                    if (intSkipped > 1)
                                    {
                                        if (blnStartReached == false)
                                        {
                                            blnMatch = false;
                                        }
                                    }
                                }
                            }
                        }
                        bool blnBespokeMatch = false;
                        if (blnMatch == false)
                        {
                            if (oStyle.BespokeExists == true)
                            {
                                for (int m = 0; m <= oStyle.arrFindReplace.GetUpperBound(0); m++)
                                {
                                    if (!string.IsNullOrEmpty(oStyle.arrFindReplace[m, 0]))
                                    {
                                        if (oStyle.arrFindReplace[m, 0] == strAcroClean)
                                        {
                                            if (!string.IsNullOrEmpty(oStyle.arrFindReplace[m, 1]))
                                            {
                                                bool blnSimilar = false;
                                                if (oStyle.arrFindReplace[m, 1].ToUpper() == strDefinitionFound)
                                                {
                                                    blnSimilar = true;
                                                }
                                                else if (oStyle.arrFindReplace[m, 1].Length > 8 && strDefinitionFound.Length > 8)
                                                {
                                                    if (oStyle.arrFindReplace[m, 1].Substring(0, 3).ToUpper() == strDefinitionFound.Substring(0, 3))
                                                    {
                                                        blnSimilar = true;
                                                    }
                                                    else if (oStyle.arrFindReplace[m, 1].Substring(oStyle.arrFindReplace[m, 0].Length - 3, 3).ToUpper() ==
                                                        strDefinitionFound.Substring(oStyle.arrFindReplace[m, 0].Length - 3, 3))
                                                    {
                                                        blnSimilar = true;
                                                    }
                                                }
                                                if (blnSimilar == true)
                                                {
                                                    blnMatch = true;
                                                    blnBespokeMatch = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (blnMatch == false)
                        {
                            if (intAcroLength > 3)
                            {
                                strAcroClean = strArray2[i].Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                                arrInitials = strDefinitionFound.Split(' ');
                                blnComplete = false;
                                intSkipped = 0;
                                for (int q = 0; q < intAcroLength; q++)
                                {
                                    if (q != intAcroLength - 1)
                                    {
                                        strLetter = strAcroClean.Substring(q, 1).ToUpper();
                                    }
                                    else
                                    {
                                        if (strAcroClean.Substring(q, 1).ToUpper() != ResourceLoader.ResolveString(1376139364))
                                        {
                                            strLetter = strAcroClean.Substring(q, 1).ToUpper();
                                        }
                                        else
                                        {
                                            if (blnComplete == true)
                                            {
                                                blnMatch = true;
                                            }
                                            break;
                                        }
                                    }
                                    bool blnLetterFound = false;
                                    if (q + intSkipped <= arrInitials.GetUpperBound(0))
                                    {
                                        if (strLetter == arrInitials[q + intSkipped].Substring(0, 1))
                                        {
                                            blnLetterFound = true;
                                            blnComplete = true;
                                        }
                                    }
                                    if (blnLetterFound == false)
                                    {
                                        if (q + intSkipped > 1 && arrInitials[q + intSkipped - 2].Length > 1)
                                        {
                                            if (strLetter == arrInitials[q + intSkipped - 2].Substring(1, 1))
                                            {
                                                intSkipped--;
                                                blnComplete = true;
                                            }
                                            else if (q + intSkipped > 2 && arrInitials[q + intSkipped - 2].Length > 2 &&
                                                strLetter == arrInitials[q + intSkipped - 2].Substring(2, 1))
                                            {
                                                intSkipped = intSkipped - 2;
                                                blnComplete = true;
                                            }
                                            else
                                            {
                                                blnComplete = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            blnComplete = false;
                                            break;
                                        }
                                    }
                                }
                                if (blnComplete == true)
                                {
                                    blnMatch = true;
                                    intStartWord = 0;
                                }
                            }
                        }
                        if (blnMatch == false)
                        {
                            continue;
                        }

                        string strDefinition = string.Empty;
                        strAcroClean = strArray2[i].Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                        intAcroLength = strAcroClean.Length;
                        string[] arrDefWords = strDefinitionFound.Split(' ');
                        string strStartWord = arrDefWords[intStartWord];
                        intStartWord = strDefinitionFound.LastIndexOf(strStartWord + ResourceLoader.ResolveString(1376139296));
                        if (intStartWord == -1)
                        {
                            intStartWord = strDefinitionFound.LastIndexOf(strStartWord);
                        }
                        else
                        {
                            if (intStartWord > 0)
                            {
                                strDefinition = strCleanDefinition.Substring(intStartWord, strCleanDefinition.Length - intStartWord).Trim();
                                string[] arrStartWords = strDefinition.Split();
                                if (arrStartWords.GetUpperBound(0) < intAcroLength - 2)
                                {
                                    intStartWord = strDefinitionFound.IndexOf(strStartWord + ResourceLoader.ResolveString(1376139296));
                                }
                                if (intStartWord > 1)
                                {
                                    string strPrior = strDefinitionFound.Substring(intStartWord - 1, 1);
                                    TextAdjuster oPriorText = new TextAdjuster(strPrior);
                                    if (oPriorText.IsCharacterUppercase(0))
                                    {
                                        intStartWord = strDefinitionFound.IndexOf(ResourceLoader.ResolveString(1376139296) + strStartWord + ResourceLoader.ResolveString(1376139296));
                                        if (intStartWord == -1)
                                        {
                                            intStartWord = strDefinitionFound.IndexOf(strStartWord);
                                        }
                                    }
                                }
                            }
                        }
                        strDefinition = strCleanDefinition.Substring(intStartWord, strCleanDefinition.Length - intStartWord).Trim();
                        intStartWord = 0;

                        string strDefinitionUpper = strDefinition.ToUpper();
                        if (blnBespokeMatch == false)
                        {
                            for (int q = 0; q < intAcroLength; q++)
                            {
                                strLetter = strAcroClean.Substring(q, 1).ToUpper();
                                if (strDefinitionUpper.IndexOf(strLetter) == -1)
                                {
                                    if (strLetter != ResourceLoader.ResolveString(1376137172))
                                    {
                                        blnMatch = false;
                                        break;
                                    }
                                }
                            }
                        }
                        string[] arrLowerWords = strDefinition.ToLower().Split();
                        if (intAcroLength > arrLowerWords.GetUpperBound(0) + 1)
                        {
                            if (strShortWords.IndexOf(ResourceLoader.ResolveString(1376136996) + arrLowerWords[0] + ResourceLoader.ResolveString(1376137005)) > -1)
                            {
                                blnMatch = false;
                            }
                            else if (strShortWords.IndexOf(ResourceLoader.ResolveString(1376136996) + arrLowerWords[arrLowerWords.GetUpperBound(0)] + ResourceLoader.ResolveString(1376137005)) > -1)
                            {
                                blnMatch = false;
                            }
                        }
                        if (blnMatch == true)
                        {
                            Abbreviations oAbbEnding = new Abbreviations(strDefinition);
                            blnMatch = oAbbEnding.IsEndingOkay();
                        }
                        if (blnMatch == false)
                        {
                            continue;
                        }

                        if (System.Convert.ToInt32(System.Convert.ToChar(strDefinition.Substring(strDefinition.Length - 2, 1))) == 8217)
                        {
                            strDefinition = strDefinition.Substring(0, strDefinition.Length - 2);
                        }
                        else if (System.Convert.ToInt32(System.Convert.ToChar(strDefinition.Substring(strDefinition.Length - 1, 1))) == 8217)
                        {
                            strDefinition = strDefinition.Substring(0, strDefinition.Length - 1);
                        }
                        bool blnKnown = false;
                        if (string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                        {
                            arrAcronymMatches[i, 2] = strDefinition;
                            blnKnown = true;
                        }
                        else if (arrAcronymMatches[i, 2].ToUpper() == strDefinition.ToUpper())
                        {
                            blnKnown = true;
                        }
                        else if (!string.IsNullOrEmpty(arrAcronymMatches[i, 4]))
                        {
                            if (arrAcronymMatches[i, 4].ToUpper() == strDefinition.ToUpper())
                            {
                                blnKnown = true;
                            }
                        }
                        if (blnKnown == true)
                        {
                            continue;
                        }

                        bool blnStored = false;
                        int intSlotA = 0;
                        for (int q = 5; q <= 10; q++)
                        {
                            if (string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                            {
                                intSlotA = q;
                                blnStored = false;
                                break;
                            }
                            if (arrAcronymMatches[i, q].ToUpper() == strDefinition.ToUpper())
                            {
                                blnStored = true;
                                break;
                            }
                            if (q == 10)
                            {
                                blnStored = true;
                            }
                        }
                        int intSlotB = 0;
                        if (blnStored == false)
                        {
                            if (!string.IsNullOrEmpty(arrAcronymMatches[i, 4]))
                            {
                                for (int q = 11; q <= 16; q++)
                                {
                                    if (string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                                    {
                                        intSlotB = q;
                                        blnStored = false;
                                        break;
                                    }
                                    if (arrAcronymMatches[i, q].ToUpper() == strDefinition.ToUpper())
                                    {
                                        blnStored = true;
                                        break;
                                    }
                                    if (q == 16)
                                    {
                                        blnStored = true;
                                    }
                                }
                            }
                        }
                        if (blnStored == true)
                        {
                            continue;
                        }

                        string strExisting = arrAcronymMatches[i, 2].ToUpper();
                        string strNewUpper = strDefinition.ToUpper();
                        if (strExisting.IndexOf(strNewUpper) > -1)
                        {
                            arrAcronymMatches[i, intSlotA] = string.Copy(arrAcronymMatches[i, 2]);
                            arrAcronymMatches[i, 2] = strDefinition;
                            blnStored = true;
                        }
                        else if (strNewUpper.IndexOf(strExisting) > -1)
                        {
                            arrAcronymMatches[i, intSlotA] = string.Copy(strDefinition);
                            blnStored = true;
                        }
                        else if (!string.IsNullOrEmpty(arrAcronymMatches[i, 4]))
                        {
                            strExisting = arrAcronymMatches[i, 4].ToUpper();
                            if (strExisting.IndexOf(strNewUpper) > -1)
                            {
                                arrAcronymMatches[i, intSlotB] = string.Copy(arrAcronymMatches[i, 4]);
                                arrAcronymMatches[i, 4] = strDefinition;
                                blnStored = true;
                            }
                            else if (strNewUpper.IndexOf(strExisting) > -1)
                            {
                                arrAcronymMatches[i, intSlotB] = string.Copy(strDefinition);
                                blnStored = true;
                            }
                        }
                        if (blnStored == false)
                        {
                            TextAdjuster oGeneric = new TextAdjuster(strDefinition);
                            string strGenericNew = oGeneric.CreateUpperCaseGenericVersion();
                            for (int q = 2; q <= 16; q++)
                            {
                                if (q == 3)
                                {
                                    continue;
                                }
                                if (!string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                                {
                                    oGeneric = new TextAdjuster(arrAcronymMatches[i, q]);
                                    string strGenericExisting = oGeneric.CreateUpperCaseGenericVersion();
                                    if (strGenericNew == strGenericExisting)
                                    {
                                        if (q == 2 | q >= 5 & q <= 10)
                                        {
                                            arrAcronymMatches[i, intSlotA] = string.Copy(strDefinition);
                                            blnStored = true;
                                            break;
                                        }
                                        if (q == 4 | q >= 11 & q <= 16)
                                        {
                                            arrAcronymMatches[i, intSlotB] = string.Copy(strDefinition);
                                            blnStored = true;
                                            break;
                                        }
                                    }
                                }
                                else if (q > 10)
                                {
                                    break;
                                }
                            }
                        }
                        if (blnStored == false)
                        {
                            string strHyphenless = strDefinition.Replace('-', ' ');
                            strHyphenless = strHyphenless.ToUpper();
                            string[] arrNewWords = strHyphenless.Split();
                            for (int q = 2; q <= 16; q++)
                            {
                                if (q == 3)
                                {
                                    continue;
                                }
                                if (!string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                                {
                                    strHyphenless = arrAcronymMatches[i, q].Replace('-', ' ');
                                    strHyphenless = strHyphenless.ToUpper();
                                    string[] arrOldWords = strHyphenless.Split();
                                    int intOldLast = arrOldWords.GetUpperBound(0);
                                    int intNewLast = arrNewWords.GetUpperBound(0);
                                    bool blnWordsAlike = false;
                                    if (arrOldWords[0] == arrNewWords[0])
                                    {
                                        blnWordsAlike = true;
                                    }
                                    else if (arrOldWords[0].IndexOf(arrNewWords[0]) == 0)
                                    {
                                        blnWordsAlike = true;
                                    }
                                    else if (arrNewWords[0].IndexOf(arrOldWords[0]) == 0)
                                    {
                                        blnWordsAlike = true;
                                    }
                                    if (blnWordsAlike == true)
                                    {
                                        blnWordsAlike = false;
                                        if (arrOldWords[intOldLast] == arrNewWords[intNewLast])
                                        {
                                            blnWordsAlike = true;
                                        }
                                        else if (arrOldWords[intOldLast].IndexOf(arrNewWords[intNewLast]) == 0)
                                        {
                                            blnWordsAlike = true;
                                        }
                                        else if (arrNewWords[intNewLast].IndexOf(arrOldWords[intOldLast]) == 0)
                                        {
                                            blnWordsAlike = true;
                                        }
                                        if (blnWordsAlike == false)
                                        {
                                            if (intOldLast > 1 & intNewLast > 1)
                                            {
                                                if (arrOldWords[1] == arrNewWords[1])
                                                {
                                                    blnWordsAlike = true;
                                                }
                                                else if (arrOldWords[1].IndexOf(arrNewWords[1]) == 0)
                                                {
                                                    blnWordsAlike = true;
                                                }
                                                else if (arrNewWords[1].IndexOf(arrOldWords[1]) == 0)
                                                {
                                                    blnWordsAlike = true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (arrOldWords[intOldLast] == arrNewWords[intNewLast])
                                        {
                                            if (intOldLast > 2)
                                            {
                                                if (intNewLast > 2)
                                                {
                                                    if (arrOldWords[intOldLast - 1] == arrNewWords[intNewLast - 1])
                                                    {
                                                        blnWordsAlike = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (blnWordsAlike == true)
                                    {
                                        if (q == 2 | q >= 5 & q <= 10)
                                        {
                                            arrAcronymMatches[i, intSlotA] = string.Copy(strDefinition);
                                            blnStored = true;
                                            break;
                                        }
                                        if (q == 4 | q >= 11 & q <= 16)
                                        {
                                            arrAcronymMatches[i, intSlotB] = string.Copy(strDefinition);
                                            blnStored = true;
                                            break;
                                        }
                                    }
                                }
                                else if (q > 10)
                                {
                                    break;
                                }
                            }
                        }
                        if (blnStored == false)
                        {
                            if (strDefinition.IndexOf(arrAcronymMatches[i, 1]) == -1)
                            {
                                arrAcronymMatches[i, 4] = string.Copy(strDefinition);
                            }
                        }
                    }
                }
                //! Swap the main and alternative definitions where the alternative is the better fit
                for (int i = 0; i < strArray2.GetUpperBound(0); i++)
                {
                    if (string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(arrAcronymMatches[i, 4]))
                    {
                        continue;
                    }
                    string strSwap;
                    if (arrAcronymMatches[i, 2].IndexOf(arrAcronymMatches[i, 1]) > -1)
                    {
                        if (arrAcronymMatches[i, 4].IndexOf(strArray2[i]) == -1)
                        {
                            strSwap = string.Copy(arrAcronymMatches[i, 4]);
                            arrAcronymMatches[i, 4] = string.Copy(arrAcronymMatches[i, 2]);
                            arrAcronymMatches[i, 2] = string.Copy(strSwap);
                            for (int q = 5; q <= 10; q++)
                            {
                                if (!string.IsNullOrEmpty(arrAcronymMatches[i, q + 6]))
                                {
                                    strSwap = string.Copy(arrAcronymMatches[i, q + 6]);
                                    if (!string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                                    {
                                        arrAcronymMatches[i, q + 6] = string.Copy(arrAcronymMatches[i, q]);
                                    }
                                    else
                                    {
                                        arrAcronymMatches[i, q + 6] = string.Empty;
                                    }
                                    arrAcronymMatches[i, q] = string.Copy(strSwap);
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(arrAcronymMatches[i, 11]))
                    {
                        int intCountA = 0;
                        int intCountB = 0;
                        for (int q = 5; q <= 10; q++)
                        {
                            if (!string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                            {
                                intCountA++;
                            }
                            if (!string.IsNullOrEmpty(arrAcronymMatches[i, q + 6]))
                            {
                                intCountB++;
                            }
                        }
                        if (intCountB > intCountA)
                        {
                            strSwap = string.Copy(arrAcronymMatches[i, 4]);
                            arrAcronymMatches[i, 4] = string.Copy(arrAcronymMatches[i, 2]);
                            arrAcronymMatches[i, 2] = string.Copy(strSwap);
                            for (int q = 5; q <= 10; q++)
                            {
                                if (!string.IsNullOrEmpty(arrAcronymMatches[i, q + 6]))
                                {
                                    strSwap = string.Copy(arrAcronymMatches[i, q + 6]);
                                }
                                else
                                {
                                    strSwap = string.Empty;
                                }
                                if (!string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                                {
                                    arrAcronymMatches[i, q + 6] = string.Copy(arrAcronymMatches[i, q]);
                                }
                                else
                                {
                                    arrAcronymMatches[i, q + 6] = string.Empty;
                                }
                                if (!string.IsNullOrEmpty(strSwap))
                                {
                                    arrAcronymMatches[i, q] = string.Copy(strSwap);
                                }
                                else
                                {
                                    arrAcronymMatches[i, q] = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        //! Fills sentences with the places where an accepted acronym stands beside a bracket or before a colon
        /*! One entry per whole-word occurrence of an acronym of arrAcronymMatches (column 1) that has an
         opening bracket directly before it or after it (Abbreviation) or a colon after it (Definition),
         in the order of the rows and then of the document. Other occurrences are not kept. */
        public void SetAcroLocations()
        {
            List<SentenceToInvestigate> lstSentences = new List<SentenceToInvestigate>();
            if (arrAcronymMatches != null)
            {
                List<int[]> lstBounds = SplitIntoSentences();
                if (OnProgressUpdated != null)
                {
                    OnProgressUpdated(0, arrAcronymMatches.GetUpperBound(0) + 1, 25, 0);
                }
                for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
                {
                    if (OnProgressUpdated != null)
                    {
                        OnProgressUpdated(1, 0, 0, 0);
                    }
                    string strAcro = arrAcronymMatches[i, 1];
                    if (string.IsNullOrEmpty(strAcro))
                    {
                        continue;
                    }
                    int intBound = 0;
                    // The positions rise, so each one is looked for from the sentence of the last.
                    foreach (int intPos in LocateWholeTerm(strAcro, false))
                    {
                        while (intBound < lstBounds.Count - 1 && lstBounds[intBound][1] <= intPos)
                        {
                            intBound++;
                        }
                        int intStart = lstBounds[intBound][0];
                        // A sentence end inside the acronym itself is moved to its end.
                        int intEnd = Math.Max(lstBounds[intBound][1], intPos + strAcro.Length);
                        string strBefore = dt.Substring(intStart, intPos - intStart).TrimEnd();
                        string strAfter = dt.Substring(intPos + strAcro.Length, intEnd - intPos - strAcro.Length).TrimStart();
                        bool blnBracketed = strBefore.EndsWith("(") | strBefore.EndsWith("[") | strAfter.StartsWith("(") | strAfter.StartsWith("[");
                        bool blnColon = strAfter.StartsWith(":");
                        if (blnBracketed | blnColon)
                        {
                            SentenceToInvestigate oSentence = new SentenceToInvestigate();
                            oSentence.Abbreviation = blnBracketed;
                            oSentence.Definition = blnColon;
                            oSentence.LocationInDocument = intStart;
                            oSentence.Sentence = dt.Substring(intStart, intEnd - intStart);
                            oSentence.AbbrevNumber = i;
                            oSentence.CheckNoCharacterBefore = intPos - intStart;
                            oSentence.CheckNoCharacterAfter = intEnd - intPos - strAcro.Length;
                            lstSentences.Add(oSentence);
                        }
                    }
                }
            }
            sentences = lstSentences.ToArray();
        }

        //! Start and end (exclusive) in the text of each sentence, in order
        private List<int[]> SplitIntoSentences()
        {
            List<int[]> lstBounds = new List<int[]>();
            // A sentence ends at a paragraph, line, page or cell mark (left out of it), or at a full stop,
            // question or exclamation mark, with any closing quote or bracket, that is followed by
            // spaces and a capital or a digit. A full stop after a single letter, as in "U.S." or the
            // initial "J.", does not end it.
            Regex rX_SentenceEnd = new Regex("[\r\n\v\f\a]|(?<!(^|[\\s.])\\w)[.?!][\"'\u2019\u201D)\\]]*(?= +[\"'\u2018\u201C(\\[]?[A-Z0-9])");
            int intStart = 0;
            foreach (Match mEnd in rX_SentenceEnd.Matches(dt))
            {
                int intNext = mEnd.Index + mEnd.Length;
                int intEnd = intNext;
                if (char.IsControl(mEnd.Value, 0))
                {
                    intEnd = mEnd.Index;
                }
                AddSentenceBounds(lstBounds, intStart, intEnd);
                intStart = intNext;
            }
            AddSentenceBounds(lstBounds, intStart, dt.Length);
            return lstBounds;
        }

        //! Adds a sentence without its leading spaces, unless nothing is left of it
        private void AddSentenceBounds(List<int[]> lstBounds, int intStart, int intEnd)
        {
            while (intStart < intEnd && char.IsWhiteSpace(dt, intStart))
            {
                intStart++;
            }
            if (intStart < intEnd)
            {
                lstBounds.Add(new int[] { intStart, intEnd });
            }
        }

        //! Positions in the text where strTerm stands as a whole word; a plural or possessive ending may follow
        private List<int> LocateWholeTerm(string strTerm, bool blnIgnoreCase)
        {
            List<int> lstPositions = new List<int>();
            // The two spaces let CheckNoCharacterAfter look past a term at the end of the text.
            string strPadded = dt + "  ";
            StringComparison intComparison = blnIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int intPos = dt.IndexOf(strTerm, intComparison);
            while (intPos > -1)
            {
                if (CheckNoCharacterBefore(dt, intPos))
                {
                    if (CheckNoCharacterAfter(strPadded, intPos + strTerm.Length, ListOfAllAcronyms, strTerm))
                    {
                        lstPositions.Add(intPos);
                    }
                }
                intPos = dt.IndexOf(strTerm, intPos + strTerm.Length, intComparison);
            }
            return lstPositions;
        }
        #endregion

        #region tests

        //! Checks 11, 12, 14 and 18: where the defined acronyms are defined and used
        /*! Works on sentences (located first when null) and the definitions in arrAcronymMatches. A
         definition is a located sentence of the acronym that holds one of its definitions (columns 2,
         4, 5-16); the first one counts as where it is defined, and uses inside any definition do not
         count. One row per acronym with the fault; "span" is the defining text, acronym and
         definition with a closing bracket, and "definitions" all of them joined by '|'.
         - 11 (abbreviation not used again, the full form is): 0 definition, 1 first span, 2 acronym,
           3 definition, 4 full form as first used after it; counts: full-form uses after, definitions.
         - 12 (used before it is defined): 0 acronym, 1 first span, 2 definition, 3 acronym,
           4 definitions; counts: uses before plus the definition (the last item), 0.
         - 14 (defined more than once): 0 first span, 1 acronym, 2 definition, 4 definitions;
           counts: definitions (the first is item 0), 0.
         - 18 (full form repeated after it, the abbreviation being used too): 0 first span,
           1 definitions, 2 acronym, 3 definition, 4 definitions; counts: 1 + full-form uses after
           (item 0 the definition), full-form uses after.
         Returns each reported acronym and its definition after a separator, as GetInitialList
         returns its spellings. inAspose changes nothing here. */
        public string AcronymSentenceReturnMatches(ref string[,] arrString, ref int[,] arrInt, int testNumber, bool inAspose)
        {
            string strRegexMatch = string.Empty;
            List<string[]> lstRows = new List<string[]>();
            List<int[]> lstCounts = new List<int[]>();
            // Test hands over null when no earlier check located the sentences.
            if (sentences == null)
            {
                SetAcroLocations();
            }
            int intRows = 0;
            if (arrAcronymMatches != null)
            {
                intRows = arrAcronymMatches.GetUpperBound(0) + 1;
            }
            if (OnProgressUpdated != null)
            {
                OnProgressUpdated(0, intRows, 25, 0);
            }
            for (int i = 0; i < intRows; i++)
            {
                if (OnProgressUpdated != null)
                {
                    OnProgressUpdated(1, 0, 0, 0);
                }
                string strAcro = arrAcronymMatches[i, 1];
                string strDefinition = arrAcronymMatches[i, 2];
                if (string.IsNullOrEmpty(strAcro) || string.IsNullOrEmpty(strDefinition))
                {
                    continue;
                }
                List<string> lstDefs = new List<string>();
                for (int q = 2; q <= 16; q++)
                {
                    if (q != 3 && !string.IsNullOrEmpty(arrAcronymMatches[i, q]))
                    {
                        lstDefs.Add(arrAcronymMatches[i, q]);
                    }
                }
                List<SentenceToInvestigate> lstDefSentences = new List<SentenceToInvestigate>();
                List<string> lstSpans = new List<string>();
                foreach (SentenceToInvestigate oSentence in sentences)
                {
                    // Two bracketed occurrences in one sentence make one definition.
                    if (oSentence.AbbrevNumber != i || lstDefSentences.Exists(s => s.LocationInDocument == oSentence.LocationInDocument))
                    {
                        continue;
                    }
                    string strSpan = DefinitionSpan(oSentence, lstDefs, strAcro.Length);
                    if (strSpan != null)
                    {
                        lstDefSentences.Add(oSentence);
                        lstSpans.Add(strSpan);
                    }
                }
                if (lstDefSentences.Count == 0)
                {
                    continue;
                }
                int intDefStart = lstDefSentences[0].LocationInDocument;
                int intDefEnd = intDefStart + lstDefSentences[0].Sentence.Length;
                int intAcroBefore = 0;
                int intAcroAfter = 0;
                foreach (int intPos in LocateWholeTerm(strAcro, false))
                {
                    if (intPos < intDefStart)
                    {
                        intAcroBefore++;
                    }
                    else if (intPos >= intDefEnd && !IsInSentences(lstDefSentences, intPos))
                    {
                        intAcroAfter++;
                    }
                }
                // Full-form uses counted by where they start, so a variant holding another is one use.
                SortedDictionary<int, string> dicFullAfter = new SortedDictionary<int, string>();
                foreach (string strDef in lstDefs)
                {
                    foreach (int intPos in LocateWholeTerm(strDef, true))
                    {
                        if (intPos >= intDefEnd && !IsInSentences(lstDefSentences, intPos) && !dicFullAfter.ContainsKey(intPos))
                        {
                            dicFullAfter.Add(intPos, dt.Substring(intPos, strDef.Length));
                        }
                    }
                }
                int intFullAfter = dicFullAfter.Count;
                string strDefs = string.Join("|", lstDefs);
                string[] arrRow = null;
                int[] arrCount = null;
                switch (testNumber)
                {
                    case 11:
                        if (intAcroAfter == 0 && intFullAfter > 0)
                        {
                            arrRow = new string[] { strDefinition, lstSpans[0], strAcro, strDefinition, dicFullAfter.Values.First() };
                            arrCount = new int[] { intFullAfter, lstDefSentences.Count };
                        }
                        break;
                    case 12:
                        if (intAcroBefore > 0)
                        {
                            arrRow = new string[] { strAcro, lstSpans[0], strDefinition, strAcro, strDefs };
                            arrCount = new int[] { intAcroBefore + 1, 0 };
                        }
                        break;
                    case 14:
                        if (lstDefSentences.Count > 1)
                        {
                            arrRow = new string[] { lstSpans[0], strAcro, strDefinition, null, strDefs };
                            arrCount = new int[] { lstDefSentences.Count, 0 };
                        }
                        break;
                    case 18:
                        if (intAcroAfter > 0 && intFullAfter > 0)
                        {
                            arrRow = new string[] { lstSpans[0], strDefs, strAcro, strDefinition, strDefs };
                            arrCount = new int[] { intFullAfter + 1, intFullAfter };
                        }
                        break;
                }
                if (arrRow != null)
                {
                    lstRows.Add(arrRow);
                    lstCounts.Add(arrCount);
                    strRegexMatch = strRegexMatch + ResourceLoader.ResolveString(1376139890) + new TextAdjuster(strAcro).MakeSafeForRegex(false) +
                        ResourceLoader.ResolveString(1376139890) + new TextAdjuster(strDefinition).MakeSafeForRegex(false);
                }
            }
            arrString = MultiArrayAdjuster.ToGrid(lstRows, 5);
            arrInt = MultiArrayAdjuster.ToGrid(lstCounts, 2);
            return strRegexMatch;
        }

        //! The text of a located sentence that defines the acronym, from the definition nearest it to the acronym (or the other way round), or null
        private string DefinitionSpan(SentenceToInvestigate oSentence, List<string> lstDefs, int intAcroLength)
        {
            string strSentence = oSentence.Sentence;
            int intAcro = oSentence.CheckNoCharacterBefore;
            foreach (string strDef in lstDefs)
            {
                int intDef = -1;
                if (intAcro > 0)
                {
                    intDef = strSentence.LastIndexOf(strDef, intAcro - 1, StringComparison.OrdinalIgnoreCase);
                }
                if (intDef == -1)
                {
                    intDef = strSentence.IndexOf(strDef, intAcro + intAcroLength, StringComparison.OrdinalIgnoreCase);
                }
                if (intDef > -1)
                {
                    int intStart = Math.Min(intDef, intAcro);
                    int intEnd = Math.Max(intDef + strDef.Length, intAcro + intAcroLength);
                    if (intEnd < strSentence.Length && (strSentence[intEnd] == ')' || strSentence[intEnd] == ']'))
                    {
                        intEnd++;
                    }
                    return strSentence.Substring(intStart, intEnd - intStart);
                }
            }
            return null;
        }

        //! Whether a position of the text lies in one of the sentences
        private bool IsInSentences(List<SentenceToInvestigate> lstSentences, int intPos)
        {
            return lstSentences.Exists(s => intPos >= s.LocationInDocument && intPos < s.LocationInDocument + s.Sentence.Length);
        }

        //! To detect acronyms without definitions at the first position.
        public string AcronymsWithoutDefintitions(ref string[,] arrString, ref int[,] arrInt, int FunctionChooser, int[] arrExpectationPara, string[] arrStringsFirstWord)
        {
            bool blnBespoke = false;
            if (this.oStyle != null)
            {
                blnBespoke = oStyle.BespokeExists;
            }

            string strExcluded = ResourceLoader.ResolveString(1376140962);
            if (this.oStyle != null && !string.IsNullOrEmpty(oStyle.strExclude))
            {
                strExcluded = oStyle.strExclude.Replace('¬', ';');
            }
            string strTempExcludeLUOn = string.Empty;
            string strAcronymsUnexpanded = string.Empty;
            string strBaseExcluded = ResourceLoader.ResolveString(1376140970);
            strExcluded = strExcluded + strBaseExcluded;

            for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
            {
                if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                {
                    if (string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                    {
                        if (strExcluded.IndexOf(ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962)) > -1)
                        {
                            strTempExcludeLUOn = strTempExcludeLUOn + ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962);
                        }
                        else
                        {
                            strAcronymsUnexpanded = strAcronymsUnexpanded + ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962);
                        }
                    }
                    else
                    {
                        strAcronymsUnexpanded = strAcronymsUnexpanded + ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962);
                    }
                }
            }

            for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
            {
                if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                {
                    if (string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                    {
                        if (arrAcronymMatches[i, 1].ToUpper() != arrAcronymMatches[i, 1])
                        {
                            if (strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1].ToUpper() + ResourceLoader.ResolveString(1376140962)) > -1)
                            {
                                arrAcronymMatches[i, 1] = string.Empty;
                            }
                            else if (strAcronymsUnexpanded.IndexOf(ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1].ToUpper() + ResourceLoader.ResolveString(1376140962)) > -1)
                            {
                                arrAcronymMatches[i, 1] = string.Empty;
                            }
                        }
                        if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                        {
                            if (RemoveFullStops(arrAcronymMatches[i, 1]) != arrAcronymMatches[i, 1])
                            {
                                if (strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + RemoveFullStops(arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962))) > -1)
                                {
                                    arrAcronymMatches[i, 1] = string.Empty;
                                }
                                else if (strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + RemoveFullStops(arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962))) > -1)
                                {
                                    arrAcronymMatches[i, 1] = string.Empty;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!(arrAcronymMatches[i, 1].ToUpper() == arrAcronymMatches[i, 1]))
                        {
                            if (strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1].ToUpper() + ResourceLoader.ResolveString(1376140962)) > -1)
                            {
                                for (int j = 0; j <= arrAcronymMatches.GetUpperBound(0); j++)
                                {
                                    if (j != i)
                                    {
                                        if (!string.IsNullOrEmpty(arrAcronymMatches[j, 1]))
                                        {
                                            if (arrAcronymMatches[i, 1].ToUpper() == arrAcronymMatches[j, 1])
                                            {
                                                if (string.IsNullOrEmpty(arrAcronymMatches[j, 2]))
                                                {
                                                    arrAcronymMatches[j, 1] = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            strTempExcludeLUOn = String.Empty;
            for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
            {
                if (!String.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                {
                    strTempExcludeLUOn = strTempExcludeLUOn + ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962);
                }
            }
            //! Remove the weirder ones
            for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
            {
                if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                {
                    if (string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                    {
                        if (ResourceLoader.ResolveString(1376136364).IndexOf(ResourceLoader.ResolveString(1376140962) + RemoveFullStops(arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962))) > -1)
                        {
                            arrAcronymMatches[i, 1] = string.Empty;
                        }
                        else
                        {
                            int intLengthOfAcro = arrAcronymMatches[i, 1].Length;
                            string strCheckHyphen = string.Empty;
                            if (intLengthOfAcro == 2)
                            {
                                strCheckHyphen = arrAcronymMatches[i, 1].Substring(0, 1);
                                if (strCheckHyphen == ResourceLoader.ResolveString(1376135719))
                                {
                                    arrAcronymMatches[i, 1] = string.Empty;
                                }
                                else if (strCheckHyphen == ResourceLoader.ResolveString(1376135727))
                                {
                                    arrAcronymMatches[i, 1] = string.Empty;
                                }
                            }
                            else if (intLengthOfAcro == 4)
                            {
                                if (RemoveFullStops(arrAcronymMatches[i, 1]).Length == 2)
                                {
                                    arrAcronymMatches[i, 1] = string.Empty;
                                }
                            }
                            else if (intLengthOfAcro > 6)
                            {
                                intLengthOfAcro = RemoveFullStops(arrAcronymMatches[i, 1]).Length;
                                if (intLengthOfAcro > 6)
                                {
                                    if (intLengthOfAcro > 7)
                                    {
                                        if (intLengthOfAcro > 8)
                                        {
                                            arrAcronymMatches[i, 1] = string.Empty;
                                        }
                                        else
                                        {
                                            Regex rX_AnyNumeral = new Regex(ResourceLoader.ResolveString(1376135735));
                                            System.Text.RegularExpressions.MatchCollection mcAnyNumerals = rX_AnyNumeral.Matches(arrAcronymMatches[i, 1]);
                                            if (mcAnyNumerals.Count == 0)
                                            {
                                                string strStart = arrAcronymMatches[i, 1].Substring(0, 2).ToUpper();
                                                if (strStart != ResourceLoader.ResolveString(1376135701) && strStart != ResourceLoader.ResolveString(1376135706) &&
                                                    strStart != ResourceLoader.ResolveString(1376135779))
                                                {
                                                    if (arrAcronymMatches[i, 1].Substring(arrAcronymMatches[i, 1].Length - 2, 2).ToUpper() != ResourceLoader.ResolveString(1376135784))
                                                    {
                                                        arrAcronymMatches[i, 1] = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        strCheckHyphen = arrAcronymMatches[i, 1].Substring(0, 1);
                                        if (ResourceLoader.ResolveString(1376135793).IndexOf(strCheckHyphen) > -1)
                                        {
                                            arrAcronymMatches[i, 1] = string.Empty;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            int[] intRunPositions = new int[5];
            int intGlossaryStart = 0; int intSecondGlossaryStart = 0; int intRunStart = 0;
            string strRunInitial = string.Empty;
            for (int i = 0; i <= arrExpectationPara.GetUpperBound(0); i++)
            {
                if (arrExpectationPara[i] == 25)
                {
                    intGlossaryStart = i;
                }
            }

            int intRunLength = 0;

            // Looks for five consecutive paragraphs whose first word is a known acronym, taken to
            // be an abbreviations list. Its first paragraph becomes intGlossaryStart or
            // intSecondGlossaryStart.
            for (int i = 0; i <= arrStringsFirstWord.GetUpperBound(0); i++)
            {
                if (!string.IsNullOrEmpty(arrStringsFirstWord[i]))
                {
                    string strFirstWordTrimmed = string.Copy(arrStringsFirstWord[i]);
                    if (strFirstWordTrimmed.Length > 1)
                    {
                        if (strFirstWordTrimmed.Substring(strFirstWordTrimmed.Length - 1, 1) == ResourceLoader.ResolveString(1376140004))
                        {
                            strFirstWordTrimmed = strFirstWordTrimmed.Substring(0, strFirstWordTrimmed.Length - 1);
                        }
                        if (strFirstWordTrimmed.Length > 1)
                        {
                            if (strFirstWordTrimmed.Substring(strFirstWordTrimmed.Length - 1, 1) == ResourceLoader.ResolveString(1376139938))
                            {
                                strFirstWordTrimmed = strFirstWordTrimmed.Substring(0, strFirstWordTrimmed.Length - 1);
                            }
                        }
                        if (strFirstWordTrimmed.Length > 1)
                        {
                            if (strFirstWordTrimmed.Substring(strFirstWordTrimmed.Length - 1, 1) == Convert.ToString(Convert.ToChar(8217)) |
                                strFirstWordTrimmed.Substring(strFirstWordTrimmed.Length - 1, 1) == Convert.ToString(Convert.ToChar(39)))
                            {
                                strFirstWordTrimmed = strFirstWordTrimmed.Substring(0, strFirstWordTrimmed.Length - 1);
                            }
                        }
                    }
                    bool blnKnownAcro = false;
                    int intChecking = strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + strFirstWordTrimmed + ResourceLoader.ResolveString(1376140962));
                    if (intChecking > -1)
                    {
                        blnKnownAcro = true;
                    }
                    else
                    {
                        if (strFirstWordTrimmed.Length > 2)
                        {
                            intChecking = strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + arrStringsFirstWord[i].Substring(0, strFirstWordTrimmed.Length - 1));
                            if (intChecking > -1)
                            {
                                blnKnownAcro = true;
                            }
                        }
                    }
                    if (blnKnownAcro == true)
                    {
                        if (intRunLength == 0)
                        {
                            intRunStart = i;
                        }
                        bool blnRepeated = false;
                        if (intRunLength != 0)
                        {

                            for (int j = 1; j <= intRunLength; j++)
                            {
                                if (intRunPositions[j] == intChecking)
                                {
                                    blnRepeated = true;
                                    break;
                                }
                            }
                        }
                        if (blnRepeated == false)
                        {
                            intRunLength++;
                            strRunInitial = strFirstWordTrimmed.Substring(0, 1);
                            if (intRunLength > 4)
                            {
                                if (intGlossaryStart == 0)
                                {
                                    intGlossaryStart = intRunStart;
                                }
                                else if (i > (intGlossaryStart + 400))
                                {
                                    intSecondGlossaryStart = intRunStart;
                                }
                                else if (intGlossaryStart > i)
                                {
                                    if (i > (intGlossaryStart - 200))
                                    {
                                        intGlossaryStart = intRunStart;
                                    }
                                    else
                                    {
                                        intSecondGlossaryStart = intRunStart;
                                    }
                                }
                                break;
                            }
                            intRunPositions[intRunLength] = intChecking;
                        }
                        else
                        {
                            intRunLength = 0;
                        }
                    }
                    else
                    {
                        if (strRunInitial != strFirstWordTrimmed.Substring(0, 1))
                        {
                            if (intRunLength > 1)
                            {
                                if (strFirstWordTrimmed == strFirstWordTrimmed.ToUpper())
                                {
                                    if (arrStringsFirstWord[i].Length < 6)
                                    {
                                        strRunInitial = strFirstWordTrimmed.Substring(0, 1);
                                    }
                                    else
                                    {
                                        intRunLength = 0;
                                    }
                                }
                                else
                                {
                                    intRunLength = 0;
                                }
                            }
                            else
                            {
                                intRunLength = 0;
                            }
                        }
                    }
                }
            }

            string[,] arrAcroDoubleCheck = new string[arrAcronymMatches.Length, 2];
            int[,] arrAcroDoubleCheckInt = new int[arrAcronymMatches.Length, 3];

            strTempExcludeLUOn = strTempExcludeLUOn.ToUpper();
            if (intGlossaryStart > 0)
            {
                for (int i = 0; i <= arrStringsFirstWord.GetUpperBound(0); i++)
                {
                    bool blnInGlossary = false;

                    if (i > intGlossaryStart)
                    {
                        if (i < intGlossaryStart + 300)
                        {
                            blnInGlossary = true;
                        }
                    }

                    if ((blnInGlossary == false) & (intSecondGlossaryStart > 0))
                    {
                        if (i > intSecondGlossaryStart)
                        {
                            if (i < intSecondGlossaryStart + 300)
                            {
                                blnInGlossary = true;
                            }
                        }
                    }
                    if (blnInGlossary == true)
                    {
                        if (i <= arrExpectationPara.GetUpperBound(0))
                        {
                            if (arrExpectationPara[i] != 10)
                            {
                                if (arrExpectationPara[i] != 17)
                                {
                                    if (!string.IsNullOrEmpty(arrStringsFirstWord[i]))
                                    {
                                        if (arrStringsFirstWord[i].Length > 1)
                                        {
                                            string strFirstWord = string.Copy(arrStringsFirstWord[i]);
                                            if (strFirstWord.Substring(strFirstWord.Length - 1, 1) == ResourceLoader.ResolveString(1376140004))
                                            {
                                                strFirstWord = strFirstWord.Substring(0, strFirstWord.Length - 1);
                                            }
                                            if (strFirstWord.Length > 1)
                                            {
                                                if (strFirstWord.Substring(strFirstWord.Length - 1, 1) == ResourceLoader.ResolveString(1376139938))
                                                {
                                                    strFirstWord = strFirstWord.Substring(0, strFirstWord.Length - 1);
                                                }
                                            }
                                            if (strFirstWord.Length > 1)
                                            {
                                                if (strFirstWord.Substring(strFirstWord.Length - 1, 1) == Convert.ToString(Convert.ToChar(8217)) |
                                                    strFirstWord.Substring(strFirstWord.Length - 1, 1) == Convert.ToString(Convert.ToChar(39)))
                                                {
                                                    strFirstWord = strFirstWord.Substring(0, strFirstWord.Length - 1);
                                                }
                                            }
                                            strFirstWord = strFirstWord.ToUpper();
                                            if (strTempExcludeLUOn.IndexOf(ResourceLoader.ResolveString(1376140962) + strFirstWord) > -1)
                                            {
                                                bool blnFound = false;
                                                int intMatchRow = 0;
                                                for (int j = 0; j <= arrAcronymMatches.GetUpperBound(0); j++)
                                                {
                                                    if (!string.IsNullOrEmpty(arrAcronymMatches[j, 1]))
                                                    {
                                                        if (arrAcronymMatches[j, 1] == arrStringsFirstWord[i])
                                                        {
                                                            blnFound = true;
                                                            intMatchRow = j;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (blnFound == false)
                                                {
                                                    for (int j = 0; j <= arrAcronymMatches.GetUpperBound(0); j++)
                                                    {
                                                        if (!string.IsNullOrEmpty(arrAcronymMatches[j, 1]))
                                                        {
                                                            if (arrAcronymMatches[j, 1].IndexOf(arrStringsFirstWord[i]) == 0)
                                                            {
                                                                if (arrAcronymMatches[j, 1].Length < arrStringsFirstWord[i].Length + 2)
                                                                {
                                                                    blnFound = true;
                                                                    intMatchRow = j;
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (arrStringsFirstWord[i].IndexOf(arrAcronymMatches[j, 1]) == 0)
                                                                {
                                                                    if (arrStringsFirstWord[i].Length < arrAcronymMatches[j, 1].Length + 2)
                                                                    {
                                                                        blnFound = true;
                                                                        intMatchRow = j;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (blnFound == true)
                                                {
                                                    if (FunctionChooser == 34)
                                                    {
                                                        arrAcroDoubleCheckInt[intMatchRow, 2] = 1;
                                                    }
                                                    if (string.IsNullOrEmpty(arrAcronymMatches[intMatchRow, 2]))
                                                    {
                                                        arrAcronymMatches[intMatchRow, 2] = ResourceLoader.ResolveString(1376135744);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (FunctionChooser == 16)
            {
                for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
                {
                    bool blnFound = false;
                    if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                    {
                        if ((arrAcronymMatches[i, 1].Length > 1) & (arrAcronymMatches[i, 1].Length < 8))
                        {
                            if (String.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                            {
                                if (strExcluded.IndexOf(ResourceLoader.ResolveString(1376140962) + arrAcronymMatches[i, 1] + ResourceLoader.ResolveString(1376140962)) == -1)
                                {
                                    blnFound = true;
                                }
                            }
                        }
                    }
                    if (blnFound == true)
                    {
                        string strCont = string.Copy(dt);
                        int intAfterHit = 0;
                        bool blnExitDo = false;
                        while (blnExitDo == false)
                        {
                            // strCont is cut after each hit, so intChecking and intAfterHit are
                            // positions in the shortened string.
                            strCont = strCont.Substring(intAfterHit, strCont.Length - intAfterHit);
                            int intChecking = strCont.IndexOf(arrAcronymMatches[i, 1]);
                            if (intChecking > -1)
                            {
                                intAfterHit = intChecking + arrAcronymMatches[i, 1].Length;

                                bool blnNothingAfter = false;
                                bool blnNothingBefore = false;

                                // Could be in the middle of a number of letters
                                blnNothingAfter = CheckNoCharacterAfter(strCont, intAfterHit, strAcronymsUnexpanded, arrAcronymMatches[i, 1]);
                                if (blnNothingAfter == true)
                                {
                                    blnNothingBefore = CheckNoCharacterBefore(strCont, intChecking);
                                }
                                if (blnNothingBefore == true)
                                {
                                    string strSentence = ReturnSentence(strCont, intChecking, intChecking + arrAcronymMatches[i, 1].Length, false);
                                    string strSentenceUpper = strSentence.ToUpper();
                                    bool blnFinish = false;
                                    TextAdjuster oText = new TextAdjuster(arrAcronymMatches[i, 1]);
                                    if (oText.CheckIfBracketed(strSentenceUpper) == false)
                                    {
                                        blnFinish = true;
                                    }

                                    if (blnFinish == true)
                                    {
                                        string strSentenceExpanded = ReturnSentence(strCont, intChecking, intChecking + arrAcronymMatches[i, 1].Length, true);

                                        if (strSentenceExpanded.Length > 5000)
                                        {
                                            if (intChecking > 500)
                                            {
                                                if (strCont.Length > intChecking + 500)
                                                {
                                                    strSentenceExpanded = strCont.Substring(intChecking - 500, 1000);
                                                }
                                            }
                                        }

                                        Regex rX_sdfr2s = new Regex(ResourceLoader.ResolveString(1376136124));
                                        System.Text.RegularExpressions.MatchCollection mcFullAcro3 = rX_sdfr2s.Matches(strSentenceExpanded);

                                        if (mcFullAcro3.Count < 2)
                                        {
                                            if (AcronymWithinCaps(arrAcronymMatches[i, 1], strSentence) == false)
                                            {
                                                Regex rX_Quick5 = new Regex(arrAcronymMatches[i, 1].ToUpper() + ResourceLoader.ResolveString(1376135436));
                                                Match mQuick5 = rX_Quick5.Match(strSentenceUpper);
                                                if (mQuick5.Success == true)
                                                {
                                                    blnFinish = false;
                                                }
                                                if (blnFinish == false)
                                                {
                                                    blnFinish = true;
                                                    if (strSentenceUpper.LastIndexOf(Convert.ToString(Convert.ToChar(9)) + arrAcronymMatches[i, 1].Substring(0, 1).ToUpper())
                                                     > strSentenceUpper.IndexOf(arrAcronymMatches[i, 1].ToUpper()))
                                                    {
                                                        blnFinish = false;
                                                    }
                                                    else if (strSentenceUpper.LastIndexOf(ResourceLoader.ResolveString(1376139296) + arrAcronymMatches[i, 1].Substring(0, 1).ToUpper()) >
                                                        strSentenceUpper.IndexOf(arrAcronymMatches[i, 1].ToUpper()))
                                                    {
                                                        if (strSentenceUpper.LastIndexOf(ResourceLoader.ResolveString(1376139296) + arrAcronymMatches[i, 1].Substring(0, 1).ToUpper()) <
                                                            strSentenceUpper.IndexOf(arrAcronymMatches[i, 1].ToUpper()) + 12)
                                                        {
                                                            blnFinish = false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (strSentenceUpper.LastIndexOf(Convert.ToString(Convert.ToChar(9)) + arrAcronymMatches[i, 1].Substring(0, 1).ToUpper())
                                                     > strSentenceUpper.IndexOf(arrAcronymMatches[i, 1].ToUpper()))
                                                    {
                                                        if (strSentenceUpper.LastIndexOf(Convert.ToString(Convert.ToChar(9)) + arrAcronymMatches[i, 1].Substring(0, 1).ToUpper())
                                                     < strSentenceUpper.IndexOf(arrAcronymMatches[i, 1].ToUpper()) + arrAcronymMatches[i, 1].Length + 10)
                                                        {
                                                            blnFinish = false;
                                                        }
                                                    }
                                                }
                                                if (blnFinish == true)
                                                {
                                                    if (strSentenceUpper.IndexOf(Convert.ToString(Convert.ToChar(13)) + Convert.ToString(Convert.ToChar(7))) > -1)
                                                    {
                                                        if (strSentenceUpper == arrAcronymMatches[i, 1] + Convert.ToString(Convert.ToChar(13)) + Convert.ToString(Convert.ToChar(7)))
                                                        {
                                                            if ((intAfterHit + strSentence.Length) < strCont.Length)
                                                            {
                                                                string strSentenceRev = strCont.Substring(0, intAfterHit + strSentence.Length);
                                                                int intStartOfNewSentence = strSentenceRev.LastIndexOf(strSentence);
                                                                int intEndOfNewSentence = intStartOfNewSentence + strSentence.Length + 1;
                                                                strSentence = ReturnSentence(strCont, intEndOfNewSentence, intEndOfNewSentence + 1, false);
                                                                strSentenceUpper = strSentence.ToUpper();
                                                                if (strSentenceUpper.IndexOf(arrAcronymMatches[i, 1] +
                                                                Convert.ToString(Convert.ToChar(13)) + Convert.ToString(Convert.ToChar(7)) + arrAcronymMatches[i, 1].Substring(0, 1)) > -1)
                                                                {
                                                                    blnFinish = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (blnFinish == true)
                                                {
                                                    arrAcroDoubleCheck[i, 0] = string.Copy(arrAcronymMatches[i, 1]);
                                                    arrAcroDoubleCheckInt[i, 0]++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            blnExitDo = true;
                                        }
                                    }
                                    else
                                    {
                                        blnExitDo = true;
                                    }
                                }
                            }
                            else
                            {
                                blnExitDo = true;
                            }
                        }
                    }
                }
            }
            else
            {
                if (FunctionChooser == 34)
                {
                    for (int i = 0; i <= arrAcronymMatches.GetUpperBound(0); i++)
                    {
                        if (!string.IsNullOrEmpty(arrAcronymMatches[i, 1]))
                        {
                            arrAcroDoubleCheckInt[i, 0] = 1;
                            arrAcroDoubleCheck[i, 0] = string.Copy(arrAcronymMatches[i, 1]);

                            if (!string.IsNullOrEmpty(arrAcronymMatches[i, 2]))
                            {
                                arrAcroDoubleCheck[i, 1] = string.Copy(arrAcronymMatches[i, 2]);
                                arrAcroDoubleCheckInt[i, 1] = 1;
                            }
                        }
                    }
                }
            }
            if (FunctionChooser != 34)
            {
                MultiArrayAdjuster oMultiArray5 = new MultiArrayAdjuster(arrAcroDoubleCheck);
                oMultiArray5.SortItTwoArrays(ref arrAcroDoubleCheck, ref arrAcroDoubleCheckInt);
            }
            if (arrAcroDoubleCheck != null)
            {
                if (string.IsNullOrEmpty(arrAcroDoubleCheck[arrAcroDoubleCheck.GetUpperBound(0), 0]))
                {
                    int intHitLength = 0;
                    for (int i = arrAcroDoubleCheck.GetUpperBound(0); i > 0; i--)
                    {
                        if (string.IsNullOrEmpty(arrAcroDoubleCheck[i, 0]))
                        {
                            intHitLength = i;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (intHitLength > 0)
                    {
                        MultiArrayAdjuster oMultiArray2 = new MultiArrayAdjuster(arrAcroDoubleCheck);
                        arrAcroDoubleCheck = oMultiArray2.ReduceMultiArraySizeWithCounts(0, intHitLength, ref arrAcroDoubleCheckInt);
                    }
                }
            }
            arrInt = arrAcroDoubleCheckInt;
            arrString = arrAcroDoubleCheck;
            return string.Empty;
        }

        //! To return a table of the Abbreviations sections
        public string GenerateTableOfAbbrevs(int[,] arrCountResults, string[,] arrStringResults)
        {
            string strAcroResults = string.Empty;
            int intGlossary = 0; int intDefined = 0; int intUndefined = 0;
            for (int i = 0; i <= arrCountResults.GetUpperBound(0); i++)
            {
                if (arrCountResults[i, 2] > 0)
                {
                    intGlossary++;
                }
                else if (arrCountResults[i, 1] > 0)
                {
                    intDefined++;
                }
                else if (arrCountResults[i, 0] > 0)
                {
                    intUndefined++;
                }
            }

            if ((intDefined + intUndefined + intGlossary) > 0)
            {
                string[] strGlossaryRows = new string[intGlossary];
                // Sized with intGlossary, but only definitions without the glossary flag go here. Unused
                // slots stay null and are skipped when the table is written.
                string[] strDefinedRows = new string[intDefined + intGlossary];
                string[] strUndefinedRows = new string[intUndefined + intGlossary];
                intGlossary = 0; intDefined = 0; intUndefined = 0;
                for (int i = 0; i <= arrCountResults.GetUpperBound(0); i++)
                {
                    if (arrCountResults[i, 0] > 0)
                    {
                        if (arrCountResults[i, 1] > 0)
                        {

                            string strCheckNextChar = arrStringResults[i, 1].Substring(0, 1);
                            TextAdjuster oText = new TextAdjuster(strCheckNextChar);
                            if (oText.IsCharacterLowercase(0) == true)
                            {
                                arrStringResults[i, 1] = strCheckNextChar.ToUpper() + arrStringResults[i, 1].Substring(1, arrStringResults[i, 1].Length - 1);
                            }

                        }

                        if (arrCountResults[i, 2] > 0)
                        {
                            strGlossaryRows[intGlossary] = arrStringResults[i, 0] + ResourceLoader.ResolveString(1376135491) + arrStringResults[i, 1];
                            intGlossary++;
                        }
                        else if (arrCountResults[i, 1] > 0)
                        {
                            strDefinedRows[intDefined] = arrStringResults[i, 0] + ResourceLoader.ResolveString(1376135491) + arrStringResults[i, 1];
                            intDefined++;
                        }
                        else
                        {
                            strUndefinedRows[intUndefined] = string.Copy(arrStringResults[i, 0]);
                            intUndefined++;
                        }
                    }
                }
                Array.Sort(strDefinedRows);
                Array.Sort(strUndefinedRows);
                if (intGlossary > 3)
                {
                    Array.Sort(strGlossaryRows);
                }
                bool blnFlagStart = false;
                strAcroResults = ResourceLoader.ResolveString(1376135496);
                for (int i = 0; i <= strDefinedRows.GetUpperBound(0); i++)
                {
                    if (!String.IsNullOrEmpty(strDefinedRows[i]))
                    {

                        strAcroResults = strAcroResults + strDefinedRows[i] + ResourceLoader.ResolveString(1376134825);
                        blnFlagStart = true;

                    }
                }
                if (intGlossary > 3)
                {
                    blnFlagStart = true;
                    strAcroResults = strAcroResults + ResourceLoader.ResolveString(1376134846);
                    for (int i = 0; i <= strGlossaryRows.GetUpperBound(0); i++)
                    {
                        if (!string.IsNullOrEmpty(strGlossaryRows[i]))
                        {
                            strAcroResults = strAcroResults + strGlossaryRows[i] + ResourceLoader.ResolveString(1376134825);
                        }
                    }
                }
                if (intUndefined > 0)
                {
                    if (!blnFlagStart)
                    {
                        strAcroResults = strAcroResults + ResourceLoader.ResolveString(1376134686);
                    }
                    else
                    {
                        strAcroResults = strAcroResults + ResourceLoader.ResolveString(1376134851);
                    }
                    for (int i = 0; i <= strUndefinedRows.GetUpperBound(0); i++)
                    {
                        if (!string.IsNullOrEmpty(strUndefinedRows[i]))
                        {
                            strAcroResults = strAcroResults + strUndefinedRows[i] + ResourceLoader.ResolveString(1376134825);
                        }
                    }
                }
            }
            return strAcroResults;
        }

        //! Capitals checker - returns TRUE when every character is part of the permitted set
        /*! @param strForTest - Upper case characters
        @param blnTestFiftytoHundred - TRUE extends the permitted set*/
        public bool LettersAllRoman(string strForTest, bool blnTestFiftytoHundred = false)
        {
            string strMathLetters = ResourceLoader.ResolveString(1376135090);
            string strCharThis = string.Empty;
            bool blnChecking = true;
            if (blnTestFiftytoHundred)
            {
                strMathLetters = strMathLetters + ResourceLoader.ResolveString(1376135045);
            }
            if (strForTest.Length > 1)
            {
                for (int i = 0; i < strForTest.Length; i++)
                {
                    strCharThis = strForTest.Substring(i, 1);
                    if (strMathLetters.IndexOf(strCharThis) == -1)
                    {
                        blnChecking = false;
                        break;
                    }
                }
            }
            else
            {
                blnChecking = false;
            }
            return blnChecking;
        }

        //! Removes the full stops from the acronym for easier comparison to the whole text
        public string RemoveFullStops(string strAcronym)
        {
            strAcronym = strAcronym.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
            strAcronym = strAcronym.Trim();
            return strAcronym;
        }

        //! Locates Sentence from matched string as part of a dummy text string
        /*! Method to return a sentence from the paragraph it is located in.
         @param blnReturnParagraph (default false) - TRUE will return the full paragraph*/
        public string ReturnSentence(string strDocText, int intStartSelection, int intEndSelection, bool blnReturnParagraph = false)
        {
            string strBefore = strDocText.Substring(0, intStartSelection);
            string strAfter = strDocText.Substring(intEndSelection, strDocText.Length - intEndSelection);

            int intResultStart = 0;
            int intResultEnd = 0;
            string strSentenceOrParaEnds = ResourceLoader.ResolveString(1376135048);
            if (blnReturnParagraph == true)
            {
                strSentenceOrParaEnds = ResourceLoader.ResolveString(1376134967);
            }
            for (int i = 1; i <= 2; i++)
            {
                if (i == 1)
                {
                    Regex rX_SentenceEnds;
                    rX_SentenceEnds = new Regex(strSentenceOrParaEnds, RegexOptions.RightToLeft);
                    Match mHitSentenceEnd = rX_SentenceEnds.Match(strBefore);
                    intResultStart = mHitSentenceEnd.Index;
                }
                else
                {
                    Regex rX_SentenceEnds = new Regex(strSentenceOrParaEnds);
                    Match mHitSentenceEnd = rX_SentenceEnds.Match(strAfter);
                    intResultEnd = mHitSentenceEnd.Index;
                }
            }
            if (intResultEnd == 0)
            {
                intResultEnd = 1;
            }
            string strSentence = strBefore.Substring(intResultStart, strBefore.Length - intResultStart);
            strSentence = strSentence + strDocText.Substring(intStartSelection, intEndSelection - intStartSelection);

            if (!String.IsNullOrEmpty(strAfter))
            {
                strSentence = strSentence + strAfter.Substring(0, intResultEnd);
            }
            return strSentence;
        }

        //! Returns a substring
        /*! Method returns the word at a chosen location in a dummy text string
         @param intStartSelection - index of acronym start
         @param intEndSelection - index of acronym end*/
        public string ExpandWord(ref int intStartSelection, ref int intEndSelection)
        {
            int intReturnCount = intStartSelection;
            while (intReturnCount >= 0)
            {
                string strTemp = this.dt.Substring(intReturnCount, 1);
                TextAdjuster oText = new TextAdjuster(strTemp);
                if (oText.IsCharacterUppercase(0) == false)
                {
                    if (oText.IsCharacterLowercase(0) == false)
                    {
                        if (oText.IsCharacterForeignLetter(0) == false)
                        {
                            if (oText.IsCharacterNumeric(0) == false)
                            {
                                if ((strTemp != ResourceLoader.ResolveString(1376139946)) & (strTemp != ResourceLoader.ResolveString(1376139954)))
                                {
                                    intStartSelection = intReturnCount;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (intReturnCount == 0)
                {
                    intStartSelection = intReturnCount;
                    break;
                }
                intReturnCount--;
            }
            int intMaxDocLength = this.dt.Length;
            intReturnCount = intEndSelection;
            while (intReturnCount < intMaxDocLength)
            {
                string strTemp = this.dt.Substring(intReturnCount, 1);
                TextAdjuster oText = new TextAdjuster(strTemp);
                if (oText.IsCharacterUppercase(0) == false)
                {
                    if (oText.IsCharacterLowercase(0) == false)
                    {
                        if (oText.IsCharacterForeignLetter(0) == false)
                        {
                            if (oText.IsCharacterNumeric(0) == false)
                            {
                                if ((strTemp != ResourceLoader.ResolveString(1376139946)) & (strTemp != ResourceLoader.ResolveString(1376139954)))
                                {
                                    if (strTemp == ResourceLoader.ResolveString(1376139296))
                                    {
                                        intEndSelection = intReturnCount + 1;
                                    }
                                    else
                                    {
                                        intEndSelection = intReturnCount;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                if (intReturnCount == intMaxDocLength - 1)
                {
                    intEndSelection = intReturnCount;
                    break;
                }
                intReturnCount++;
            }
            string strReturn = this.dt.Substring(intStartSelection, intEndSelection - intStartSelection);
            return strReturn;
        }

        //! To remove brackets and related characters from the definition to assist comparison
        public string CleanBrackets()
        {
            if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134970)) > -1)
            {
                if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134922)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134922), string.Empty);
                }
                else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376135021)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376135021), string.Empty);
                }
            }
            else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376135034)) > -1)
            {
                if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134984)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134984), string.Empty);
                }
                else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134313)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134313), string.Empty);
                }
            }
            else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134276)) > -1)
            {
                if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134293)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134293), string.Empty);
                }
                else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134389)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134389), string.Empty);
                }

            }
            else if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134339)) > -1)
            {
                if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134354)) <= 2)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134354), string.Empty);
                }
            }
            this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134191), string.Empty);
            this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134196), string.Empty);
            this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134196), string.Empty);
            return this.dt;
        }

        //! More replacements and cleanup of the definition wording to improve matches against the acronym
        /*! @param strAcro - The acronym without full stops*/
        public string MoreCleanBrackets(string strAcro)
        {
            if (strAcro.IndexOf(ResourceLoader.ResolveString(1376134205)) > -1)
            {
                string strTop = this.dt.ToUpper();
                if (strTop.IndexOf(ResourceLoader.ResolveString(1376139707)) > -1)
                {
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376139707), ResourceLoader.ResolveString(1376134146));
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134162), ResourceLoader.ResolveString(1376134245));
                }
            }
            if (strAcro.IndexOf(ResourceLoader.ResolveString(1376134261)) > -1)
            {
                string strTop = this.dt.ToUpper();
                if (strTop.IndexOf(ResourceLoader.ResolveString(1376134266)) > -1)
                {

                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134266), ResourceLoader.ResolveString(1376134216));
                    this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134567), ResourceLoader.ResolveString(1376134581));
                }
            }
            this.dt = this.dt.Replace('-', ' ');
            this.dt = this.dt.Replace('/', ' ');
            this.dt = this.dt.Replace(ResourceLoader.ResolveString(1376134528), string.Empty);
            return this.dt;
        }

        //! Inserts spaces to break up joined words in the definition
        public string BreaksInBrackets(string strAcro)
        {
            int intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376139376));
            if (intChecking == -1)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376139335));
            }

            if (intChecking > -1)
            {
                if (intChecking + 2 < this.dt.Length)
                {
                    if (ResourceLoader.ResolveString(1376139372).IndexOf(this.dt.Substring(intChecking + 2, 1)) > -1)
                    {
                        if (intChecking > 0)
                        {
                            this.dt = this.dt.Substring(0, intChecking + 1) + ResourceLoader.ResolveString(1376139296) + this.dt.Substring(intChecking + 2, this.dt.Length - intChecking - 2);
                        }
                        else
                        {
                            this.dt = this.dt.Substring(0, 2) + ResourceLoader.ResolveString(1376139296) + this.dt.Substring(2, this.dt.Length - 2);
                        }
                    }
                }
            }
            int intTestVal = ResourceLoader.ResolveString(1376134554).IndexOf(ResourceLoader.ResolveString(1376140962) + strAcro.Substring(0, 2) + ResourceLoader.ResolveString(1376140962));
            if (intTestVal == -1)
            {
                intChecking = -1;
            }
            else if (intTestVal == 0)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376134645));
            }
            else if (intTestVal == 3)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376134597));
            }
            else if (intTestVal == 6)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376134613));
            }
            else if (intTestVal == 9)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376134437));
            }
            else if (intTestVal == 12)
            {
                intChecking = this.dt.IndexOf(ResourceLoader.ResolveString(1376134453));
            }
            if (intChecking > -1)
            {
                this.dt = this.dt.Substring(0, intChecking + 5) + ResourceLoader.ResolveString(1376139296) + this.dt.Substring(intChecking + 5, this.dt.Length - intChecking - 5);
            }
            return this.dt;
        }

        //! Check for a false positive definition by its start and ending.
        public bool IsEndingOkay()
        {
            bool blnResult = true;
            if (this.dt.IndexOf(ResourceLoader.ResolveString(1376134405)) > -1)
            {
                blnResult = false;
            }

            string strCheck = string.Empty;
            if (this.dt.Length > 5)
            {
                strCheck = this.dt.Substring(this.dt.Length - 5, 5);
            }
            else
            {
                strCheck = string.Copy(this.dt);
            }

            if (strCheck != ResourceLoader.ResolveString(1376134409))
            {
                if (this.dt.Length > 4)
                {
                    strCheck = this.dt.Substring(this.dt.Length - 4, 4);
                }
                else
                {
                    strCheck = string.Copy(this.dt);
                }

                if (strCheck == ResourceLoader.ResolveString(1376134429))
                {
                    blnResult = false;
                }
                else
                {
                    if (strCheck == ResourceLoader.ResolveString(1376134496))
                    {
                        blnResult = false;
                    }
                    else
                    {
                        if (strCheck == ResourceLoader.ResolveString(1376134519))
                        {
                            blnResult = false;
                        }
                        else
                        {
                            if (this.dt.Length > 3)
                            {
                                strCheck = this.dt.Substring(this.dt.Length - 3, 3);
                            }
                            else
                            {
                                strCheck = string.Copy(this.dt);
                            }
                            if (strCheck == ResourceLoader.ResolveString(1376134522))
                            {
                                blnResult = false;
                            }
                            else
                            {
                                if (strCheck == ResourceLoader.ResolveString(1376134464))
                                {
                                    blnResult = false;
                                }
                                else
                                {
                                    if (this.dt.Length > 2)
                                    {
                                        strCheck = this.dt.Substring(this.dt.Length - 2, 2);
                                    }
                                    else
                                    {
                                        strCheck = string.Copy(this.dt);
                                    }
                                    if (strCheck == ResourceLoader.ResolveString(1376134486))
                                    {
                                        blnResult = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                blnResult = false;
            }
            if (this.dt.Length > 5)
            {
                strCheck = this.dt.Substring(0, 5);
            }
            else
            {
                strCheck = string.Copy(this.dt);
            }

            if (strCheck == ResourceLoader.ResolveString(1376134495))
            {
                blnResult = false;
            }
            else
            {
                if (this.dt.Length > 4)
                {
                    strCheck = this.dt.Substring(0, 4);
                }
                else
                {
                    strCheck = string.Copy(this.dt);
                }
                if (strCheck == ResourceLoader.ResolveString(1376133795))
                {
                    blnResult = false;
                }
                else
                {
                    if (strCheck == ResourceLoader.ResolveString(1376133814))
                    {
                        blnResult = false;
                    }
                    else
                    {
                        if (this.dt.Length > 3)
                        {
                            strCheck = this.dt.Substring(0, 3);
                        }
                        else
                        {
                            strCheck = string.Copy(this.dt);
                        }
                        if (strCheck == ResourceLoader.ResolveString(1376133821))
                        {
                            blnResult = false;
                        }
                        else
                        {
                            if (strCheck == ResourceLoader.ResolveString(1376133763))
                            {
                                blnResult = false;
                            }
                            else
                            {
                                if (this.dt.Length > 2)
                                {
                                    strCheck = this.dt.Substring(0, 2);
                                }
                                else
                                {
                                    strCheck = string.Copy(this.dt);
                                }
                                if (strCheck == ResourceLoader.ResolveString(1376133769))
                                {
                                    blnResult = false;
                                }
                            }
                        }
                    }
                }
            }
            return blnResult;
        }

        //! To check whether any acronym candidate has no distinguishing characters directly afterwards that would cause exclusion.
        public bool CheckNoCharacterAfter(string strToSearch, int iFinalCharacter, string strListKnownAcros = "", string strAcronym = "")
        {
            bool blnFound = false;
            string strNextChr = strToSearch.Substring(iFinalCharacter, 1);
            int intChrCode = Convert.ToInt32(Convert.ToChar(strNextChr));
            if (intChrCode == 85 | intChrCode == 115)
            {
                blnFound = true;
                strNextChr = strToSearch.Substring(iFinalCharacter + 1, 1);
                TextAdjuster oText = new TextAdjuster(strNextChr);
                if (oText.IsCharacterUppercase(0))
                {
                    blnFound = false;
                }
                else if (oText.IsCharacterLowercase(0))
                {
                    blnFound = false;
                }
                else if (oText.IsCharacterNumeric(0))
                {
                    blnFound = false;
                }
                if (!string.IsNullOrEmpty(strListKnownAcros))
                {
                    if (strListKnownAcros.IndexOf(ResourceLoader.ResolveString(1376140962) + strAcronym + strToSearch.Substring(iFinalCharacter, 1) + ResourceLoader.ResolveString(1376140962)) > -1)
                    {
                        blnFound = false;
                    }
                }
                iFinalCharacter++;
            }
            else
            {
                if ((intChrCode >= 65) & (intChrCode <= 90))
                {
                    {
                        blnFound = false;
                    }
                }
                else if ((intChrCode >= 97) & (intChrCode <= 122))
                {
                    {
                        blnFound = false;
                    }
                }
                else if ((intChrCode >= 48) & (intChrCode <= 57))
                {
                    {
                        blnFound = false;
                    }
                }
                else if (intChrCode == 45)
                {
                    {
                        blnFound = false;
                    }
                }
                else if (intChrCode == 8217 | intChrCode == 39)
                {
                    strNextChr = strToSearch.Substring(iFinalCharacter + 1, 1);
                    intChrCode = Convert.ToInt32(Convert.ToChar(strNextChr));
                    if ((intChrCode == 85) | (intChrCode == 115))
                    {
                        blnFound = true;
                        iFinalCharacter = iFinalCharacter + 2;
                    }
                    else if ((intChrCode >= 65) & (intChrCode <= 90))
                    {
                        blnFound = false;
                    }
                    else if ((intChrCode >= 97) & (intChrCode <= 122))
                    {
                        blnFound = false;
                    }
                    else if ((intChrCode >= 48) & (intChrCode <= 57))
                    {
                        blnFound = false;
                    }
                    else if (intChrCode == 45)
                    {
                        blnFound = false;
                    }
                    else
                    {
                        blnFound = true;
                    }
                }
                else
                {
                    blnFound = true;
                }
            }
            return blnFound;
        }

        //! To check whether any acronym candidate has no letter or digit directly before it
        public bool CheckNoCharacterBefore(string strToSearch, int iLocateString)
        {
            bool blnNotHit = true;
            if (!string.IsNullOrEmpty(strToSearch))
            {
                if (iLocateString > 0)
                {
                    string strPriorChar = strToSearch.Substring(iLocateString - 1, 1);
                    TextAdjuster oText = new TextAdjuster(strPriorChar);
                    if (oText.IsCharacterUppercase(0))
                    {
                        blnNotHit = false;
                    }
                    else if (oText.IsCharacterLowercase(0))
                    {
                        blnNotHit = false;
                    }
                    else if (oText.IsCharacterNumeric(0))
                    {
                        blnNotHit = false;
                    }
                }
            }
            return blnNotHit;
        }

        //! Checks whether the acronym in the sentence refers to a table
        public bool fnLookForAcroTable(string strUpperSentence, string strUpperAcro)
        {
            Regex rX_SpaceAfter = new Regex(strUpperAcro + ResourceLoader.ResolveString(1376133790) + System.Convert.ToString(System.Convert.ToChar(8212)) + ResourceLoader.ResolveString(1376139890) +
                System.Convert.ToString(System.Convert.ToChar(8211)) + ResourceLoader.ResolveString(1376140620), RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_SpaceAfter.Matches(strUpperSentence);
            bool blnToReturn;

            if (mcFullAcro.Count > 0)
            {
                blnToReturn = false;

            }
            else
            {
                if (strUpperSentence.IndexOf(strUpperAcro + ResourceLoader.ResolveString(1376136356)) > strUpperSentence.IndexOf(strUpperAcro))
                {
                    blnToReturn = false;
                }
                else if (strUpperSentence.IndexOf(strUpperAcro + ResourceLoader.ResolveString(1376133864)) > strUpperSentence.IndexOf(strUpperAcro))
                {
                    blnToReturn = false;
                }
                else
                {
                    blnToReturn = true;
                }
            }

            return blnToReturn;
        }

        //! To construct the regex setting based on the options for the position of the acronym definition.
        public string GetAcroPattern(string strSentence, string strAcro, string strDefined, bool blnDefBrackets,
            bool blnAcroBrackets, bool blnCommaToFind)
        {
            string strRegexInnerPattern = string.Empty;
            if (blnDefBrackets == true)
            {
                strRegexInnerPattern = strAcro + ResourceLoader.ResolveString(1376133873) + strDefined + ResourceLoader.ResolveString(1376133835);
            }
            else
            {
                if (blnAcroBrackets == true)
                {
                    strRegexInnerPattern = strDefined + ResourceLoader.ResolveString(1376133873) + strAcro + ResourceLoader.ResolveString(1376133670);
                }
                else
                {
                    if (blnCommaToFind == true)
                    {
                        if (strSentence.IndexOf(strAcro) < strSentence.IndexOf(strDefined))
                        {
                            strRegexInnerPattern = strAcro + ResourceLoader.ResolveString(1376133661) + strDefined + ResourceLoader.ResolveString(1376133738);
                        }
                        else
                        {
                            strRegexInnerPattern = strAcro + ResourceLoader.ResolveString(1376133755) + strAcro + ResourceLoader.ResolveString(1376133708);
                        }
                    }
                }
            }

            return strRegexInnerPattern;
        }

        //! To check whether the Acronym in the location is defined at that first instance
        public bool CanAcroBeFixed(string strSentence, string strAcro, string strDefined)
        {
            bool blnFound = false;

            bool blnBracketFirst = false;
            bool blnBracketLast = false;
            bool blnComma = false;

            string[] strSplit = strDefined.Split('|');
            string strDefTempResult = string.Empty;

            for (int i = 0; i <= strSplit.GetUpperBound(0); i++)
            {
                if (!String.IsNullOrEmpty(strSplit[i]))
                {
                    strDefTempResult = strSplit[i];

                    if (strSentence.IndexOf(ResourceLoader.ResolveString(1376139437) + strAcro) > -1)
                    {
                        blnBracketFirst = true;
                    }
                    else if (strSentence.IndexOf(ResourceLoader.ResolveString(1376139437) + strDefTempResult) > -1)
                    {
                        blnBracketLast = true;
                    }
                    else if (strSentence.IndexOf(strAcro + ResourceLoader.ResolveString(1376139932)) > -1)
                    {
                        blnComma = true;
                    }
                    if (blnComma | blnBracketFirst)
                    {
                        if (strSplit.GetUpperBound(0) >= 2)
                        {
                            for (int j = 0; j <= strSplit.GetUpperBound(0); j++)
                            {
                                if (!String.IsNullOrEmpty(strSplit[j]))
                                {
                                    if (strSentence.IndexOf(strSplit[j]) > -1)
                                    {
                                        strDefTempResult = string.Copy(strSplit[j]);
                                    }
                                }
                            }
                        }
                    }
                    if (blnBracketFirst | blnBracketLast | blnComma)
                    {
                        break;
                    }
                }
            }
            if (!blnBracketFirst & !blnBracketLast & !blnComma)
            {
                blnBracketLast = true;
            }

            string strRegexInnerPattern = GetAcroPattern(strSentence, strAcro, strDefTempResult, blnBracketLast,
                blnBracketFirst, blnComma);

            Regex rX_AcroBracketDef = new Regex(strRegexInnerPattern, RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_AcroBracketDef.Matches(strSentence);

            if (mcFullAcro.Count > 0)
            {
                blnFound = true;
            }
            if (!(blnFound))
            {
                rX_AcroBracketDef = new Regex(strAcro + ResourceLoader.ResolveString(1376133725) + strDefTempResult, RegexOptions.IgnoreCase);
                mcFullAcro = rX_AcroBracketDef.Matches(strSentence);
                if (mcFullAcro.Count > 0)
                {
                    blnFound = true;
                }
            }
            return blnFound;
        }

        //! To check whether the Acronym in the location is defined at that first instance
        /*! Returns strMatchFound - the section of text captured for the definition */
        public bool IsThereAnExactMatch(string strSentence, string strAcro, string strDefined, bool blnDefBrackets,
                                         bool blnAcroBrackets, bool blnCommaToFind, string strDefinedAcros, ref string strMatchFound)
        {
            bool blnReturnVal = false;
            bool blnHitPartialDef = false;
            TextAdjuster oText = new TextAdjuster(strDefined);
            strDefined = oText.MakeSafeForRegex(false);
            string strRegexInnerPattern = GetAcroPattern(strSentence, strAcro, strDefined, blnDefBrackets, blnAcroBrackets, blnCommaToFind);
            try
            {
                Regex rX_Def = new Regex(strRegexInnerPattern, RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_Def.Matches(strSentence);
                foreach (Match mFullAcro in mcFullAcro)
                {
                    bool blnSend = false;
                    blnReturnVal = true;
                    strMatchFound = mFullAcro.Value.ToString();

                    if (blnAcroBrackets == true)
                    {
                        if (strMatchFound.IndexOf(ResourceLoader.ResolveString(1376139971) + strAcro) > -1)
                        {
                            blnReturnVal = false;
                        }
                        else
                        {
                            blnHitPartialDef = true;
                            if (mcFullAcro.Count > 1)
                            {
                                Regex rX_DoubleLeftBracket = new Regex(ResourceLoader.ResolveString(1376137167) + strAcro, RegexOptions.IgnoreCase);
                                System.Text.RegularExpressions.MatchCollection mcFullAcro2 = rX_DoubleLeftBracket.Matches(strMatchFound);
                                if (mcFullAcro2.Count == 0)
                                {
                                    blnReturnVal = false;
                                    blnSend = true;
                                    strMatchFound = string.Empty;
                                }
                            }
                        }
                    }
                    if (blnSend)
                    {
                        break;
                    }
                }
            }
            catch (ArgumentException)
            {
                string strMessANA = ResourceLoader.ResolveString(1376134062);
                strMessANA = strMessANA + ResourceLoader.ResolveString(1376134021);
                strMessANA = strMessANA + ResourceLoader.ResolveString(1376134112) + strRegexInnerPattern;
                logger.Log(LogSeverity.Debug, strMessANA);
                blnHitError = true;
            }
            if (!blnReturnVal)
            {

                // Safeguard if the requirements of the tight options above have not been met
                Regex rX_Safeguard = new Regex(strAcro + ResourceLoader.ResolveString(1376133725) + strDefined, RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.MatchCollection mcFullAcro = rX_Safeguard.Matches(strSentence);

                if (mcFullAcro.Count > 0)
                {
                    foreach (Match mFullAcro in mcFullAcro)
                    {
                        blnReturnVal = true;
                        strMatchFound = mFullAcro.Value.ToString();
                        break;
                    }
                }
                else
                {
                    rX_Safeguard = new Regex(ResourceLoader.ResolveString(1376137167) + strAcro + ResourceLoader.ResolveString(1376134128) + strDefined, RegexOptions.IgnoreCase);
                    mcFullAcro = rX_Safeguard.Matches(strSentence);
                    if (mcFullAcro.Count > 0)
                    {
                        foreach (Match mFullAcro in mcFullAcro)
                        {
                            blnReturnVal = true;
                            strMatchFound = mFullAcro.Value.ToString();
                            break;
                        }
                    }
                    else
                    {
                        rX_Safeguard = new Regex(ResourceLoader.ResolveString(1376137167) + strDefined + ResourceLoader.ResolveString(1376134128) + strAcro, RegexOptions.IgnoreCase);
                        mcFullAcro = rX_Safeguard.Matches(strSentence);
                        if (mcFullAcro.Count > 0)
                        {
                            foreach (Match mFullAcro in mcFullAcro)
                            {
                                blnReturnVal = true;
                                strMatchFound = mFullAcro.Value.ToString();
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(strMatchFound))
                    {
                        if (strSentence.IndexOf(strMatchFound + ResourceLoader.ResolveString(1376139445)) > -1)
                        {
                            strMatchFound = strMatchFound + ResourceLoader.ResolveString(1376139445);
                        }
                    }
                }
            }
            if (blnReturnVal == true)
            {
                if (strMatchFound.Length > (strAcro.Length + strDefined.Length + 15))
                {
                    if (strMatchFound.IndexOf(ResourceLoader.ResolveString(1376137088)) == -1)
                    {
                        if (strMatchFound.IndexOf(ResourceLoader.ResolveString(1376139932)) == -1)
                        {
                            blnReturnVal = false;
                            strMatchFound = string.Empty;
                        }
                    }
                }
                if (blnReturnVal == true)
                {
                    int intLocateAcro = strMatchFound.IndexOf(strAcro);

                    if (intLocateAcro < (strMatchFound.IndexOf(strDefined)))
                    {
                        if (intLocateAcro + strAcro.Length < strMatchFound.Length)
                        {
                            int intCharLetter = Convert.ToInt32(Convert.ToChar(strMatchFound.Substring(intLocateAcro + strAcro.Length, 1)));
                            if (!(intCharLetter == 115 | intCharLetter == 83))
                            {
                                if ((intCharLetter >= 65) & (intCharLetter <= 90))
                                {
                                    blnReturnVal = false;
                                    strMatchFound = string.Empty;
                                }
                                else if ((intCharLetter >= 97) & (intCharLetter <= 122))
                                {
                                    blnReturnVal = false;
                                    strMatchFound = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            if (blnReturnVal == true)
            {
                if (blnHitPartialDef == true)
                {
                    Regex rX_PartialDef = new Regex(ResourceLoader.ResolveString(1376137167) + strAcro, RegexOptions.IgnoreCase);
                    System.Text.RegularExpressions.MatchCollection mcPartialDef = rX_PartialDef.Matches(strMatchFound);
                    if (mcPartialDef.Count == 0)
                    {
                        blnReturnVal = false;
                        strMatchFound = string.Empty;
                    }
                }

                if (strMatchFound.IndexOf(strAcro + ResourceLoader.ResolveString(1376139364)) > -1)
                {
                    if (strDefinedAcros.IndexOf(ResourceLoader.ResolveString(1376140962) + strAcro + ResourceLoader.ResolveString(1376134082)) > -1)
                    {
                        blnReturnVal = false;
                        strMatchFound = string.Empty;
                    }
                }
                if (blnReturnVal)
                {
                    string strTestMatchFound = string.Copy(strMatchFound);
                    for (int j = 1; j <= 3; j++)
                    {
                        int intCriminal = 0;
                        int intCriminal2 = 0;
                        int intCriminal3 = 0;
                        switch (j)
                        {
                            case 1:
                                {
                                    intCriminal = 8216;
                                    intCriminal2 = 8217;
                                    intCriminal3 = 39;
                                    break;
                                }
                            case 2:
                                {
                                    intCriminal = 8220;
                                    intCriminal2 = 8221;
                                    intCriminal3 = 34;
                                    break;
                                }
                            case 3:
                                {
                                    intCriminal = 91;
                                    intCriminal2 = 93;
                                    intCriminal3 = 0;
                                    break;
                                }
                        }
                        if (strTestMatchFound.IndexOf(Convert.ToString(Convert.ToChar(intCriminal2))) > -1)
                        {
                            //  must have a matching one
                            if (strTestMatchFound.IndexOf(Convert.ToString(Convert.ToChar(intCriminal))) == -1)
                            {
                                if (strTestMatchFound.IndexOf(strDefined) > -1)
                                {
                                    int intPosition = strSentence.IndexOf(strMatchFound) - 1;
                                    if (intPosition >= 0)
                                    {
                                        int intCheck = Convert.ToInt32(Convert.ToChar(strSentence.Substring(intPosition, 1)));
                                        if (intCheck == intCriminal3 | intCheck == intCriminal)
                                        {
                                            strMatchFound = strSentence.Substring(intPosition, 1) + strMatchFound;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (strTestMatchFound.IndexOf(Convert.ToString(Convert.ToChar(intCriminal))) > -1)
                            {
                                // must have a matching one
                                if (strTestMatchFound.IndexOf(Convert.ToString(Convert.ToChar(intCriminal2))) == -1)
                                {
                                    if (strTestMatchFound.IndexOf(strDefined) > -1)
                                    {
                                        int intPosition = strSentence.IndexOf(strMatchFound) + strMatchFound.Length + 1;
                                        if (intPosition < strSentence.Length)
                                        {
                                            int intCheck = Convert.ToInt32(Convert.ToChar(strSentence.Substring(intPosition, 1)));
                                            if (intCheck == intCriminal3 | intCheck == intCriminal)
                                            {
                                                strMatchFound = strMatchFound + strSentence.Substring(intPosition, 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (blnReturnVal & blnCommaToFind)
                {
                    int intLastChar = strMatchFound.LastIndexOf(ResourceLoader.ResolveString(1376139932));
                    if (intLastChar < strMatchFound.Length - 1 & intLastChar > strMatchFound.Length - 5)
                    {
                        strMatchFound = strMatchFound.Substring(0, intLastChar + 1);
                    }

                }

            }
            return blnReturnVal;
        }

        //! Returns TRUE when the acronym is surrounded by capitalised text on both sides
        public bool AcronymWithinCaps(string strFoundMatch, string strFullSentenceExpanded)
        {
            bool blnReturnVal = true;
            bool blnCheck = true;
            bool blnHitPartialDef;
            if (strFullSentenceExpanded.IndexOf(strFoundMatch) + strFoundMatch.Length < strFullSentenceExpanded.Length - 1)
            {
                string strPreCheck = strFullSentenceExpanded.Substring(strFullSentenceExpanded.IndexOf(strFoundMatch) + strFoundMatch.Length, 1);
                if (strPreCheck == ResourceLoader.ResolveString(1376139296))
                {
                    try
                    {
                        strPreCheck = strFullSentenceExpanded.Substring(strFullSentenceExpanded.IndexOf(strFoundMatch) + strFoundMatch.Length + 1, 1);
                        int intHitUp = Convert.ToInt32(Convert.ToChar(strPreCheck));
                        if (intHitUp >= 65 & intHitUp <= 90)
                        {
                            if (strFullSentenceExpanded.Length > strFullSentenceExpanded.IndexOf(strFoundMatch) + strFoundMatch.Length + 2)
                            {
                                strPreCheck = strFullSentenceExpanded.Substring(strFullSentenceExpanded.IndexOf(strFoundMatch) + strFoundMatch.Length + 2, 1);
                                intHitUp = Convert.ToInt32(Convert.ToChar(strPreCheck));
                                if (intHitUp >= 65 & intHitUp <= 90)
                                {
                                    blnCheck = false;
                                }
                            }
                        }
                    }
                    // to cope with acronyms at the end of the block of text
                    catch (NullReferenceException) { }
                }
            }
            if (!blnCheck)
            {
                if (strFullSentenceExpanded.IndexOf(strFoundMatch) > 1)
                {
                    string strPriorCheck = strFullSentenceExpanded.Substring(strFullSentenceExpanded.IndexOf(strFoundMatch) - 1, 1);
                    if (strPriorCheck == ResourceLoader.ResolveString(1376139296))
                    {
                        strPriorCheck = strFullSentenceExpanded.Substring(strFullSentenceExpanded.IndexOf(strFoundMatch) - 2, 1);
                        int intHitUp = Convert.ToInt32(Convert.ToChar(strPriorCheck));
                        if (intHitUp >= 65 & intHitUp <= 90)
                        {
                            blnReturnVal = false;
                        }
                    }
                }
            }
            if (!blnReturnVal)
            {
                if (!blnCheck)
                {
                    blnHitPartialDef = true;
                }
                else
                {
                    blnHitPartialDef = false;
                }
            }
            else
            {
                blnHitPartialDef = false;
            }
            return blnHitPartialDef;
        }
        #endregion




    }
}
