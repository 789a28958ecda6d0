/*
 * Reclassifies paragraphs by rewriting two parallel per-paragraph type arrays in place, judging
 * each paragraph by its type code, a table of per-paragraph condition columns, its first word and
 * its word count. HeadersInARow runs four passes in a fixed order. It turns runs of three matching
 * types above 100 into type 14, then turns type-14 paragraphs whose first word holds an inner dot
 * into type 10, then runs two tracking passes that turn longer runs of one type, or of up to four
 * types, above 100 into type 14. NumberedHeadings turns long plain candidates that sit next to
 * TEXT into type 10, and collapses alternating pairs of types above 110 into type 14. Both methods
 * index paragraphs from 1, read entries past the last paragraph, and set the same code in both
 * arrays on every write.
 */
using System;

namespace TorvoTor.PerfectIt.Tests
{
    public partial class GatherMethods
    {

        /// <summary>
        /// Each pass reads the types left by the pass before it, so their order matters. Column 10
        /// being 0 or 32 is the no-full-stop test, the same one NumberedHeadings labels. The first
        /// pass reads up to two entries past intFnNumberOfParagraphs, so the arrays need room
        /// there. Changes go straight into the caller's arrays.
        /// </summary>
        public void HeadersInARow(ref Int32[] arrFnExpectedType, ref Int32[] arrFnConfirmedType, Int32 intFnNumberOfParagraphs, Int32[,] arrFnByteConditions, String[] arrFnStringSplitFirstWord)
        {




            //headers in a row
            for (int i = 3; i <= intFnNumberOfParagraphs; i++)
            {
                // First pass. It slides a window of three consecutive paragraphs, i-2, i-1 and i,
                // starting at i = 3 so i-2 is never below 1. All three must share one type above
                // 100, the last must pass the no-full-stop test, and all three must have column 1
                // equal to 0. For example, types 105, 105, 105 at paragraphs 4, 5 and 6, each with
                // column 1 at 0, all become 14.
                if (arrFnExpectedType[i - 2] > 100)
                {
                    if (arrFnExpectedType[i - 1] > 100 && arrFnExpectedType[i - 1] == arrFnExpectedType[i - 2])
                    {
                        if (arrFnExpectedType[i] > 100 && arrFnExpectedType[i] == arrFnExpectedType[i - 2])
                        {
                            // Only the third paragraph of the window is tested for a full stop.
                            // The first two are checked only on column 1 below.
                            if (arrFnByteConditions[i, 10] == 0 || arrFnByteConditions[i, 10] == 32)
                            {
                                if (arrFnByteConditions[i - 2, 1] == 0 && arrFnByteConditions[i - 1, 1] == 0 && arrFnByteConditions[i, 1] == 0)
                                {
                                    Boolean boolsweepall = false;
                                    // The type is saved before it is overwritten. After the writes
                                    // below, arrFnExpectedType[i] is 14, and the forward scan and
                                    // the sweep still need the original code.
                                    int intheadingtypenow = arrFnExpectedType[i];
                                    arrFnExpectedType[i - 2] = 14;
                                    arrFnExpectedType[i - 1] = 14;
                                    arrFnExpectedType[i] = 14;
                                    arrFnConfirmedType[i - 2] = 14;
                                    arrFnConfirmedType[i - 1] = 14;
                                    arrFnConfirmedType[i] = 14;

                                    // The loop is bounded at 10, but it ends by j == 2 at the
                                    // latest: a mismatch breaks out, and a match at j == 2 sets
                                    // the sweep flag and breaks. So it reads no further than i+2.
                                    // One more matching paragraph becomes 14. Two more, which
                                    // makes five in a row, also trigger the document-wide sweep.
                                    for (int j = 1; j <= 10; j++)
                                    {
                                        if (arrFnExpectedType[i + j] == intheadingtypenow)
                                        {
                                            arrFnExpectedType[i + j] = 14;
                                            arrFnConfirmedType[i + j] = 14;
                                            if (j == 2)
                                            {
                                                boolsweepall = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }

                                    // The sweep turns every paragraph from 3 onward that still has
                                    // the saved type into 14, even far from this run. Paragraphs 1
                                    // and 2 are outside its range.
                                    if (boolsweepall == true)
                                    {
                                        for (int j = 3; j <= intFnNumberOfParagraphs; j++)
                                        {
                                            if (arrFnExpectedType[j] == intheadingtypenow)
                                            {
                                                arrFnExpectedType[j] = 14;
                                                arrFnConfirmedType[j] = 14;
                                            }
                                        }
                                    }


                                }
                            }
                        }
                    }
                }
            }
            //Headings followed by TEXT
            for (int i = 1; i <= intFnNumberOfParagraphs; i++)
            {
                // Second pass. It picks type-14 paragraphs that pass the no-full-stop test, have
                // column 20 equal to 1, have column 1 above 0 and column 6 equal to 2, and whose
                // first word contains an inner dot. These become type 10. The outer conditions are
                // checked before the string is touched.
                if (arrFnExpectedType[i] == 14)
                {
                    if (arrFnByteConditions[i, 10] == 0 || arrFnByteConditions[i, 10] == 32)
                    {
                        if (arrFnByteConditions[i, 20] == 1)
                        {
                            Boolean hasinnerdot = false;
                            // IndexOf finds only the first dot. It must not be at position 0 and
                            // must not be the last character. For example, "3.1" has its dot at 1
                            // with length 3, so 1 > 0 and 1 < 2 give an inner dot. In "1." the dot
                            // at 1 is not below 1, and in ".5" the dot is at 0, so neither counts.
                            // The string at index i must not be null when this line is reached.
                            if (arrFnStringSplitFirstWord[i].IndexOf(Convert.ToChar(".")) > 0)
                            {
                                if (arrFnStringSplitFirstWord[i].IndexOf(Convert.ToChar(".")) < arrFnStringSplitFirstWord[i].Length - 1)
                                {
                                    hasinnerdot = true;
                                }
                            }
                            if (hasinnerdot == true)
                            {
                                if (arrFnByteConditions[i, 1] > 0)
                                {
                                    if (arrFnByteConditions[i, 6] == 2)
                                    {
                                        // The paragraph changes only when the confirmed array also
                                        // holds 14. A paragraph whose expected type is 14 but
                                        // whose confirmed type differs is left as it is.
                                        if (arrFnConfirmedType[i] == 14)
                                        {
                                            arrFnExpectedType[i] = 10;
                                            arrFnConfirmedType[i] = 10;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }

            //Sectional Headings
            Boolean boolhasexpected = false;
            // Third-pass run state: the type being tracked, the paragraph where the run began, and
            // how many paragraphs of that type it has counted so far.
            int intexpectedheadingtypenow = 0;
            int intexpectedheadingid = 0;
            int intexpectednumberinrow = 0;
            // Third pass. A run opens at any type above 100, with no full-stop test. Paragraphs of
            // the same type add to the count. Types 24, 28 and 17 neither count nor end the run.
            // Any other type closes the run and applies a threshold: more than 5 gives a global
            // sweep plus the range, 3 to 5 gives the range only, and exactly 2 gives only the
            // range paragraphs that pass the no-full-stop test. A run still open when the loop
            // ends is never closed here and carries into the fourth pass.
            for (int i = 1; i <= intFnNumberOfParagraphs; i++)
            {
                if (boolhasexpected == false)
                {
                    if (arrFnExpectedType[i] > 100)
                    {
                        boolhasexpected = true;
                        intexpectedheadingtypenow = arrFnExpectedType[i];
                        intexpectedheadingid = i;
                        intexpectednumberinrow = 1;
                    }
                }
                else
                {
                    // Only the same code counts. A different type above 100 takes the closing
                    // branch below and may open a new run at the same index.
                    if (arrFnExpectedType[i] == intexpectedheadingtypenow)
                    {
                        intexpectednumberinrow = intexpectednumberinrow + 1;
                    }
                    else
                    {
                        // These three codes are stepped over inside a run. They stay inside the
                        // start-to-i range, but the range loops match by type, so they keep their
                        // own codes.
                        if (arrFnExpectedType[i] == 24 || arrFnExpectedType[i] == 28 || arrFnExpectedType[i] == 17)
                        {
                        }
                        else
                        {
                            // Example: types 105, 17, 105, 105, 10 at paragraphs 5 to 9. The run
                            // opens at 5, paragraph 6 is stepped over, and 7 and 8 bring the count
                            // to 3. Paragraph 9 closes the run with 3 > 2, so 5, 7 and 8 become 14
                            // and 6 stays 17.
                            if (intexpectednumberinrow > 2)
                            {
                                // With six or more in the run, every paragraph from 3 onward with
                                // this type becomes 14. The range loop then also covers run
                                // members at 1 or 2, which the sweep skips.
                                if (intexpectednumberinrow > 5)
                                {
                                    for (int intl = 3; intl <= intFnNumberOfParagraphs; intl++)
                                    {
                                        if (arrFnExpectedType[intl] == intexpectedheadingtypenow)
                                        {
                                            arrFnExpectedType[intl] = 14;
                                            arrFnConfirmedType[intl] = 14;
                                        }
                                    }
                                }
                                // The range runs from the opening paragraph up to, but not
                                // including, the paragraph that closed the run.
                                for (int m = intexpectedheadingid; m < i; m++)
                                {
                                    if (arrFnExpectedType[m] == intexpectedheadingtypenow)
                                    {
                                        arrFnExpectedType[m] = 14;
                                        arrFnConfirmedType[m] = 14;
                                    }
                                }
                            }
                            else
                            {
                                // A run of exactly two is converted only where a paragraph also
                                // passes the no-full-stop test. A single paragraph is left
                                // unchanged.
                                if (intexpectednumberinrow == 2)
                                {
                                    for (int m = intexpectedheadingid; m < i; m++)
                                    {
                                        if (arrFnByteConditions[m, 10] == 0 || arrFnByteConditions[m, 10] == 32)
                                        {
                                            if (arrFnExpectedType[m] == intexpectedheadingtypenow)
                                            {
                                                arrFnExpectedType[m] = 14;
                                                arrFnConfirmedType[m] = 14;
                                            }
                                        }
                                    }
                                }

                            }

                            // The closing paragraph is not revisited, so if its own type is above
                            // 100 it must start the next run here, with a count of 1. Otherwise
                            // all state is cleared.
                            if (arrFnExpectedType[i] > 100)
                            {
                                boolhasexpected = true;
                                intexpectedheadingtypenow = arrFnExpectedType[i];
                                intexpectedheadingid = i;
                                intexpectednumberinrow = 1;
                            }
                            else
                            {
                                boolhasexpected = false;
                                intexpectedheadingtypenow = 0;
                                intexpectedheadingid = 0;
                                intexpectednumberinrow = 0;
                            }
                        }
                    }
                }

            }


            // The fourth pass starts from the open flag, start index and count left by the third
            // pass, while all four tracked types start at 0. If the flag comes in true, the first
            // type above 100 that passes the no-full-stop test fills slot one, because
            // intheadingtypenow1 is still 0. That resets the count to 1 and the start to that
            // paragraph.
            Boolean boolsectionalheading = boolhasexpected;
            int intheadingtypenow1 = 0;
            int intheadingtype2 = 0;
            int intheadingtype3 = 0;
            int intheadingtype4 = 0;
            int intheadingid = intexpectedheadingid;
            int intnumberinrow = intexpectednumberinrow;
            // Fourth pass. It works like the third, but one run may mix up to four distinct types
            // above 100, and it uses higher thresholds: more than 5 sweeps globally, more than 3
            // converts the range, and exactly 3 converts only the range paragraphs with no full
            // stop. Opening a run or adding a new type requires the no-full-stop test, but
            // paragraphs whose type is already tracked count without it.
            for (int i = 1; i <= intFnNumberOfParagraphs; i++)
            {
                // With no run open, a paragraph opens one only if its type is above 100 and it
                // passes the no-full-stop test. Every other case clears the state.
                if (boolsectionalheading == false)
                {
                    if (arrFnExpectedType[i] > 100)
                    {
                        if (arrFnByteConditions[i, 10] == 0 || arrFnByteConditions[i, 10] == 32)
                        {
                            boolsectionalheading = true;
                            intheadingtypenow1 = arrFnExpectedType[i];
                            intheadingid = i;
                            intnumberinrow = 1;
                        }
                        else
                        {
                            boolsectionalheading = false;
                            intheadingtypenow1 = 0;
                            intheadingtype2 = 0;
                            intheadingtype3 = 0;
                            intheadingtype4 = 0;
                            intheadingid = 0;
                            intnumberinrow = 0;
                        }
                    }
                    else
                    {
                        boolsectionalheading = false;
                        intheadingtypenow1 = 0;
                        intheadingtype2 = 0;
                        intheadingtype3 = 0;
                        intheadingtype4 = 0;
                        intheadingid = 0;
                        intnumberinrow = 0;
                    }
                }
                else
                {

                    // The four slots are tried in order, and any match adds one to the shared
                    // count, whatever the full-stop column says.
                    if (arrFnExpectedType[i] == intheadingtypenow1)
                    {
                        intnumberinrow = intnumberinrow + 1;
                    }
                    else if (arrFnExpectedType[i] == intheadingtype2)
                    {
                        intnumberinrow = intnumberinrow + 1;
                    }
                    else if (arrFnExpectedType[i] == intheadingtype3)
                    {
                        intnumberinrow = intnumberinrow + 1;
                    }
                    else if (arrFnExpectedType[i] == intheadingtype4)
                    {
                        intnumberinrow = intnumberinrow + 1;
                    }
                    else if (arrFnExpectedType[i] == 24 || arrFnExpectedType[i] == 28 || arrFnExpectedType[i] == 17)
                    {

                    }
                    else
                    {
                        // A type above 100 that is not yet tracked either joins the run as a new
                        // type, if it has no full stop, or closes the run, if it fails that test.
                        if (arrFnExpectedType[i] > 100)
                        {
                            if (arrFnByteConditions[i, 10] == 0 || arrFnByteConditions[i, 10] == 32)
                            {
                                //another type of heading
                                boolsectionalheading = true;

                                // The new type fills the first empty slot. Slot one restarts the
                                // count and start index, and later slots add one to the count.
                                // When all four slots are full, a fifth type is ignored: it
                                // neither counts nor closes the run. Example: 105 at paragraph 10
                                // opens (count 1), 107 at 11 fills slot two (count 2), and 105 at
                                // 12 and 107 at 13 bring the count to 4. A type-10 paragraph at 14
                                // then closes the run, and since 4 > 3, paragraphs 10 to 13 become
                                // 14.
                                if (intheadingtypenow1 == 0)
                                {
                                    intnumberinrow = 1;
                                    intheadingtypenow1 = arrFnExpectedType[i];
                                    intheadingid = i;
                                }
                                else if (intheadingtype2 == 0)
                                {
                                    intnumberinrow = intnumberinrow + 1;
                                    intheadingtype2 = arrFnExpectedType[i];
                                }
                                else if (intheadingtype3 == 0)
                                {
                                    intnumberinrow = intnumberinrow + 1;
                                    intheadingtype3 = arrFnExpectedType[i];
                                }
                                else if (intheadingtype4 == 0)
                                {
                                    intnumberinrow = intnumberinrow + 1;
                                    intheadingtype4 = arrFnExpectedType[i];
                                }



                            }
                            else
                            {
                                // Closing because a type above 100 failed the no-full-stop test.
                                // Unlike the third pass, this paragraph does not open a new run;
                                // the state is cleared below.
                                if (intnumberinrow > 3)
                                {
                                    if (intnumberinrow > 5)
                                    {
                                        // The global sweep here starts at paragraph 1, unlike the
                                        // sweeps from 3 in the earlier passes. It converts any
                                        // paragraph matching one of the four tracked types.
                                        for (int intl = 1; intl <= intFnNumberOfParagraphs; intl++)
                                        {
                                            if (arrFnExpectedType[intl] == intheadingtypenow1)
                                            {
                                                arrFnExpectedType[intl] = 14;
                                                arrFnConfirmedType[intl] = 14;
                                            }
                                            else if (arrFnExpectedType[intl] == intheadingtype2)
                                            {
                                                arrFnExpectedType[intl] = 14;
                                                arrFnConfirmedType[intl] = 14;
                                            }
                                            else if (arrFnExpectedType[intl] == intheadingtype3)
                                            {
                                                arrFnExpectedType[intl] = 14;
                                                arrFnConfirmedType[intl] = 14;
                                            }
                                            else if (arrFnExpectedType[intl] == intheadingtype4)
                                            {
                                                arrFnExpectedType[intl] = 14;
                                                arrFnConfirmedType[intl] = 14;
                                            }
                                        }
                                    }
                                    // Run members from the start index up to the paragraph before
                                    // the closing one become 14. Stepped-over types 24, 28 and 17
                                    // keep their codes because they match no slot.
                                    for (int m = intheadingid; m < i; m++)
                                    {
                                        if (arrFnExpectedType[m] == intheadingtypenow1)
                                        {
                                            arrFnExpectedType[m] = 14;
                                            arrFnConfirmedType[m] = 14;
                                        }
                                        else if (arrFnExpectedType[m] == intheadingtype2)
                                        {
                                            arrFnExpectedType[m] = 14;
                                            arrFnConfirmedType[m] = 14;
                                        }
                                        else if (arrFnExpectedType[m] == intheadingtype3)
                                        {
                                            arrFnExpectedType[m] = 14;
                                            arrFnConfirmedType[m] = 14;
                                        }
                                        else if (arrFnExpectedType[m] == intheadingtype4)
                                        {
                                            arrFnExpectedType[m] = 14;
                                            arrFnConfirmedType[m] = 14;
                                        }
                                    }
                                }
                                else
                                {
                                    // A count of exactly 3 converts only range paragraphs that
                                    // also pass the no-full-stop test. Counts of 1 or 2 change
                                    // nothing.
                                    if (intnumberinrow == 3)
                                    {
                                        for (int m = intheadingid; m < i; m++)
                                        {
                                            if (arrFnByteConditions[m, 10] == 0 || arrFnByteConditions[m, 10] == 32)
                                            {
                                                if (arrFnExpectedType[m] == intheadingtypenow1)
                                                {
                                                    arrFnExpectedType[m] = 14;
                                                    arrFnConfirmedType[m] = 14;
                                                }
                                                else if (arrFnExpectedType[m] == intheadingtype2)
                                                {
                                                    arrFnExpectedType[m] = 14;
                                                    arrFnConfirmedType[m] = 14;
                                                }
                                                else if (arrFnExpectedType[m] == intheadingtype3)
                                                {
                                                    arrFnExpectedType[m] = 14;
                                                    arrFnConfirmedType[m] = 14;
                                                }
                                                else if (arrFnExpectedType[m] == intheadingtype4)
                                                {
                                                    arrFnExpectedType[m] = 14;
                                                    arrFnConfirmedType[m] = 14;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The state is cleared so the next paragraph can open a fresh run.
                                // The closing paragraph itself is not re-examined.
                                boolsectionalheading = false;
                                intheadingtypenow1 = 0;
                                intheadingtype2 = 0;
                                intheadingtype3 = 0;
                                intheadingtype4 = 0;
                                intheadingid = 0;
                                intnumberinrow = 0;
                            }

                        }
                        else
                        {
                            // Closing because the type is 100 or below and is not 24, 28 or 17.
                            // The same thresholds and range rules apply as in the branch above.
                            if (intnumberinrow > 3)
                            {
                                if (intnumberinrow > 5)
                                {
                                    for (int intl = 1; intl <= intFnNumberOfParagraphs; intl++)
                                    {
                                        if (arrFnExpectedType[intl] == intheadingtypenow1)
                                        {
                                            arrFnExpectedType[intl] = 14;
                                            arrFnConfirmedType[intl] = 14;
                                        }
                                        else if (arrFnExpectedType[intl] == intheadingtype2)
                                        {
                                            arrFnExpectedType[intl] = 14;
                                            arrFnConfirmedType[intl] = 14;
                                        }
                                        else if (arrFnExpectedType[intl] == intheadingtype3)
                                        {
                                            arrFnExpectedType[intl] = 14;
                                            arrFnConfirmedType[intl] = 14;
                                        }
                                        else if (arrFnExpectedType[intl] == intheadingtype4)
                                        {
                                            arrFnExpectedType[intl] = 14;
                                            arrFnConfirmedType[intl] = 14;
                                        }
                                    }
                                }
                                for (int m = intheadingid; m < i; m++)
                                {
                                    if (arrFnExpectedType[m] == intheadingtypenow1)
                                    {
                                        arrFnExpectedType[m] = 14;
                                        arrFnConfirmedType[m] = 14;
                                    }
                                    else if (arrFnExpectedType[m] == intheadingtype2)
                                    {
                                        arrFnExpectedType[m] = 14;
                                        arrFnConfirmedType[m] = 14;
                                    }
                                    else if (arrFnExpectedType[m] == intheadingtype3)
                                    {
                                        arrFnExpectedType[m] = 14;
                                        arrFnConfirmedType[m] = 14;
                                    }
                                    else if (arrFnExpectedType[m] == intheadingtype4)
                                    {
                                        arrFnExpectedType[m] = 14;
                                        arrFnConfirmedType[m] = 14;
                                    }
                                }
                            }
                            else
                            {
                                if (intnumberinrow == 3)
                                {
                                    for (int m = intheadingid; m < i; m++)
                                    {
                                        if (arrFnByteConditions[m, 10] == 0 || arrFnByteConditions[m, 10] == 32)
                                        {
                                            if (arrFnExpectedType[m] == intheadingtypenow1)
                                            {
                                                arrFnExpectedType[m] = 14;
                                                arrFnConfirmedType[m] = 14;
                                            }
                                            else if (arrFnExpectedType[m] == intheadingtype2)
                                            {
                                                arrFnExpectedType[m] = 14;
                                                arrFnConfirmedType[m] = 14;
                                            }
                                            else if (arrFnExpectedType[m] == intheadingtype3)
                                            {
                                                arrFnExpectedType[m] = 14;
                                                arrFnConfirmedType[m] = 14;
                                            }
                                            else if (arrFnExpectedType[m] == intheadingtype4)
                                            {
                                                arrFnExpectedType[m] = 14;
                                                arrFnConfirmedType[m] = 14;
                                            }
                                        }
                                    }
                                }
                            }

                            // The state is cleared after every close, whether or not anything was
                            // converted.
                            boolsectionalheading = false;
                            intheadingtypenow1 = 0;
                            intheadingtype2 = 0;
                            intheadingtype3 = 0;
                            intheadingtype4 = 0;
                            intheadingid = 0;
                            intnumberinrow = 0;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The two arrays come in the reverse order from HeadersInARow, with confirmed first. The
        /// first pass turns long, plain candidates that sit next to TEXT into type 10 and spreads
        /// that change along similar neighbours. The second pass collapses a type-above-110
        /// paragraph, its next non-empty neighbour and the paragraph after that into 14. Both
        /// passes read entries past intNumberofParagraphs.
        /// </summary>
        public void NumberedHeadings(ref Int32[] arrConfirmedType, ref Int32[] arrExpectedType,Int32 intNumberofParagraphs, Int32[,] arrByteConditions, Int32[] arrCountWordsPerPara)
        {

            //Numbered headings
            for (int i = 1; i <= intNumberofParagraphs; i++)
            {
                // A candidate is type 14 or above 110, has column 5 at 1 or more, has no full
                // stop, no underline and no bold, and has more than 10 words.
                if (arrExpectedType[i] == 14 || arrExpectedType[i] > 110)
                {
                    if (arrByteConditions[i, 5] >= 1)
                    {
                        if (arrByteConditions[i, 10] == 0 || arrByteConditions[i, 10] == 32)//No full-stop
                        {
                            if (arrByteConditions[i, 6] == 2)//No underline
                            {
                                if (arrByteConditions[i, 14] == 2)//No bold
                                {
                                    if (arrCountWordsPerPara[i] > 10)
                                    {
                                        int intOriginalType = arrExpectedType[i];
                                        // The offset points at the next non-empty paragraph. Only
                                        // one empty paragraph is skipped, so if i+1 and i+2 are
                                        // both empty, the TEXT test below fails.
                                        int intCompareOffset = 2;//other type not the same as the originating type if its not the first it is the second
                                        if (arrExpectedType[i + 1] != 17)
                                        {
                                            //it is the first
                                            intCompareOffset = 1;
                                        }

                                        if (arrExpectedType[i + intCompareOffset] == 10)//If followed in the next para or 2 with TEXT
                                        {
                                            // The neighbour must be TEXT and must match the
                                            // candidate in column 13 before anything changes.
                                            if (arrByteConditions[i, 13] == arrByteConditions[i + intCompareOffset, 13])
                                            {
                                                // The candidate becomes TEXT first. Both walks below
                                                // then compare other paragraphs with its columns 5
                                                // and 13 and with intOriginalType.
                                                arrExpectedType[i] = 10;
                                                arrConfirmedType[i] = 10;
                                                int intEnd = i + intCompareOffset;

                                                // The forward walk starts at the TEXT paragraph
                                                // itself, which is skipped by the type 10 check. It
                                                // covers about 20 more paragraphs, reads up to index
                                                // i + intCompareOffset + 20, and stops at the first paragraph
                                                // that differs in column 5 or 13, type, full-stop,
                                                // underline or bold.
                                                for (int k = i + intCompareOffset; k <= intEnd + 20; k++)
                                                {

                                                    // Empty paragraphs neither stop the walk nor change,
                                                    // but each one still uses up a step of the bounded
                                                    // range.
                                                    if (arrExpectedType[k] == 17)
                                                    {
                                                        //an empty para do not alter
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // A paragraph that differs from the candidate in
                                                        // column 5 or column 13 ends the walk, including a
                                                        // TEXT paragraph, since those are skipped only after
                                                        // both match.
                                                        if (arrByteConditions[i, 5] == arrByteConditions[k, 5])
                                                        {
                                                            if (arrByteConditions[i, 13] == arrByteConditions[k, 13])
                                                            {

                                                                // A matching TEXT paragraph is stepped over, so
                                                                // conversion can carry on past paragraphs that are
                                                                // already type 10.
                                                                if (arrExpectedType[k] == 10)
                                                                {
                                                                    continue;
                                                                }

                                                                // Only paragraphs with the candidate's original type
                                                                // (saved in intOriginalType before it was changed) are turned
                                                                // into TEXT.
                                                                if (arrExpectedType[k] == intOriginalType)
                                                                {
                                                                    // Any failed test from here on stops the walk at
                                                                    // once rather than skipping the paragraph. Example:
                                                                    // after the start, the walk meets a 17 (skipped),
                                                                    // then a plain paragraph of the original type (which
                                                                    // becomes 10), then one of the original type with
                                                                    // bold (which stops the walk).
                                                                    if (arrByteConditions[k, 10] == 0 || arrByteConditions[k, 10] == 32)
                                                                    {
                                                                        if (arrByteConditions[k, 6] == 2)
                                                                        {
                                                                            if (arrByteConditions[k, 14] == 2)
                                                                            {
                                                                                arrExpectedType[k] = 10;
                                                                                arrConfirmedType[k] = 10;
                                                                            }
                                                                            else
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            break;
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }

                                                }

                                                // Backward walk over the 20 paragraphs before i,
                                                // using the same tests against the candidate's
                                                // columns. There is no TEXT skip here, so a type-10
                                                // paragraph fails the original-type test and stops
                                                // this walk.
                                                for (int intg = 1; intg <= 20; intg++)
                                                {
                                                    //an empty para do not alter
                                                    if (arrExpectedType[i - intg] == 17)
                                                    {
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // Each earlier paragraph is compared with the
                                                        // candidate's own column 5 and column 13 values, not
                                                        // with its neighbour's.
                                                        if (arrByteConditions[i, 5] == arrByteConditions[i - intg, 5])
                                                        {
                                                            if (arrByteConditions[i, 13] == arrByteConditions[i - intg, 13])
                                                            {
                                                                if (arrExpectedType[i - intg] == intOriginalType)
                                                                {
                                                                    if (arrByteConditions[i - intg, 10] == 0 || arrByteConditions[i - intg, 10] == 32)
                                                                    {

                                                                        if (arrByteConditions[i - intg, 6] == 2)
                                                                        {
                                                                            if (arrByteConditions[i - intg, 14] == 2)
                                                                            {
                                                                                arrExpectedType[i - intg] = 10;
                                                                                arrConfirmedType[i - intg] = 10;
                                                                            }
                                                                            else
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                break;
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
                                    }
                                }
                            }
                        }
                    }
                }
            }





            //Page Break Title-removal for false positive
            //Bold no underline with spaces where it is not text

            for (int i = 1; i <= intNumberofParagraphs; i++)
            {
                // Second pass. A paragraph above 110 with column 5 at 1 or more, no full stop and
                // no underline needs its next non-empty neighbour (i+intX) to be type 14 or above
                // 110, with no full stop, column 5 at 0 and no underline. The paragraph after that
                // neighbour (i+intY) must have the same type as i.
                if (arrExpectedType[i] > 110)
                {
                    if (arrByteConditions[i, 5] >= 1)
                    {
                        if (arrByteConditions[i, 10] == 0 || arrByteConditions[i, 10] == 32)//No full-stop
                        {
                            if (arrByteConditions[i, 6] == 2)//No underline
                            {
                                int intX = 2;//Because the second para
                                // Only one empty paragraph after i is skipped. If i+1 is not
                                // empty, it is the neighbour itself.
                                if (arrExpectedType[i + 1] != 17)
                                {
                                    intX = 1;
                                }

                                if (arrExpectedType[i + intX] == 14 || arrExpectedType[i + intX] > 110)
                                {
                                    if (arrByteConditions[i + intX, 10] == 0 || arrByteConditions[i + intX, 10] == 32)//No full-stop
                                    {
                                        if (arrByteConditions[i + intX, 5] == 0)
                                        {
                                            if (arrByteConditions[i + intX, 6] == 2)//No underline
                                            {
                                                // intY is measured from i and skips at most one
                                                // empty paragraph after the neighbour. Example:
                                                // types at 20 to 23 are 112, 17, 115, 112. Then intX
                                                // is 2, and since 23 is not 17, intY is 3. The type
                                                // at 23 matches the type at 20, so 20, 22 and 23
                                                // become 14.
                                                int intY = intX + 2;
                                                if (arrExpectedType[i + intX + 1] != 17)
                                                {
                                                    intY = intX + 1;
                                                }
                                                if (arrExpectedType[i + intY] == arrExpectedType[i])
                                                {
                                                    // Both original types are saved before the three
                                                    // writes, because the forward walk matches against
                                                    // them afterwards. If the neighbour was already 14,
                                                    // intSecondType is 14, and type-14 paragraphs below
                                                    // are then caught by the first branch rather than
                                                    // the full-stop branch.
                                                    int intFirstType = arrExpectedType[i];
                                                    int intSecondType = arrExpectedType[i + intX];
                                                    arrExpectedType[i] = 14;
                                                    arrExpectedType[i + intX] = 14;
                                                    arrConfirmedType[i] = 14;
                                                    arrConfirmedType[i + intX] = 14;
                                                    arrExpectedType[i + intY] = 14;
                                                    arrConfirmedType[i + intY] = 14;

                                                    int intk = i + intY;

                                                    // The walk covers up to 20 paragraphs after i+intY.
                                                    // Paragraphs of either saved type become 14 unless
                                                    // underlined; underlined ones stay as they are but
                                                    // do not stop the walk. Type-14 paragraphs without a
                                                    // full stop and empty paragraphs are passed over. A
                                                    // type-14 paragraph with a full stop, or any other
                                                    // type, ends the walk.
                                                    for (int m = 1; m <= 20; m++)
                                                    {
                                                        if (arrExpectedType[intk + m] == intFirstType || arrExpectedType[intk + m] == intSecondType)
                                                        {
                                                            if (arrByteConditions[intk + m, 6] == 2)
                                                            {
                                                                arrExpectedType[intk + m] = 14;
                                                                arrConfirmedType[intk + m] = 14;
                                                            }
                                                        }
                                                        else if (arrExpectedType[intk + m] == 14)
                                                        {
                                                            // Within this branch a type-14 paragraph is kept
                                                            // only if it passes the no-full-stop test. Otherwise
                                                            // the walk stops here.
                                                            if (arrByteConditions[intk + m, 10] == 0 || arrByteConditions[intk + m, 10] == 32)
                                                            {
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (arrExpectedType[intk + m] == 17)
                                                        {
                                                            continue; //an empty para do not alter;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }


                                                }

                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }
        }
    }
}
