/*
 * Supplies fixed lookup tables, built as new string arrays on every call. They cover punctuation
 * signs, their display names, the two spacing actions, and option labels and style names chosen by
 * a FunctionChooser number. Nothing is kept between calls, so a caller may change a returned array
 * without affecting later calls. Slots that are not assigned are null, and several tables leave
 * slot 0 empty, so callers must allow for null entries.
 */
using System;
using System.Collections.Generic;

using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;

namespace TorvoTor.PerfectIt.Tests
{
    public class PunctuationSigns
    {

        /// <summary>
        /// Returns 12 slots. Slots 0, 1 and 11 hold empty strings rather than null. With
        /// blnSpaceBeforeAnd true, slots 8 and 10 include a space before the colon and the
        /// exclamation mark; otherwise they hold the bare signs.
        /// </summary>
        public string[] PunctuationSymbols(bool blnSpaceBeforeAnd)
        {    
            string[] arrPunctuationSigns = new string[12];
            arrPunctuationSigns[0] = string.Empty;
            arrPunctuationSigns[1] = string.Empty;
            arrPunctuationSigns[2] = @"|";
            arrPunctuationSigns[3] = @"=";
            arrPunctuationSigns[4] = @"%";
            arrPunctuationSigns[5] = @"&";
            arrPunctuationSigns[6] = @"?";
            arrPunctuationSigns[7] = @"¿";
            arrPunctuationSigns[9] = @"#";
            arrPunctuationSigns[11] = string.Empty;

            if (blnSpaceBeforeAnd == true)
            {
                arrPunctuationSigns[8] = @" :";
                arrPunctuationSigns[10] = @" !";
            } 
            else 
            {
                arrPunctuationSigns[8]  = @":";
                arrPunctuationSigns[10] = @"!";
            }

            return arrPunctuationSigns;
        }


 


        /// <summary>
        /// Slot 0 is left null and names fill slots 1 to 11. Slot 11 comes from ResourceLoader on
        /// each call rather than from a literal.
        /// </summary>
        public string[] PresentPunctuationNames()
        {
            string[] arrPunctuationNames = new string[12];
            arrPunctuationNames[1] = "Pipe";
            arrPunctuationNames[2] = "Equals";
            arrPunctuationNames[3] = "Percentage";
            arrPunctuationNames[4] = "Ampersand";
            arrPunctuationNames[5] = "Question mark";
            arrPunctuationNames[6] = "Upside down question mark";
            arrPunctuationNames[7] = "Colon";
            arrPunctuationNames[8] = "Exclamation mark";
            arrPunctuationNames[9] = "Octothorpe";
            arrPunctuationNames[10] = "Upside down exclamation mark";
            arrPunctuationNames[11] = ResourceLoader.ResolveString(1376183339);
            return arrPunctuationNames;
        }


        /// <summary>
        /// Slot 0 stays null; each label carries its own number in its text.
        /// </summary>
        public string[] NamePunctuationAction()
        {

            string[] arrNamePunctuationAction  = new string[3];
            arrNamePunctuationAction[1] = "1. Find preceding space";
            arrNamePunctuationAction[2] = "2. Insert or delete space";
            return arrNamePunctuationAction;
        }

