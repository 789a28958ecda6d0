/*
 * Runs one numbered document check, picked by the pane's FunctionChooser field, and then either
 * shows its results or moves on to another check. For a check that is selected and has valid
 * paragraph types, it sets up the wait form, builds style settings for some checks, marks
 * reference paragraphs and cross-reference fields to leave out, and copies gathered paragraph data
 * onto a new Test. It then runs StartTest, filters and trims the results, and passes them to a
 * WordDocumentReplacer and GetFixArrays to build the fix lists. Pane fields such as
 * acronymMatches, sentences, arrHyphenMatches and strPhrasesInCaps carry data from one check to
 * the next. Skipped checks and checks the user chooses to continue past after an error raise
 * FunctionChooser and call this method again, so a chain of skips runs as nested calls. Once
 * FunctionChooser reaches the upper bound of arrTestsSelected, the method collects results and
 * fills the additional task list instead.
 */
using System;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Windows.Forms;
using AddinExpress.WD;
using AddinExpress.Extensions;
using BitFactory.Logging;
using System.Threading;
using System.Drawing.Imaging;
using TorvoTor.PerfectIt.Tests;
using ProgressODoom;
using IxvoTro.Properties;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : ADXWordTaskPane, ITaskPaneContent
    {
        private void RunSelectedTest()
        {
            // The method handles checks only while FunctionChooser is below the upper bound of
            // arrTestsSelected. For example, with an upper bound of 33 it handles indices up to
            // 32, and index 33 takes the closing branch at the end that builds the summary screen.
            if (FunctionChooser < arrTestsSelected.GetUpperBound(0))
            {
                if (arrTestsSelected[FunctionChooser])
                {
                    // Paragraph types are checked only for a selected test. An unselected test
                    // gets hasValidParaTypes = true, so it reaches the outer else with the flag
                    // still set and is simply stepped over.
                    hasValidParaTypes = AreParagraphTypesValid();
                }
                else
                {
                    // Setting the flag to true means the skip branch below never runs the
                    // paragraph-type jump for a check that is merely unselected.
                    hasValidParaTypes = true;
                }
                // Both conditions must hold to run the check. Otherwise control goes to the skip
                // branch, which may jump ahead and then call this method again for the next index.
                if (arrTestsSelected[FunctionChooser] && hasValidParaTypes)
                {
                    // The wait cursor stays on until StartTest finishes, when the finally block
                    // puts the default cursor back. The wait form is what shows progress after
                    // that.
                    Cursor.Current = Cursors.WaitCursor;

                    // Progress counters and the wait form's bar are both cleared, so each check
                    // starts its progress from zero.
                    ResetProgressTracking();
                    waitForm.ResetProgress();

                    // The pane is disabled only when the wait form is first shown. The end of this
                    // branch re-enables it and hides the form, so a run of checks keeps one wait
                    // form open.
                    if (waitForm.Visible == false)
                    {
                        this.Enabled = false;
                        waitForm.Show();
                    }

                    // Results from the earlier check are collected before a new Test replaces
                    // currentTest. Check 1 has nothing earlier to collect. When isLastTestSelected
                    // is set, one collection is skipped and the flag is cleared for the next call.
                    if (FunctionChooser > 1 && isLastTestSelected == false)
                    {
                        CollectTestResults();
                    }
                    else
                        isLastTestSelected = false;

                    // LoadDocumentRange comes before the Test is built, and the Test is given
                    // documentText and errorText. The document fields are read at this point.
                    LoadDocumentRange();

                    // A fresh Test is made on each call, so handlers and data from the previous
                    // check stay attached to the old object and are attached again below.
                    currentTest = new Test(FunctionChooser, 1, documentText);
                    currentTest.docTextForRegex = errorText;
                    // When only a selection is searched, revision marks are hidden if they are
                    // showing. The setting is changed only when it is currently on.
                    if (blnSelectionSearch)
                    {
                        if (docTesting.ShowRevisions == true)
                        {
                            docTesting.ShowRevisions = false;
                        }
                    }
                    //go into the bespoke settings here
                    styleResults = new StyleResults();
                    // Only the checks listed here get bespoke exclusions, find/replace pairs and
                    // settings copied into styleResults. Any other check gets an empty
                    // StyleResults.
                    switch (FunctionChooser)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 12:
                        case 16:
                        case 19:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 32:
                            string exclusions = string.Empty;
                            string hardCoding = string.Empty;
                            // Check 9 builds one exclusion string from two bespoke sets. In each
                            // pass BespokeExists(bespokeIndex) is called first, then
                            // styleDefinitions.strExclude and every find/replace pair are
                            // appended, each followed by the separator.
                            if (FunctionChooser == 9)
                            {
                                for (int bespokeIndex = 1; bespokeIndex <= 2; bespokeIndex++)
                                {
                                    styleResults.BespokeExists = styleDefinitions.BespokeExists(bespokeIndex);
                                    string separator = ResourceStrings.aj(1446267282);
                                    exclusions = string.Concat(exclusions, styleDefinitions.strExclude, separator);
                                    if (styleDefinitions.arrFindReplace != null)
                                    {
                                        // arrFindReplace is a two-column table: column 0 and
                                        // column 1 of each row are appended in turn. Two rows give
                                        // exclude, sep, r0c0, sep, r0c1, sep, r1c0, sep, r1c1,
                                        // sep.
                                        for (int i = 0; i <= styleDefinitions.arrFindReplace.GetUpperBound(0); i++)
                                        {
                                            exclusions = string.Concat(exclusions,
                                                styleDefinitions.arrFindReplace[i, 0], separator,
                                                styleDefinitions.arrFindReplace[i, 1], separator);
                                        }
                                    }
                                }
                            }
                            else
                                if (FunctionChooser == 1)
                                {
                                    // Check 1 starts hardCoding with a fixed resource string and
                                    // reads bespoke set 9. Then each settings row whose second
                                    // column matches a given resource value adds its own code.
                                    styleResults.BespokeExists = styleDefinitions.BespokeExists(9);
                                    hardCoding = ResourceStrings.aj(1446257657);
                                    if (styleDefinitions.arrSettings != null)
                                    {
                                        CompoundsArray compounds = new CompoundsArray();
                                        // compoundsChecked is fetched once before the loop. The
                                        // default branch below reads it at position i − 2.
                                        string[] compoundsChecked = compounds.arrCompoundsChecked();
                                        for (int i = 0; i <= styleDefinitions.arrSettings.GetUpperBound(0); i++)
                                        {
                                            // Rows 0, 1 and 2 add fixed resource strings. Every
                                            // later row adds an upper-cased compound followed by
                                            // the same string that opened hardCoding.
                                            if (styleDefinitions.arrSettings[i, 1] == ResourceStrings.aj(1446267290))
                                            {
                                                switch (i)
                                                {
                                                    case 0:
                                                        hardCoding += ResourceStrings.aj(1446267362);
                                                        break;
                                                    case 1:
                                                        hardCoding += ResourceStrings.aj(1446267348);
                                                        break;
                                                    case 2:
                                                        hardCoding += ResourceStrings.aj(1446266897);
                                                        break;
                                                    default:
                                                        // Settings rows and compounds are offset by two. Row
                                                        // 3 takes compoundsChecked[1] and row 5 takes
                                                        // compoundsChecked[3], so this loop never reads
                                                        // compoundsChecked[0].
                                                        hardCoding = string.Concat(hardCoding,
                                                            compoundsChecked[i - 2].ToUpper(),
                                                            ResourceStrings.aj(1446257657));
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            // Every check in this case list gets BespokeExists from its own
                            // number. This is the last value written before styleResults is
                            // attached to currentTest.
                            styleResults.BespokeExists = styleDefinitions.BespokeExists(FunctionChooser);
                            // The find/replace and settings arrays are copied only when present,
                            // so a null array leaves styleResults with whatever it holds after
                            // construction.
                            if (styleDefinitions.arrFindReplace != null)
                            {
                                styleResults.arrFindReplace = styleDefinitions.arrFindReplace;
                            }
                            if (styleDefinitions.arrSettings != null)
                            {
                                styleResults.arrSettings = styleDefinitions.arrSettings;
                            }
                            // For check 9 the exclusions built from the two bespoke sets follow
                            // the base strExclude. For every other listed check, exclusions is
                            // empty and strExclude is copied as it is.
                            styleResults.strExclude = string.Concat(styleDefinitions.strExclude, exclusions);
                            // String concatenation treats a null field as empty, so hardCoding is
                            // appended even to a freshly made StyleResults. Outside check 1,
                            // hardCoding is empty.
                            styleResults.strRemoveHardCoding += hardCoding;
                            break;
                    }
                    // currentTest gets the settings here, before the captions and labels are
                    // updated.
                    currentTest.oStyle = styleResults;

                    string[] arrCaptions;

                    // The caption array is indexed by check number, so FunctionChooser picks this
                    // check's instruction text straight from it.
                    arrCaptions = currentTest.TestDescriptionsForSelecter(true);
                    waitForm.strInstructionText = arrCaptions[FunctionChooser];

                    waitForm.Refresh();
                    hintLabel.Text = currentTest.TestName();
                    // In single-document mode the pane's labels, radio buttons and four match
                    // lists are reset to their starting text before the check runs. Multi-document
                    // mode leaves them as they are.
                    if (Settings.Default.MultiDoc == false)
                    {
                        DescriptionLabel.Text = "Beginning...";
                        FirstModeRadio.Text = ResourceStrings.aj(1446263016);
                        SecondModeRadio.Text = ResourceStrings.aj(1446263005);
                        StatusGroupBox.Text = ResourceStrings.aj(1446264399);
                        CountLabel.Text = ResourceStrings.aj(1446267012);
                        InstructionGroup.Text = ResourceStrings.aj(1446264710);
                        FirstTaskList.Items.Clear();
                        ReverseMatchList.Items.Clear();
                        ExtraMatchList.Items.Clear();
                        ExtraReverseMatchList.Items.Clear();

                        OptionDescriptionLabel.Text = string.Empty;
                        lblReplacement.Text = string.Empty;
                        DescriptionLabel2.Text = string.Empty;
                    }

                    this.Refresh();

                    // Progress events from the new Test are sent to ApplyProgressStep. The handler
                    // is attached to each new Test, because the previous one belonged to the old
                    // object.
                    currentTest.UpdateForm += new Test.UpdateFormHandler(ApplyProgressStep);
                    // Acronyms, sentences and hyphen matches gathered by earlier checks are handed
                    // to this Test. After StartTest they are read back into the pane fields, so
                    // each check can extend them for the next one.
                    currentTest.ListOfAllAcronyms = acronymList;
                    currentTest.arrAcronymDefinitions = acronymMatches;
                    currentTest.sentences = sentences;
                    currentTest.arrHyphenMatches = arrHyphenMatches;

                    // When all checks run, the adjusting step below is skipped entirely.
                    if (IsRunningAll)
                    {
                        currentTest.cycleAllTests = true;
                    }
                    else
                    {
                        switch (FunctionChooser)
                        {
                            case 16:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                            case 23:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                            case 29:
                            case 30:
                            case 32:
                                // A progress step is reported, sized from the expected-paragraph
                                // count less two. For example, 50 entries (upper bound 49) give
                                // 47.
                                ApplyProgressStep(0, gatherInfo.arrExpectedParaTypes.GetUpperBound(0) - 2, 10, 0);

                                bool useExpectedParas;
                                useExpectedParas = true;

                                // In multi-document mode, the NoDifferent and UniqOld states leave
                                // the expected paragraph types unadjusted. Any other state adjusts
                                // them.
                                if (Settings.Default.MultiDoc)
                                {
                                    if (paneState == PaneState.NoDifferent)
                                    {
                                        useExpectedParas = false;
                                    }
                                    else
                                        if (paneState == PaneState.UniqOld)
                                        {
                                            useExpectedParas = false;
                                        }
                                }
                                else
                                {
                                    if (IsRunningAll)
                                    {
                                        useExpectedParas = false;
                                    }
                                }

                                if (useExpectedParas)
                                {
                                    // AdjustExpected gets three parallel arrays by ref, so it may
                                    // replace them, and its return value becomes the new expected
                                    // paragraph types.
                                    gatherInfo.arrExpectedParaTypes =
                                        AdjustExpected(gatherInfo.arrExpectedParaTypes,
                                        ref gatherInfo.arrWordsInEachParaFromSplit,
                                        ref gatherInfo.arrStrUcaseFirstWordsSplit,
                                        ref gatherInfo.arrParagraphStrings);
                                }
                                break;
                        }
                    }
                    // The section bounds come from docRange. Expected-paragraph entries outside
                    // that span are blanked in place through the ref argument.
                    documentSections.StartPoint = docRange.Start;
                    documentSections.EndPoint = docRange.End;
                    documentSections.BlankExpectedParasOutsideOfRange
                        (ref gatherInfo.arrExpectedParaTypes);

                    // With references ignored, a GatherFromString marks which paragraphs belong to
                    // the reference list. arrSignsOfReference has one int per expected paragraph
                    // (an upper bound of 99 gives 100 entries).
                    if (preferences.blnIgnoreReferences)
                    {
                        GatherFromString clsMakeRemovalCodeArray =
                            new GatherFromString("Remove references");
                        clsMakeRemovalCodeArray.arrExpectedPara =
                            gatherInfo.arrExpectedParaTypes;
                        clsMakeRemovalCodeArray.arrDocumentParas =
                            gatherInfo.arrParagraphStrings;
                        clsMakeRemovalCodeArray.arrSignsOfReference =
                            new int[gatherInfo.arrExpectedParaTypes.GetUpperBound(0) + 1];
                        clsMakeRemovalCodeArray.MakeDocArryToRemoveReferencesList();
                        // The removal list is moved onto documentSections before
                        // FillReferenceRanges runs, so the reference ranges can use it.
                        documentSections.arrParasToRemoveForRefs = clsMakeRemovalCodeArray.arrParasToRemoveForRefs;

                        // Check 10 passes false to FillReferenceRanges and every other check
                        // passes true. The flag is the only difference between the two calls.
                        if (FunctionChooser == 10)
                        {
                            documentSections.FillReferenceRanges
                                (gatherInfo.arrExpectedParaTypes, false);
                        }
                        else
                        {
                            documentSections.FillReferenceRanges
                                (gatherInfo.arrExpectedParaTypes, true);
                        }
                    }
                    else
                        if (FunctionChooser == 10)
                        {
                            // When references are not ignored, check 10 still gets reference
                            // ranges. It is given an all-false removal array, one entry per
                            // expected paragraph, so no paragraph is marked for removal.
                            documentSections.
                                arrParasToRemoveForRefs = new bool[gatherInfo.arrExpectedParaTypes.GetUpperBound(0) + 1];
                            documentSections.FillReferenceRanges
                                (gatherInfo.arrExpectedParaTypes, true);
                        }

                    //Preventing field codes from coming back in initial tests
                    try
                    {
                        // The field table has one row per field in the document. Only add-in
                        // fields whose code holds " PAGEREF " or " REF " fill rows, and the
                        // remaining rows keep start and end at 0.
                        if (docTesting.Fields.Count > 0)
                        {
                            int intCountVariableInFieldsArray = 0;
                            // Column 0 holds the start of the field result and column 1 holds its
                            // end. For example, with 5 fields and 2 matches, rows 0 and 1 are
                            // filled and rows 2 to 4 stay (0, 0).
                            documentSections.arrFieldsNotToCheck = new int[docTesting.Fields.Count, 2];
                            foreach (Word.Field testingField in docTesting.Fields)
                            {
                                // The inner catch lets one unreadable field be passed over without
                                // stopping the loop. The outer catch covers reading the Fields
                                // collection itself.
                                try
                                {
                                    if (testingField.Type == Word.WdFieldType.wdFieldAddin)
                                    {
                                        if (!string.IsNullOrEmpty(testingField.Code.Text))
                                        {
                                            // " PAGEREF " is tested first, and because of the else
                                            // a field counts once even if its code held both. The
                                            // two branches store the same data.
                                            if (testingField.Code.Text.IndexOf(" PAGEREF ") > -1)
                                            {
                                                documentSections.arrFieldsNotToCheck
                                                    [intCountVariableInFieldsArray, 0] = testingField.Result.Start;
                                                documentSections.arrFieldsNotToCheck
                                                    [intCountVariableInFieldsArray, 1] = testingField.Result.End;
                                                intCountVariableInFieldsArray++;
                                            }
                                            else
                                                if (testingField.Code.Text.IndexOf(" REF ") > -1)
                                                {
                                                    documentSections.arrFieldsNotToCheck
                                                        [intCountVariableInFieldsArray, 0] = testingField.Result.Start;
                                                    documentSections.arrFieldsNotToCheck
                                                        [intCountVariableInFieldsArray, 1] = testingField.Result.End;
                                                    intCountVariableInFieldsArray++;
                                                }
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                    catch
                    { }

                    // For the text-based checks listed here, reference text is cut out of both
                    // currentTest.text and errorText using the delimited reference text gathered
                    // earlier.
                    switch (FunctionChooser)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 14:
                        case 16:
                        case 18:
                        case 32:
                            if (preferences.blnIgnoreReferences)
                            {
                                GatherFromString clsRemoveDocRefs = new GatherFromString(currentTest.text);
                                clsRemoveDocRefs.DelimitedTextToRemove =
                                    gatherInfo.DelimitedTextOfRefs;
                                currentTest.text = clsRemoveDocRefs.RemoveRefsWithDelimitedString();
                                // errorText is replaced here after currentTest.docTextForRegex was
                                // set from it. That is why docTextForRegex is assigned again just
                                // before StartTest.
                                clsRemoveDocRefs = new GatherFromString(errorText);
                                clsRemoveDocRefs.DelimitedTextToRemove =
                                    gatherInfo.DelimitedTextOfRefs;
                                errorText = clsRemoveDocRefs.RemoveRefsWithDelimitedString();
                            }
                            break;
                    }
                    // Check 10 needs no extra paragraph data. Each branch that follows copies a
                    // different set of gathered arrays onto currentTest for its own check.
                    if (FunctionChooser == 10)
                    { }
                    else
                        if (FunctionChooser == 16)
                        {
                            currentTest.arrExpectedParagraphs =
                                gatherInfo.arrExpectedParaTypes;
                            currentTest.arrStrFirstWordsSplit =
                                gatherInfo.arrStrFirstWordsSplit;
                        }
                        else
                            if (FunctionChooser == 19)
                            {
                                // Check 19 reads the document strings again only when it runs
                                // alone. When all checks run, it uses the strings already
                                // gathered.
                                if (IsRunningAll == false)
                                {
                                    gatherInfo.getDocumentStrings();
                                }
                                currentTest.arrExpectedParagraphs =
                                    gatherInfo.arrExpectedParaTypes;
                                currentTest.arrParagraphStrings =
                                    gatherInfo.arrParagraphStrings;
                                // The expected types are turned into local form by the Test, then
                                // used to fill header ranges. The converted array is kept on
                                // gatherInfo for the filtering step after the check.
                                gatherInfo.arrExpectedParaTransformedToLocal =
                                    currentTest.TransformToLocal(gatherInfo.arrExpectedParaTypes);
                                documentSections.FillHeaderRanges(gatherInfo.arrExpectedParaTransformedToLocal);
                            }
                            else
                                if ((FunctionChooser == 20) || (FunctionChooser == 26))
                                {
                                    // Heading-caps data for tests 20 and 26 depends on
                                    // strPhrasesInCaps: the names GatherInfo found, or what test
                                    // 19 stores after it runs.
                                    gatherInfo.getDocumentInfoCheckHeadingCaps
                                        (FunctionChooser, strPhrasesInCaps, wordVersion);

                                    currentTest.arrExpectedParagraphs =
                                        gatherInfo.arrExpectedParaTypes;
                                    currentTest.arrParagraphStrings =
                                        gatherInfo.arrParagraphStrings;
                                    currentTest.arrOutsideBorder =
                                        gatherInfo.arrOutsideBorder;
                                    currentTest.arrStringFontName =
                                        gatherInfo.arrStringFontName;
                                    currentTest.arrTableNoAndHeading =
                                        gatherInfo.arrTableNoAndHeading;

                                    currentTest.strPhrasesInCaps = strPhrasesInCaps;
                                }
                                else
                                    if ((FunctionChooser == 21) || (FunctionChooser == 22)
                                    || (FunctionChooser == 23) || (FunctionChooser == 24))
                                    {
                                        // Figure and bullet data are gathered by default. Checks
                                        // 21 and 23 always gather. Checks 22 and 24 skip gathering
                                        // when all checks run, in single-document mode when
                                        // licenseLabel does not read "--", or in multi-document
                                        // mode when the check before them (21 or 23) is marked
                                        // completed.
                                        bool blnGetFigure;
                                        blnGetFigure = true;
                                        switch (FunctionChooser)
                                        {
                                            case 21:
                                            case 23:
                                                break;
                                            case 22:
                                            case 24:
                                                if (IsRunningAll == true)
                                                {
                                                    blnGetFigure = false;
                                                }
                                                else
                                                {
                                                    if (Settings.Default.MultiDoc == false)
                                                    {
                                                        if (licenseLabel.Text != "--")
                                                        {
                                                            blnGetFigure = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (FunctionChooser == 22)
                                                        {
                                                            // For example, in multi-document mode with
                                                            // TestCompleted[21] true, check 22 uses the bullet
                                                            // arrays gatherInfo already holds and does not
                                                            // gather them again.
                                                            if (TestCompleted[21] == true)
                                                            {
                                                                blnGetFigure = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (FunctionChooser == 24)
                                                            {
                                                                if (TestCompleted[23] == true)
                                                                {
                                                                    blnGetFigure = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                        if (blnGetFigure)
                                        {
                                            gatherInfo.getDocumentInfoBullets(FunctionChooser);
                                        }
                                        // Whether or not they were gathered again, the current
                                        // gatherInfo arrays are copied onto the Test, so a skipped
                                        // gather hands over the data left by an earlier check.
                                        currentTest.arrExpectedParagraphs =
                                            gatherInfo.arrExpectedParaTypes;

                                        currentTest.arrParagraphStrings = gatherInfo.arrParagraphStrings;
                                        currentTest.arrStrFirstWordsSplit =
                                            gatherInfo.arrStrFirstWordsSplit;
                                        currentTest.strPhrasesInCaps = strPhrasesInCaps;
                                        currentTest.arrLngParaStop =
                                            gatherInfo.arrLngParaStops;
                                        currentTest.arrLngParaTableCell =
                                            gatherInfo.arrLngParaTableCell;
                                        currentTest.arrBlnBoldBullet =
                                            gatherInfo.arrBlnBoldBullet;
                                        currentTest.arrParaPunctuationCode =
                                            gatherInfo.arrParaPunctuationCode;
                                        currentTest.arrLngTypeOfCharacter =
                                            gatherInfo.arrLngTypeOfCharacter;
                                    }
                                    else
                                        if (FunctionChooser == 25)
                                        {
                                            // Check 25 always gathers table data again before
                                            // copying the table layout arrays and the table count.
                                            gatherInfo.getDocumentInfoTables(FunctionChooser);
                                            currentTest.arrExpectedParagraphs =
                                                gatherInfo.arrExpectedParaTypes;
                                            currentTest.arrParagraphStrings =
                                                gatherInfo.arrParagraphStrings;
                                            currentTest.arrParaPunctuationCode =
                                                gatherInfo.arrParaPunctuationCode;
                                            currentTest.arrStrFirstWordsSplit =
                                                gatherInfo.arrStrFirstWordsSplit;
                                            currentTest.arrIntRangeCountWords =
                                                gatherInfo.arrIntRangeCountWords;
                                            currentTest.arrBlnNumeric =
                                                gatherInfo.arrBlnNumeric;
                                            currentTest.arrColumnNumber =
                                                gatherInfo.arrColumnNumber;
                                            currentTest.arrRowNumber =
                                                gatherInfo.arrRowNumber;
                                            currentTest.arrPlaceInTable =
                                                gatherInfo.arrPlaceInTable;
                                            currentTest.intNumberOfTablesInDoc =
                                                gatherInfo.intNumberOfTablesInDoc;
                                        }
                                        else
                                            if ((FunctionChooser == 27) || (FunctionChooser == 30)
                                                || (FunctionChooser == 29))
                                            {
                                                // Table-heading data is always gathered when
                                                // arrBorderColour is null. Otherwise, when all
                                                // checks run, only check 27 gathers. In
                                                // single-document mode, 29 and 30 skip when
                                                // licenseLabel does not read "--". In multi-document
                                                // mode, 29 skips after 27 is completed and 30 skips
                                                // after 29 is completed.
                                                bool blnGetTableHeadings = true;
                                                if (gatherInfo.arrBorderColour == null)
                                                {
                                                    blnGetTableHeadings = true;
                                                }
                                                else
                                                {
                                                    if (IsRunningAll == true)
                                                    {
                                                        if (FunctionChooser == 27)
                                                        { }
                                                        else
                                                        {
                                                            blnGetTableHeadings = false;
                                                        }
                                                    }
                                                    else
                                                        if (Settings.Default.MultiDoc == false)
                                                        {
                                                            if (FunctionChooser == 27)
                                                            { }
                                                            else
                                                                if (licenseLabel.Text != "--")
                                                                {
                                                                    blnGetTableHeadings = false;
                                                                }
                                                        }
                                                        else
                                                        {
                                                            if (FunctionChooser == 29)
                                                            {
                                                                if (TestCompleted[27] == true)
                                                                {
                                                                    blnGetTableHeadings = false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (FunctionChooser == 30)
                                                                {
                                                                    if (TestCompleted[29] == true)
                                                                    {
                                                                        blnGetTableHeadings = false;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                }
                                                if (blnGetTableHeadings)
                                                {
                                                    gatherInfo.getDocumentInfoTableHeaders();
                                                }
                                                // The table, colour, border and graphics arrays are
                                                // copied as gatherInfo holds them, whether or not
                                                // they were just gathered again.
                                                currentTest.arrExpectedParagraphs =
                                                    gatherInfo.arrExpectedParaTypes;
                                                currentTest.arrParagraphStrings =
                                                    gatherInfo.arrParagraphStrings;
                                                currentTest.arrIntRangeCountWords =
                                                    gatherInfo.arrIntRangeCountWords;
                                                currentTest.arrColumnNumber =
                                                    gatherInfo.arrColumnNumber;
                                                currentTest.arrRowNumber =
                                                    gatherInfo.arrRowNumber;
                                                currentTest.arrPlaceInTable =
                                                    gatherInfo.arrPlaceInTable;
                                                currentTest.intNumberOfTablesInDoc =
                                                    gatherInfo.intNumberOfTablesInDoc;
                                                currentTest.arrBlnColouredCell =
                                                    gatherInfo.arrBlnColouredCell;
                                                currentTest.arrBorderColour =
                                                    gatherInfo.arrBorderColour;
                                                currentTest.arrLngInABorder =
                                                    gatherInfo.arrLngInABorder;
                                                currentTest.arrLngRangeEnd =
                                                    gatherInfo.arrLngRangeEnd;
                                                currentTest.arrTrackGraphics = gatherInfo.arrTrackGraphics;
                                            }
                                            else
                                                if (FunctionChooser == 32)
                                                {
                                                    // When check 32 runs alone, it reads the document
                                                    // strings again. When all checks run, it builds the
                                                    // upper-case first words from the stored first
                                                    // words.
                                                    if (IsRunningAll == false)
                                                    {
                                                        gatherInfo.getDocumentStrings();
                                                    }
                                                    else
                                                    {
                                                        // The new array matches the first-words array in
                                                        // length. Null or empty entries stay null and others
                                                        // are upper-cased, so "Table" becomes "TABLE".
                                                        gatherInfo.arrStrUcaseFirstWordsSplit
                                                            = new string[gatherInfo.arrStrFirstWordsSplit.GetUpperBound(0) + 1];
                                                        for (int i = 0; i <= gatherInfo.arrStrFirstWordsSplit.GetUpperBound(0); i++)
                                                        {
                                                            if (!string.IsNullOrEmpty
                                                                (gatherInfo.arrStrFirstWordsSplit[i]))
                                                            {
                                                                gatherInfo.arrStrUcaseFirstWordsSplit[i] =
                                                                    gatherInfo.arrStrFirstWordsSplit[i].ToUpper();
                                                            }
                                                        }
                                                    }
                                                    currentTest.arrParagraphStrings =
                                                        gatherInfo.arrParagraphStrings;
                                                    currentTest.arrStrUcaseFirstWordsSplit =
                                                        gatherInfo.arrStrUcaseFirstWordsSplit;
                                                }

                    // The error flag is cleared so that only errors raised by this StartTest are
                    // seen below.
                    currentTest.blnHitError = false;

                    currentTest.logger = logger;
                    // The Test gets the completion flags and the running-all state.
                    // docTextForRegex is set again so the Test sees errorText after any reference
                    // removal.
                    currentTest.arrTestsPassed = TestCompleted;
                    currentTest.cycleAllTests = IsRunningAll;
                    currentTest.docTextForRegex = errorText;

                    string errorMessage;
                    bool boolTestError = false;
                    // An exception from StartTest is logged as fatal. The finally block puts the
                    // default cursor back whether or not the check threw.
                    try
                    {
                        currentTest.StartTest();
                    }
                    catch (Exception ex)
                    {
                        errorMessage = ErrorInfo(ResourceStrings.aj(1446267298));
                        logger.Log(LogSeverity.Fatal, errorMessage, ex);
                        boolTestError = true;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }

                    // A check that flagged an error without throwing passes its logger back. The
                    // pane logs with that logger and treats the case like an exception.
                    if (currentTest.blnHitError)
                    {
                        errorMessage = ErrorInfo(ResourceStrings.aj(1446267085));
                        logger = currentTest.logger;
                        logger.Log(LogSeverity.Info, errorMessage);
                        boolTestError = true;
                    }

                    // If the user declines to continue, the pane is marked to close and hidden,
                    // along with the wait form. Otherwise, below 33 the next check runs by a
                    // recursive call, and this call returns at once.
                    if (boolTestError)
                    {
                        if (ShowErrorFormAndContinue(logger.ToString(), true) == false)
                        {
                            blnMustClose = true;
                            this.Hide();
                            if (waitForm != null)
                            {
                                waitForm.Hide();
                            }
                            return;
                        }
                        else
                        {
                            // When FunctionChooser is 33 or more, continuing does not move on.
                            // Control falls through and handles this check's results as usual.
                            if (FunctionChooser < 33)
                            {
                                FunctionChooser++;
                                PointInFunctionOnScreen = -1;
                                RunSelectedTest();
                                return;
                            }
                        }
                    }

                    // The Test's acronym, sentence and hyphen data are copied back to the pane, so
                    // the next check's Test starts from what this one left.
                    acronymMatches = currentTest.arrAcronymDefinitions;
                    sentences = currentTest.sentences;
                    arrHyphenMatches = currentTest.arrHyphenMatches;

                    if (FunctionChooser == 19)
                    {
                        // Test 19's capitalised phrases replace the names GatherInfo found for
                        // the later heading, bullet and table tests.
                        strPhrasesInCaps = currentTest.strPhrasesInCaps;
                    }

                    // For checks 20 to 26, gatherInfo filters duplicate results in place through
                    // ref arguments. It uses the local paragraph types worked out from the current
                    // expected types.
                    switch (FunctionChooser)
                    {
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                            //filtering results to remove duplicates
                            gatherInfo.blnHitError = false;

                            gatherInfo.logger = logger;

                            gatherInfo.arrExpectedParaTransformedToLocal =
                                currentTest.TransformToLocal(gatherInfo.arrExpectedParaTypes);

                            gatherInfo.FilterResults
                                (FunctionChooser, ref currentTest.arrResultsString,
                                ref currentTest.arrResultsCount,
                                wordVersion);

                            // A filtering error shows the error form, but its answer is not used
                            // here, and the results are still processed.
                            if (gatherInfo.blnHitError)
                            {
                                logger = gatherInfo.logger;
                                ShowErrorFormAndContinue(logger.ToString(), true);
                            }
                            break;
                    }
                    // The count and string arrays are taken from the Test as they stand after any
                    // filtering.
                    arrCountResults = currentTest.arrResultsCount;
                    arrStringResults = currentTest.arrResultsString;

                    // If no row has a count above zero in column 0, both arrays are set to null.
                    // For example, counts 0, 0, 3 stop at row 2 and are kept, while 0, 0 reach the
                    // last row and are cleared.
                    if (arrCountResults != null)
                    {
                        for (int i = 0; i <= arrCountResults.GetUpperBound(0); i++)
                        {
                            if (arrCountResults[i, 0] > 0)
                            {
                                break;
                            }
                            if (i == arrCountResults.GetUpperBound(0))
                            {
                                arrCountResults = null;
                                arrStringResults = null;
                                break;
                            }
                        }
                    }
                    // A zero-length count array skips the loop above, because its upper bound is
                    // −1, so it is cleared here instead.
                    if (arrCountResults != null && arrCountResults.GetUpperBound(0) == -1)
                    {
                        arrCountResults = null;
                        arrStringResults = null;
                    }

                    // fixesValid records whether the replacer ran. When it stays false, the
                    // no-results message and pause are shown further down.
                    bool fixesValid = false;

                    ResetProgressTracking();

                    //added clause for 32, which stops at the basic level
                    if ((!(arrCountResults == null)) || (FunctionChooser == 32))
                    {
                        // Check 32 enters the replacer even with no results, so the replacer still
                        // runs for it.
                        if ((arrCountResults != null && arrCountResults.GetUpperBound(0) > -1) || (FunctionChooser == 32))
                        {
                            fixesValid = true;
                            WordDocumentReplacer newFix = new WordDocumentReplacer();

                            // The replacer gets Word's version (wordVersion), the logger, the selection
                            // flag and the document it works on.
                            newFix.wordVersion = wordVersion;
                            newFix.logger = logger;
                            newFix.useSelection = blnSelectionSearch;
                            newFix.activeDocument = docTesting;
                            // The replacer gets the check number, the Word application and the
                            // user preferences, and reports progress through ApplyProgressStep.
                            newFix.checkNumber = FunctionChooser;
                            newFix.wordApp = wordApp;
                            // hitError starts false and is raised by the replacer when it hits an
                            // error.
                            newFix.hitError = false;

                            newFix.AddCallback(new WordDocumentReplacer.ProgressCallback(ApplyProgressStep));

                            newFix.preferences = preferences;

                            bool boolFixError = false;

                            Cursor.Current = Cursors.WaitCursor;
                            try
                            {
                                // Fixes gets the match, range, string and count arrays by ref, so
                                // it may replace any of them. arrCountResults is checked for null
                                // again afterwards for this reason.
                                newFix.Fixes(gatherInfo.arrExpectedParaTypes,
                                    ref arrMainMatches,
                                    ref arrReverseRanges,
                                    ref arrExtraMainMatches, ref arrExtraReverseRanges, ref arrStringResults,
                                    ref arrCountResults, ref arrExtraCountResults, ref arrCountResultsClassic,
                                    documentSections, currentTest, currentTest.RegexPattern);
                            }
                            catch (Exception ex)
                            {
                                // An exception from Fixes is logged as fatal. The error form is
                                // then handled the same way as a failed check.
                                errorMessage = ErrorInfo("Error raised when getting test results.");
                                logger.Log(LogSeverity.Fatal, errorMessage, ex);
                                boolFixError = true;
                            }

                            // A raised hitError flag on the replacer is only logged with the
                            // replacer's logger. It leaves boolFixError as it is, so this case on
                            // its own never shows the error form.
                            if (newFix.hitError)
                            {
                                errorMessage = ErrorInfo("Error raised when getting fixes.");
                                logger = newFix.logger;
                                logger.Log(LogSeverity.Info, errorMessage);
                            }

                            // Same choice as after StartTest: stop and hide the pane, or go on to
                            // the next check by recursion when below 33.
                            if (boolFixError)
                            {
                                if (ShowErrorFormAndContinue(logger.ToString(), true) == false)
                                {
                                    blnMustClose = true;
                                    this.Hide();
                                    if (waitForm != null)
                                    {
                                        waitForm.Hide();
                                    }
                                    return;
                                }
                                else
                                {
                                    if (FunctionChooser < 33)
                                    {
                                        FunctionChooser++;
                                        PointInFunctionOnScreen = -1;
                                        RunSelectedTest();
                                        return;
                                    }
                                }
                            }
                            // GetFixArrays runs only when results remain after Fixes. For check 32
                            // with no results, the description texts are not built.
                            if (arrCountResults != null)
                            {
                                boolFixError = false;
                                try
                                {
                                    GetFixArrays();
                                }
                                catch (Exception ex)
                                {
                                    errorMessage = ErrorInfo("Error raised before displaying fixes.");
                                    logger.Log(LogSeverity.Fatal, errorMessage, ex);
                                    boolFixError = true;
                                }

                                // When the Test's fix object reports an error, the replacer's
                                // logger is used for the message. That case joins any exception
                                // from GetFixArrays.
                                if (currentTest.oFix != null)
                                {
                                    if (currentTest.oFix.blnHitError == true)
                                    {
                                        errorMessage = ErrorInfo("Error raised on main fix screen - failing.");
                                        logger = newFix.logger;
                                        logger.Log(LogSeverity.Info, errorMessage);
                                        boolFixError = true;
                                    }
                                }

                                if (boolFixError)
                                {
                                    if (ShowErrorFormAndContinue(logger.ToString(), true) == false)
                                    {
                                        blnMustClose = true;
                                        this.Hide();
                                        if (waitForm != null)
                                        {
                                            waitForm.Hide();
                                        }
                                        return;
                                    }
                                    else
                                    {
                                        if (FunctionChooser < 33)
                                        {
                                            FunctionChooser++;
                                            PointInFunctionOnScreen = -1;
                                            RunSelectedTest();
                                            return;
                                        }
                                    }
                                }

                                // There is one description per result row, and each is the same
                                // text from TestDescription(false) with every colon turned into a
                                // period. For example, three rows give three copies, and "Check:
                                // style" becomes "Check. style".
                                DescriptionTexts = new string[arrCountResults.GetUpperBound(0) + 1];
                                for (int i = 0; i <= DescriptionTexts.GetUpperBound(0); i++)
                                {
                                    DescriptionTexts[i] = currentTest.TestDescription(false);
                                    if (!string.IsNullOrEmpty(DescriptionTexts[i]))
                                    {
                                        DescriptionTexts[i] = DescriptionTexts[i].Replace(':', '.');
                                    }
                                }
                            }
                            // The Test gets the count array as it stands after Fixes, which may
                            // have replaced it through ref.
                            currentTest.arrResultsCount = arrCountResults;

                            // In multi-document mode with the NoDifferent state, an empty or null
                            // result array adds a "No result found" message. The messages pile up
                            // across checks through +=.
                            if (Settings.Default.MultiDoc == true)
                            {
                                if (paneState == PaneState.NoDifferent)
                                {
                                    if (arrCountResults != null)
                                    {
                                        if (arrCountResults.GetUpperBound(0) < 0)
                                        {
                                            lastErrorMessage += "No result found for this test. ";
                                        }
                                    }
                                    else
                                    {
                                        lastErrorMessage += "No result found for this test. ";
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Settings.Default.MultiDoc == true)
                            {
                                if (paneState == PaneState.NoDifferent)
                                {
                                    lastErrorMessage += "No result found for this test. ";
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Settings.Default.MultiDoc == true)
                        {
                            if (paneState == PaneState.NoDifferent)
                            {
                                lastErrorMessage += "No result found for this test. ";
                            }
                        }
                    }

                    // New state objects for the four match lists are made for each check, so
                    // positions from the previous check are dropped.
                    MainListState = new MyListBoxProperties();
                    ExtraListState = new MyListBoxProperties();
                    ReverseListState = new MyListBoxProperties();
                    ExtraReverseListState = new MyListBoxProperties();

                    // When the replacer did not run, progress is moved on and the no-results text
                    // is shown. The progress bar is set from UpdateProgress with zero counts.
                    if (fixesValid == false)
                    {
                        ApplyProgressStep(0, 0, 0, 40);
                        waitForm.Refresh();
                        DescriptionLabel.Text = ResourceStrings.aj(1446268855);
                        ProgressBar.Value = currentTest.UpdateProgress(FunctionChooser, 0d, 0d, arrTestsSelected);
                        this.Refresh();
                        Application.DoEvents();
                        // The one-second pause, which lets the message be seen, happens only when
                        // a single document is checked and the check runs alone.
                        if (Settings.Default.MultiDoc == false)
                        {
                            if (IsRunningAll == false)
                            {
                                Thread.Sleep(1000);
                            }
                        }
                    }

                    // The display position is reset to −1 before refreshing, the same value used
                    // when moving to the next check after an error.
                    PointInFunctionOnScreen = -1;
                    RefreshPositionDisplay();

                    // The pane is enabled again and the wait form is hidden. This undoes the
                    // disabling done when the form was shown.
                    waitForm.ResetProgress();
                    this.Enabled = true;
                    waitForm.Hide();

                }
                else
                {
                    // When all checks run, a skipped check only gets a fresh Test built from
                    // gatherInfo.DocumentText, and there is no recursive call here. When checks
                    // run one by one, the method moves on by calling itself.
                    if (IsRunningAll == false)
                    {
                        if (Settings.Default.MultiDoc == true)
                        {
                            if (paneState == PaneState.NoDifferent)
                            {
                                lastErrorMessage += "No result found for this test. ";
                            }
                        }

                        // Invalid paragraph types at some checks make the method jump over related
                        // checks. 21 jumps to 24, 25 to 26 and 27 to 30, and the increment below
                        // then runs 25, 27 or 31. Other checks show an empty skip message.
                        if (hasValidParaTypes == false)
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            ResetProgressTracking();
                            waitForm.ResetProgress();

                            if (waitForm.Visible == false)
                            {
                                this.Enabled = false;
                                waitForm.Show();
                            }

                            string strSkipMessage = string.Empty;
                            if (FunctionChooser == 21)
                            {
                                FunctionChooser = 24;
                                strSkipMessage = "Getting formatting settings ";
                                if (paneState == PaneState.NoDifferent)
                                {
                                    // In NoDifferent state the skip reason is added to
                                    // lastErrorMessage. Other states only show the text on the
                                    // label and the wait form.
                                    lastErrorMessage += "Getting formatting settings. ";
                                }
                            }
                            else
                                if (FunctionChooser == 25)
                                {
                                    FunctionChooser = 26;
                                    strSkipMessage = "Bespoke ";

                                    if (paneState == PaneState.NoDifferent)
                                    {
                                        lastErrorMessage += "No result found for this test. ";
                                    }
                                }
                                else
                                    if (FunctionChooser == 27)
                                    {
                                        FunctionChooser = 30;
                                        strSkipMessage = ResourceStrings.aj(1446268456);

                                        if (paneState == PaneState.NoDifferent)
                                        {
                                            lastErrorMessage += "Getting formatting settings. ";
                                        }
                                    }
                            DescriptionLabel.Text = strSkipMessage;
                            waitForm.AddInstruction(strSkipMessage);
                            this.Refresh();
                            Application.DoEvents();
                            // As after a check with no results, the pause happens only in
                            // single-document mode when checks run one by one.
                            if (Settings.Default.MultiDoc == false)
                            {
                                if (IsRunningAll == false)
                                {
                                    Thread.Sleep(1000);
                                }
                            }
                        }
                        // An unselected check, or one whose paragraph types failed, moves on by
                        // one and recurses. A run of skipped checks therefore nests one call per
                        // check.
                        FunctionChooser++;
                        RunSelectedTest();
                    }
                    else
                    {
                        currentTest = new Test(FunctionChooser, 1, gatherInfo.DocumentText);
                    }
                }
            }
            else
            {
                // Once FunctionChooser reaches the upper bound, the last results are collected,
                // the results screen is built, and the additional task list is filled.
                PointInFunctionOnScreen = 0;
                CollectTestResults();
                MakeScreen();
                Refresh();
                EnableOwnerDrawLists();
                hintLabel.Text = "Body text options";
                listBoxProperties = new MyListBoxProperties();

                TestsAvailable clsTestsAvailableHere = new TestsAvailable();
                string[,] arrListboxReferenceInfo = clsTestsAvailableHere.AdditionalTaskList();

                // The current-text table has one row and one column per task in column 0 of
                // AdditionalTaskList. Three tasks give a 1 × 3 array.
                listBoxProperties.arrListBoxCurrentText = new string[1, arrListboxReferenceInfo.GetUpperBound(0) + 1];

                for (int t = 0; t <= arrListboxReferenceInfo.GetUpperBound(0); t++)
                {
                    listBoxProperties.arrListBoxCurrentText[0, t] = arrListboxReferenceInfo[t, 0];
                }

                for (int t = 0; t <= arrListboxReferenceInfo.GetUpperBound(0); t++)
                {
                    // Each task is added with an amber light and the same list properties. Index 0
                    // ties every entry to the single row of the text table.
                    AddListItem(AdditionalTaskList, arrListboxReferenceInfo[t, 0], TrafficLight.Amber,
                        AddOrReplace.Add, listBoxProperties, 0);
                }
                AdditionalTaskList.BringToFront();
                waitForm.ResetProgress();
                // The pane is enabled and the wait form hidden, as at the end of a check. Focus
                // then goes to GoButton.
                this.Enabled = true;
                waitForm.Hide();
                GoButton.Focus();
            }
            // The default cursor is restored here after the skip-and-recurse path and the closing
            // branch, whose returns from recursive calls come back to this point.
            Cursor.Current = Cursors.Default;
        }
    }
}