        /// <summary>
        /// The length of the returned array depends on FunctionChooser: 4 for 5 and 9, 2 for 16, 12
        /// for 21 and 22, and 3 otherwise. Cases 6, 7, 8 and 17 to 20, and any number with no case,
        /// get the three null slots made here.
        /// </summary>
        public string[] BespokeOptions(int FunctionChooser)
        {

            string[] arrStore = new string[3];

            switch (FunctionChooser)
            {

                case 5:
                    arrStore = new string[4];
                    arrStore[0] = "Exclude headings";
                    arrStore[1] = "Exclude Headings, Footnotes, Tables";
                    arrStore[2] = "apostrophe";
                    arrStore[3] = "quotation marks";
                    break;

                case 9:
                     
                    arrStore = new string[4];
                    arrStore[0] = "Exclude headings";
                    arrStore[1] = "Exclude page headers and footers";
                    arrStore[2] = "apostrophe";
                    arrStore[3] = "quotation marks";                    
                    
                    break;

                case 16:

                    arrStore = new string[2];
                    arrStore[0] = "UK";
                    arrStore[1] = "US";
                    break;


                // Cases 4, 3, 23 and 24 reuse the three-slot array made at the top and fill every
                // slot.
                case 4:

                    
                    arrStore[0] = "Exclude headings";
                    arrStore[1] = "Sentence case";
                    arrStore[2] = "Title case";


                    break;

                case 3:


                    arrStore[0] = "apostrophe";
                    arrStore[1] = "Exclude footnotes and headers";
                    arrStore[2] = "Convert to apostrophe";



                    break;



                case 23:
                case 24:

                    

         
                    arrStore[0] = "title case";
                    arrStore[1] = "sentence case";
                    // The third label is fetched through ResourceLoader on each call.
                    arrStore[2] = ResourceLoader.ResolveString(1376183673);
                    break;





                case 21:
                case 22:


                    // Only slots 0, 2, 7 and 11 are set and the other eight stay null, so an
                    // option is found by its slot number, not by its place in a list. This array
                    // is returned straight away, without reaching the final return.
                    string[] arrBuild = new string[12];

                    arrBuild[0] = "apostrophe";
                    arrBuild[2] = "title case";
                    arrBuild[7] = "s or z";
                    arrBuild[11] = "capitalised";

                    return arrBuild;



                // These cases reach the final return with the three null slots.
                case 6:
                case 7:
                case 8:
                case 17:
                case 18:
                case 19:
                case 20:
                    break;
                }




            return arrStore;
        }



        /// <summary>
        /// Uses the same FunctionChooser numbers as BespokeOptions but returns style names. It
        /// returns 6 names for 5, 18 for 9, one for 16 and 3, and two for 4, 21, 22, 23 and 24. Any
        /// other number gets three null slots.
        /// </summary>
        public string[] BespokeStyleDescriptions(int FunctionChooser)
        {
            string[] arrStore = new string[3];


            switch (FunctionChooser)
            {

                case 5:
                    arrStore = new string[6];
                    arrStore[0] = "Headings";
                    arrStore[1] = "Footnotes";
                    arrStore[2] = "Table Headings";
                    arrStore[3] = "Table Text";
                    arrStore[4] = "Body text";
                    arrStore[5] = "Endnotes";
                    break;


                case 9:
                    arrStore = new string[18];

                    arrStore[0] = "Footnote";
                    arrStore[1] = "Normal";
                    arrStore[2] = "Body Text";
                    arrStore[3] = "Table Title Case";
                    arrStore[4] = "Table Title";
                    arrStore[5] = "Table Column Heading";
                    arrStore[6] = "Table Column Heading Centred";
                    arrStore[7] = "Table Column Heading Right Align";
                    arrStore[8] = "Table Row Heading";
                    arrStore[9] = "Table Row Heading Centred";
                    arrStore[10] = "Table Row Heading Right Align";
                    arrStore[11] = "Table Cell Centred";
                    arrStore[12] = "Table Cell Right Align";
                    arrStore[13] = "Table Note";
                    arrStore[14] = "Caption Figure";
                    arrStore[15] = "Caption Table";
                    arrStore[16] = "List Bullet";
                    arrStore[17] = "List Number";

                    break;



                case 16:
                    arrStore = new string[1];
                    arrStore[0] = "british";
                    break;




                case 4:
                        
                    arrStore = new string[2];
                    arrStore[0] = "Caption Figure";
                    arrStore[1] = "Caption Table";
                    break;

                case 3:
                    arrStore = new string[1];
                    // The single name for case 3 comes from ResourceLoader rather than a literal.
                    arrStore[0] = ResourceLoader.ResolveString(1376182710);
                    break;

                case 23:
                case 24:

                    arrStore = new string[2];
                    // Both slots hold the same text, and cases 23 and 24 share this array.
                    arrStore[0] = "check if fixed";
                    arrStore[1] = "check if fixed";

                    break;


                case 21:
                case 22:
                    arrStore = new string[2];
                    // Both names come from ResourceLoader and are fetched again on every call.
                    arrStore[0] = ResourceLoader.ResolveString(1376182470);
                    arrStore[1] = ResourceLoader.ResolveString(1376182490);
                    break;

                // These numbers have no descriptions and return the three null slots, like any
                // unlisted number.
                case 6:
                case 7:
                case 8:
                case 17:
                case 18:
                case 19:
                case 20:
                    break;


            }


            return arrStore;
        
        }
	}
}
