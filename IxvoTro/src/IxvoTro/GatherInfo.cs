using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using AddinExpress.MSO;
using BitFactory.Logging;
using TorvoTor.PerfectIt.Tests;
using NetSpell.SpellChecker.Dictionary;
using Office = Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    [GuidAttribute("8BDE1B8F-A8D7-4970-903E-249EC8761626"), ProgIdAttribute("IxvoTro.GatherInfo")]
    public class GatherInfo : AddinExpress.MSO.ADXAddinAdditionalModule
    {
        private Word.Document document;
        private System.ComponentModel.IContainer components;

        public int[] arrExpectedParaTypes;
        public int[] arrExpectedParaTransformedToLocal;
        public string[] arrStrFirstWordsSplit;
        public string[] arrStrUcaseFirstWordsSplit;
        public int[] arrWordsInEachParaFromSplit;
        public string[] arrParagraphStrings;
        public string DocumentText;
        public string DelimitedTextOfRefs;

        public TorvoTor.PerfectIt.Tests.SectionsOfDocument oSections;

        public int[] arrCountWordsPerParaFromSplit;

        public MemoryLogger logger;
        public bool blnHitError = false;
        public Preferences oPrefs;
        public Word.Application WordApp;
        public bool useSelectionText;

        // document contents in arrays:
        public string[] arrStringFontName; // fonts for each paragraph
        public int[,] arrTableNoAndHeading;
        public bool[] arrOutsideBorder;
        public int[] arrLngParaStops; // left indent for each paragraph
        public int[] arrLngParaTableCell; // cell no. for paragraphs in tables
        public bool[] arrBlnBoldBullet; // bold bullets?
        public int[] arrParaPunctuationCode;
        public int[] arrLngTypeOfCharacter;

        public int[] arrIntRangeCountWords;
        public bool[] arrBlnNumeric;
        public int[] arrColumnNumber;
        public int[] arrRowNumber;
        public int[] arrPlaceInTable;

        public int intNumberOfTablesInDoc;

        public bool[] arrBlnColouredCell;
        public bool[] arrBorderColour;
        public int[] arrLngInABorder;
        public int[] arrLngRangeEnd;
        public int[] arrTrackGraphics;

        private int intMaxHeadingLevel = 7;
        private string strHeadingMarker = "HEADING";

        public GatherInfo(Word.Document DocForTest)
        {
            InitializeComponent();
            document = DocForTest;
        }

        #region contents

        #region Constructor, Destructor, and Module Registration

        #region "Add-in Express automatic code"
        //
        //   Important! Do not edit the contents of the InitializeComponent method. 
        //   This method is required for Add-in Express.
        //
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ModuleName = @"PerfectIt Harness ";
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null) {
                this.components = new System.ComponentModel.Container();
            }
            return this.components;
        }

        #endregion

        #endregion

        #region Event Handlers

        public delegate void UpdateFormHandler(
            int count = 0,
            int topValue = 0,
            int proportionOfBar = 0,
            int countDirect = 0);
        public event UpdateFormHandler UpdateForm;

        #endregion

        #endregion

        #region Document Gather methods

        #region General paragraph type gather methods

        public void getDocumentInfo(ref string strNamesInThisDoc)
        {
            // get sections of document
            int intParasInDoc = document.Paragraphs.Count;
            oSections = new TorvoTor.PerfectIt.Tests.SectionsOfDocument();

            string strDelimiter = ResourceStrings.GetString(1446256035);
            string strLabelWords = ResourceStrings.GetString(1446255920);
            string strLabelWordsDelimited = string.Concat(strDelimiter, strLabelWords.ToUpper(), strDelimiter);
            string strFontTestOption = ResourceStrings.GetString(1446256043);

            // arrays for doc info
            int[] arrFormFeedPosition = new int[intParasInDoc + 1];
            bool[] arrHasFormFeed = new bool[intParasInDoc + 1];
            bool[] arrGoodHeader = new bool[intParasInDoc + 1];
            int[] arrSignsOfReference = new int[intParasInDoc + 1];
            int[] arrInBorder = new int[intParasInDoc + 1];
            bool[] arrBorderShaded = new bool[intParasInDoc + 1];
            int[] arrWordsInEachPara = new int[intParasInDoc + 1]; // array of word count for each para
            int[,] arrExpectedPara = new int[intParasInDoc + 3, 21];
            int[,] arrKeepsTogether = new int[intParasInDoc + 1, 14];
            string[,] arrStringValues = new string[intParasInDoc + 1, 5]; // linked with arrKeepsTogether
            int[] arrParaType = new int[intParasInDoc + 2];
            int[] arrGraphicsTrack = new int[intParasInDoc + 2];
            bool[] arrParaFlags = new bool[intParasInDoc + 1];
            int[] arrExpectedTypes = new int[intParasInDoc + 2];
            int[,] arrHeaderInfo = new int[intParasInDoc + 1, 21];
            string[] arrFirstWordFromSplit = new string[intParasInDoc + 1]; // array of first words from split
            string[] arrLastWordFromSplit = new string[intParasInDoc + 1];
            bool[] arrBlnNumericCell = new bool[intParasInDoc + 1];
            string[] arrStrHCheck = new string[intParasInDoc + 1]; // first word made into consistent case
            string[] arrStrUcaseFirstWord = new string[intParasInDoc + 1];
            int[] arrTableMaxRow = new int[intParasInDoc + 1];
            int[] arrTableMaxColumn = new int[intParasInDoc + 1];
            int[,] arrTableStart = new int[intParasInDoc + 1, 2];
            oSections.arrParagraphRanges = new int[intParasInDoc + 1, 2];

            arrParagraphStrings = new string[intParasInDoc + 1];

            string[] arrHeadings = new string[10];
            int intNoOfHeadings = 0;

            int lngITOC = document.TablesOfContents.Count;
            int lngIndexes = document.Indexes.Count;
            int lngIToF = document.TablesOfFigures.Count;
            int lngITOA = document.TablesOfAuthorities.Count;
            int lngCountStructuredContentObjects = lngITOC + lngIndexes + lngIToF + lngITOA;

            bool blnIndCont = false;
            if (lngITOC > 0) 
            { 
                blnIndCont = true; 
            }

            int[,] arrContentStructure = new int[lngCountStructuredContentObjects + 1, 3];
            bool blnOtherContents = false;
            if ((lngIndexes + lngIToF + lngITOA > 0))
            {
                blnOtherContents = true;
            }

            int intContentIndex = 1;

            foreach (Word.TableOfContents oToc in document.TablesOfContents)
            {
                arrContentStructure[intContentIndex, 1] = oToc.Range.Start;
                arrContentStructure[intContentIndex, 2] = oToc.Range.End;
                intContentIndex++;
            }

            if (blnOtherContents)
            {
                foreach (Word.Index oIndex in document.Indexes)
                {
                    arrContentStructure[intContentIndex, 1] = oIndex.Range.Start;
                    arrContentStructure[intContentIndex, 2] = oIndex.Range.End;
                    intContentIndex++;
                }

                foreach (Word.TableOfFigures oFigures in document.TablesOfFigures)
                {
                    arrContentStructure[intContentIndex, 1] = oFigures.Range.Start;
                    arrContentStructure[intContentIndex, 2] = oFigures.Range.End;
                    intContentIndex++;
                }

                foreach (Word.TableOfAuthorities oAuthorities in document.TablesOfAuthorities)
                {
                    arrContentStructure[intContentIndex, 1] = oAuthorities.Range.Start;
                    arrContentStructure[intContentIndex, 2] = oAuthorities.Range.End;
                    intContentIndex++;
                }
            }

            TorvoTor.PerfectIt.Tests.SortArray.Sort<int>(arrContentStructure, 1, ResourceStrings.GetString(1446255714));

            int[] arrGraphicsPositions = new int[1];

            try
            {
                arrGraphicsPositions = CreateArrayGraphicsRanges();
            }
            catch (System.Exception x1)
            {                
                logger.Log(BitFactory.Logging.LogSeverity.FatalError, x1);
                blnHitError = true;
                subDumpLog(logger);
            }

            int intGraphicsCount = arrGraphicsPositions.GetLength(0);
            bool blnInsertPicture = false;
            if (intGraphicsCount > 1)
            {
                blnInsertPicture = true;
            }

            int intFontsToTest = GetFontsToTest();

            int i = 0;
            int intEndOfPara = 0;
            int intIndPara = 0;
            int intGraphicsIndex = 1;
            int intTrackPara = 0;
            intContentIndex = 1;
            int intTableCount = 0;
            int intShadedTable = 0;
            int intAbbrevFlag = 0;
            int intAbbrevPara = 0;
            int intReferenceStart = 0;
            int intNonReferenceCount = 0;

            if (UpdateForm != null)
            {
                UpdateForm(0, intParasInDoc, 50, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                try
                {
                    if (UpdateForm != null)
                    {
                        UpdateForm(1, 0, 0, 0);
                    }

                    int intSmallCaps = 0;
                    int intAllCaps = 0;
                    int intUnderline = 0;
                    int intItalic = 0;
                    int intBold = 0;
                    int intFontSize = 0;
                    int intSingleStyle = 0;
                    int intShading = 0;
                    int intInTable = 0;
                    int intFirstIndent = 0;
                    int intListLevel = 0;
                    TextAdjuster oAdjuster;
                    GatherMethods oGather;

                    i++;
                    arrExpectedPara[i, 12] = System.Convert.ToInt32(oPara.OutlineLevel);

                    // track where paragraph is - for graphics etc
                    Word.Range oRng = oPara.Range;
                    oSections.arrParagraphRanges[i, 0] = oRng.Start;
                    oSections.arrParagraphRanges[i, 1] = oRng.End;

                    if (blnInsertPicture)
                    {
                        intEndOfPara = oRng.End;
                        intIndPara = i;
                        oGather = new GatherMethods();
                        bool blnAdded = oGather.addToGraphicsArray(arrGraphicsPositions, arrGraphicsTrack, intEndOfPara, ref intGraphicsIndex, intIndPara);
                        if (blnAdded)
                        {
                            if (intGraphicsIndex >= intGraphicsCount)
                            {
                                blnInsertPicture = false;
                            }
                        }
                    }
                    else
                    {
                        if (blnIndCont)
                        {
                            intEndOfPara = oRng.End;
                        }
                    }

                    // check for indexes and toc's
                    if (blnIndCont)
                    {
                        intTrackPara = oRng.Start;
                        if (intTrackPara >= arrContentStructure[intContentIndex, 1])
                        {
                            arrParaType[i] = 18;
                            if (intEndOfPara >= arrContentStructure[intContentIndex, 2])
                            {
                                intContentIndex++;
                                if (intContentIndex - 1 >= lngCountStructuredContentObjects)
                                {
                                    blnIndCont = false;
                                }
                            }
                        }
                    }

                    string strParaText = oRng.Text;
                    if (!string.IsNullOrEmpty(strParaText))
                    {
                        string strOriginal = string.Copy(strParaText);
                        arrParagraphStrings[i] = string.Copy(strParaText);
                        int intNoOfChars = strParaText.Length;
                        int intFormFeedPos = strParaText.IndexOf(System.Convert.ToString((char)12)) + 1;

                        // form feed inside the paragraph
                        if (intFormFeedPos > 0)
                        {
                            arrFormFeedPosition[i] = intFormFeedPos;
                            if (intFormFeedPos > 3)
                            {
                                if (intFormFeedPos < intNoOfChars - 3)
                                {
                                    if (intNoOfChars > 10)
                                    {
                                        arrHasFormFeed[i] = true;
                                        arrParaType[i] = 14;
                                        arrExpectedTypes[i] = 14;
                                    }
                                }
                            }
                        }

                        string[] arrSplitWords = strOriginal.Split(new char[] { ' ' });
                        arrWordsInEachPara[i] = arrSplitWords.Length - 1;

                        if (!string.IsNullOrEmpty(strParaText))
                        {
                            oAdjuster = new TextAdjuster(strParaText);
                            strParaText = oAdjuster.CleanUpParaText();
                        }

                        if (!string.IsNullOrEmpty(strParaText))
                        {
                            arrSplitWords = strParaText.Split(new char[] { ' ' });
                            oAdjuster = new TextAdjuster(strParaText);
                            arrFirstWordFromSplit[i] = oAdjuster.getStrFirstWordFromSplit(arrSplitWords);
                            arrStrUcaseFirstWord[i] = arrFirstWordFromSplit[i].ToUpper();
                        }

                        if (oRng.Tables.Count > 0)
                        {
                            intInTable = 1; // in table
                        }
                        else
                        {
                            intInTable = 0; // not in table.

                            if (oRng.Borders.OutsideLineStyle == Word.WdLineStyle.wdLineStyleSingle)
                            {
                                bool blnCol = false;
                                if (oRng.Borders.OutsideColorIndex == Word.WdColorIndex.wdAuto)
                                {
                                    blnCol = true;
                                }
                                else 
                                {
                                    if (oRng.Borders.OutsideColorIndex == Word.WdColorIndex.wdGray50) 
                                    { 
                                        blnCol = true; 
                                    }
                                }

                                if (blnCol)
                                {
                                    arrInBorder[i] = 1;
                                    if ((int)oRng.Shading.BackgroundPatternColorIndex > 0)
                                    {
                                        arrBorderShaded[i] = true;
                                    }
                                }
                            }
                        }

                        if (arrParaType[i] == 0)
                        {
                            if (!string.IsNullOrEmpty(strParaText))
                            {
                                arrLastWordFromSplit[i] = arrSplitWords[arrSplitWords.Length - 1];

                                if (strOriginal.Length == 1)
                                {
                                    if (intInTable == 0)
                                    {
                                        int intCharCode = System.Convert.ToInt32(System.Convert.ToChar(strOriginal.Substring(0, 1)));
                                        if (intCharCode < 33)
                                        {
                                            arrParaType[i] = 17;
                                        }
                                        else
                                        {
                                            if (intCharCode > 255)
                                            {
                                                arrParaType[i] = 17;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    arrExpectedPara[i, 0] = 0;
                                }
                            }
                            else
                            {
                                arrExpectedPara[i, 0] = 1;
                            }

                            if (arrSplitWords.Length == 1)
                            {
                                string strTestingString = arrFirstWordFromSplit[i];
                                oAdjuster = new TextAdjuster(strTestingString);
                                strTestingString = oAdjuster.CleanMoneySymbols();

                                if (!string.IsNullOrEmpty(strTestingString))
                                {
                                    oAdjuster = new TextAdjuster(strTestingString);
                                    if (oAdjuster.IsNumeric())
                                    {
                                        if (intInTable == 1)
                                        {
                                            arrParaType[i] = 12;
                                            arrExpectedTypes[i] = 12;
                                            arrBlnNumericCell[i] = true;
                                        }
                                    }
                                }
                            }

                            if (arrParaType[i] == 0)
                            {
                                if (arrExpectedPara[i, 0] == 0)
                                {
                                    oAdjuster = new TextAdjuster(arrFirstWordFromSplit[i]);
                                    arrStrHCheck[i] = oAdjuster.GetFirstWordLikeRange();
                                    arrStrHCheck[i] = arrStrHCheck[i].ToUpper();
                                    if (!string.IsNullOrEmpty(arrFirstWordFromSplit[i]))
                                    {
                                        if (System.Convert.ToInt32(System.Convert.ToChar(arrFirstWordFromSplit[i].Substring(0, 1))) == -3913)
                                        {
                                            arrStrHCheck[i] = System.Convert.ToString((char)8226);
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(arrStrHCheck[i]))
                                            {
                                                if (ResourceStrings.GetString(1446255724).IndexOf(arrStrHCheck[i].Substring(0, 1)) > -1)
                                                {
                                                    oAdjuster = new TextAdjuster(arrStrHCheck[i].Substring(arrStrHCheck[i].Length - 1, 1));
                                                    if (oAdjuster.IsNumeric())
                                                    {
                                                        if (arrStrHCheck[i].Length > 3)
                                                        {
                                                            string strTestOutBullet = arrStrHCheck[i].Substring(0, 3);
                                                            if (strTestOutBullet == ResourceStrings.GetString(1446255734))
                                                            {
                                                                arrStrHCheck[i] = ResourceStrings.GetString(1446255734);
                                                            }
                                                            else if (strTestOutBullet == ResourceStrings.GetString(1446255680))
                                                            {
                                                                if (arrStrHCheck[i].Length > 4)
                                                                {
                                                                    if (arrStrHCheck[i].Substring(0, 5) == ResourceStrings.GetString(1446255700))
                                                                    {
                                                                        arrStrHCheck[i] = ResourceStrings.GetString(1446255700);
                                                                    }
                                                                }
                                                            }
                                                            else if (strTestOutBullet == ResourceStrings.GetString(1446255690))
                                                            {
                                                                if (arrStrHCheck[i].Length > 5)
                                                                {
                                                                    if (arrStrHCheck[i].Substring(0, 6) == ResourceStrings.GetString(1446255776))
                                                                    {
                                                                        arrStrHCheck[i] = ResourceStrings.GetString(1446255776);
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
                                else 
                                { 
                                    if (arrExpectedPara[i, 0] == 1) 
                                    { 
                                        if (arrParaType[i] == 0)
                                        {
                                            arrParaType[i] = 17;
                                        }
                                    } 
                                }
                            }
                        }

                        if ((arrParaType[i] == 0 | intInTable == 1) & !(arrParaType[i] == 16))
                        {
                            int intPunctCode = 0;
                            string strListString = string.Empty;
                            int intOutlineLevel = 0;
                            string strStyleName = string.Empty;
                            Word.WdListType lType = Word.WdListType.wdListNoNumbering;
                            int intListCharCode = 0;

                            if (arrParaType[i] != 12)
                            {
                                if (strOriginal.Length < 15)
                                {
                                    arrStringValues[i, 0] = strOriginal.Substring(0, strOriginal.Length);
                                }
                                else
                                {
                                    arrStringValues[i, 0] = strOriginal.Substring(0, 15);
                                }

                                intOutlineLevel = arrExpectedPara[i, 12];

                                Word.Style oStyleCheckBody = oRng.Style as Word.Style;
                                if (oStyleCheckBody != null)
                                {
                                    strStyleName = oStyleCheckBody.NameLocal.ToUpper();
                                }
                                else
                                {
                                    strStyleName = string.Empty;
                                }
                                arrStringValues[i, 4] = strStyleName;

                                oAdjuster = new TextAdjuster(strOriginal);
                                intPunctCode = oAdjuster.GetGatherPunctuationCode();

                                lType = oRng.ListFormat.ListType;
                                strListString = oRng.ListFormat.ListString;
                            }

                            if (intInTable == 0)
                            {
                                if (strStyleName.IndexOf(strHeadingMarker) > -1)
                                {
                                    arrGoodHeader[i] = true;
                                    if (intOutlineLevel <= intMaxHeadingLevel)
                                    {
                                        if (arrHeadings[intOutlineLevel] == strStyleName)
                                        {
                                            arrParaType[i] = 100 + intOutlineLevel;
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(arrHeadings[intOutlineLevel]))
                                            {
                                                arrParaType[i] = 100 + intOutlineLevel;
                                                arrHeadings[intOutlineLevel] = strStyleName;
                                                intNoOfHeadings++;
                                            }
                                        }
                                    }

                                    string strChar = strStyleName.Substring(strStyleName.Length - 1, 1);
                                    TextAdjuster isNumeric = new TextAdjuster(strChar);
                                    if (intOutlineLevel == 10)
                                    {
                                        if (isNumeric.IsNumeric())
                                        {
                                            int intStyleLevel = System.Convert.ToInt32(strChar);
                                            if (intStyleLevel <= intMaxHeadingLevel & intStyleLevel > 0)
                                            {
                                                arrExpectedPara[i, 12] = intStyleLevel;
                                            }
                                        }
                                    }
                                }
                            }

                            #region Bullet Check

                            if (arrParaType[i] != 17)
                            {
                                if (lType == Word.WdListType.wdListBullet)
                                {
                                    arrExpectedPara[i, 5] = 4;
                                    arrParaType[i] = 6;
                                }
                                else
                                {
                                    if (lType == Word.WdListType.wdListSimpleNumbering)
                                    {
                                        if (!string.IsNullOrEmpty(strListString))
                                        {
                                            intListCharCode = System.Convert.ToInt32(System.Convert.ToChar(strListString.Substring(0, 1)));
                                            if (intListCharCode < -3900 | intListCharCode == 111 | intListCharCode == 8211)
                                            {
                                                arrExpectedPara[i, 5] = 4;
                                                arrParaType[i] = 6;
                                            }
                                            else
                                            {
                                                if (intListCharCode > 61500 & intListCharCode < 61700)
                                                {
                                                    arrExpectedPara[i, 5] = 4;
                                                    arrParaType[i] = 6;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            int intRow = 0;
                            int intColumn = 0;
                            int intFirstCell = 0;
                            if (intInTable == 1)
                            {
                                Word.Range oCollapsed = oPara.Range;
                                object oCollapseDirection = Word.WdCollapseDirection.wdCollapseEnd;
                                oCollapsed.Collapse(ref oCollapseDirection);
                                if (oCollapsed.IsEndOfRowMark)
                                {
                                    arrParaType[i + 1] = 16;
                                    arrExpectedTypes[i + 1] = 16;
                                    if (arrGraphicsTrack[i + 1] == 30)
                                    {
                                        if (arrGraphicsTrack[i] == 0)
                                        {
                                            arrGraphicsTrack[i] = 30;
                                        }
                                    }
                                }

                                if (arrParaType[i] != 16)
                                {
                                    try
                                    {
                                        if (oRng.Cells.Count > 0)
                                        {
                                            intRow = oRng.Cells.Item(1).RowIndex;
                                            intColumn = oRng.Cells.Item(1).ColumnIndex;
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }

                                    if (intRow == 1)
                                    {
                                        if (intColumn == 1)
                                        {
                                            if (arrExpectedPara[i - 1, 2] == 0)
                                            {
                                                intFirstCell = 1;
                                                intTableCount++;
                                                arrTableStart[intTableCount, 0] = i;
                                            }
                                            else
                                            {
                                                intFirstCell = 0;
                                            }
                                        }
                                        else
                                        {
                                            intFirstCell = 0;
                                        }
                                    }
                                    else
                                    {
                                        intFirstCell = 0;
                                    }

                                    if (intRow > arrTableMaxRow[intTableCount])
                                    {
                                        arrTableMaxRow[intTableCount] = intRow;
                                    }
                                    if (intColumn > arrTableMaxColumn[intTableCount])
                                    {
                                        arrTableMaxColumn[intTableCount] = intColumn;
                                    }

                                    bool blnCheckShading = false;
                                    if (intFirstCell == 1)
                                    {
                                        blnCheckShading = true;
                                    }
                                    else
                                    {
                                        if (i > 1)
                                        {
                                            if (arrExpectedPara[i - 2, 2] == 2)
                                            {
                                                blnCheckShading = true;
                                            }
                                        }
                                    }

                                    int intShadingValue = 0;
                                    try
                                    {
                                        if (blnCheckShading)
                                        {
                                            intShadingValue = (int)oRng.Cells.Shading.BackgroundPatternColorIndex + (int)oRng.Cells.Shading.ForegroundPatternColorIndex + (int)oRng.Cells.Shading.Texture;
                                            if (intShadingValue > 0)
                                            {
                                                intShadedTable = intTableCount;
                                            }
                                        }
                                        else
                                        {
                                            if (intShadedTable == intTableCount)
                                            {
                                                intShadingValue = (int)oRng.Cells.Shading.BackgroundPatternColorIndex + (int)oRng.Cells.Shading.ForegroundPatternColorIndex + (int)oRng.Cells.Shading.Texture;
                                            }
                                        }

                                        if (intShadingValue < 32000)
                                        {
                                            intShading = intShadingValue;
                                        }
                                        else
                                        {
                                            intShading = 32000;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            if (intInTable == 0)
                            {
                                if (arrParaType[i] == 0 | arrParaType[i] > 100)
                                {
                                    intListLevel = oRng.ListFormat.ListLevelNumber;
                                    oGather = new GatherMethods();
                                    intListLevel = oGather.GetListLevel(intListLevel, strListString);
                                }
                            }

                            // font check
                            bool blnFontChecked = false;
                            if (arrParaType[i] == 0)
                            {
                                blnFontChecked = true;
                                bool blnFootnote = false;
                                oGather = new GatherMethods();
                                int intFirstCharacterForFontTest = oGather.GetFirstCharacterForFontTest(strOriginal, arrSplitWords, ref blnFootnote, strFontTestOption);
                                int intRangeWordCount = 0;
                                bool blnFormattingExists = GetFontData(oRng, intFirstCharacterForFontTest, intFontsToTest, arrWordsInEachPara[i], intInTable, ref intRangeWordCount, ref intFontSize, ref intBold, ref intItalic, ref intUnderline, ref intAllCaps, ref intSmallCaps, blnFootnote, ref intSingleStyle);

                                if (blnFormattingExists)
                                {
                                    arrParaType[i] = 4; // code for para with formatting
                                }

                                if (arrWordsInEachPara[i] > 1 & intInTable == 0)
                                {
                                    arrKeepsTogether[i, 6] = intRangeWordCount;
                                }
                            }

                            if (intInTable == 0)
                            {
                                switch (lType)
                                {
                                    case Word.WdListType.wdListNoNumbering:
                                        arrExpectedPara[i, 5] = 0;
                                        break;

                                    case Word.WdListType.wdListBullet:
                                        arrExpectedPara[i, 5] = 4;
                                        arrParaType[i] = 6;
                                        if (intListLevel == 2)
                                        {
                                            arrParaType[i] = 6;
                                        }
                                        break;

                                    case Word.WdListType.wdListMixedNumbering:
                                        arrExpectedPara[i, 5] = 3;
                                        break;

                                    case Word.WdListType.wdListOutlineNumbering:
                                        if (!string.IsNullOrEmpty(strListString))
                                        {
                                            if (strListString.IndexOf(ResourceStrings.GetString(1446251300)) == strListString.Length - 1 | strListString.IndexOf(ResourceStrings.GetString(1446255789)) == strListString.Length - 1)
                                            {
                                                arrExpectedPara[i, 5] = 3;
                                            }
                                            else
                                            {
                                                intListCharCode = System.Convert.ToInt32(System.Convert.ToChar(strListString.Substring(0, 1)));
                                                if (intListCharCode < -3900 | intListCharCode == 111)
                                                {
                                                    arrParaType[i] = 6;
                                                    arrExpectedPara[i, 5] = 4;
                                                }
                                                else
                                                {
                                                    if (intListCharCode > 61500 & intListCharCode < 61700)
                                                    {
                                                        arrParaType[i] = 6;
                                                        arrExpectedPara[i, 5] = 4;
                                                    }
                                                    else
                                                    {
                                                        if (strListString.IndexOf(ResourceStrings.GetString(1446251300)) > -1 & strListString.IndexOf(ResourceStrings.GetString(1446251300)) < strListString.Length - 1)
                                                        {
                                                            arrExpectedPara[i, 5] = 2;
                                                        }
                                                        else
                                                        {
                                                            arrExpectedPara[i, 5] = 3;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    case Word.WdListType.wdListSimpleNumbering:
                                        if (!string.IsNullOrEmpty(strListString))
                                        {
                                            intListCharCode = System.Convert.ToInt32(System.Convert.ToChar(strListString.Substring(0, 1)));
                                            if (strListString.IndexOf(ResourceStrings.GetString(1446251300)) > -1 & strListString.IndexOf(ResourceStrings.GetString(1446251300)) < strListString.Length - 1)
                                            {
                                                arrExpectedPara[i, 5] = 2;
                                            }
                                            else
                                            {
                                                if (intListCharCode < -3900 | intListCharCode == 111)
                                                {
                                                    arrParaType[i] = 6;
                                                    arrExpectedPara[i, 5] = 4;
                                                }
                                                else
                                                {
                                                    if (intListCharCode > 61500 & intListCharCode < 61700)
                                                    {
                                                        arrParaType[i] = 6;
                                                        arrExpectedPara[i, 5] = 4;
                                                    }
                                                    else
                                                    {
                                                        if (strListString.IndexOf(ResourceStrings.GetString(1446256492)) > 0)
                                                        {
                                                            strListString = strListString.Substring(0, strListString.IndexOf(ResourceStrings.GetString(1446256492))).Trim();
                                                            strListString = strListString.ToUpper();
                                                            if (strLabelWordsDelimited.IndexOf(string.Concat(strDelimiter, strListString, strDelimiter)) > -1)
                                                            {
                                                                arrStrHCheck[i] = ResourceStrings.GetString(1446255700);
                                                                arrExpectedPara[i, 5] = 0;
                                                            }
                                                            else
                                                            {
                                                                arrExpectedPara[i, 5] = 3;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            arrExpectedPara[i, 5] = 3;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    default:
                                        if (lType == Word.WdListType.wdListPictureBullet)
                                        {
                                            arrParaType[i] = 6;
                                            arrExpectedPara[i, 5] = 4;
                                        }
                                        else
                                        {
                                            arrExpectedPara[i, 5] = 0;
                                        }
                                        break;
                                }
                            }

                            int intAlignment = 0;
                            if (arrParaType[i] == 0)
                            {
                                intAlignment = (int)oPara.Alignment;
                                intFirstIndent = (int)oPara.FirstLineIndent;
                            }
                            else
                            {
                                if (arrParaType[i] > 100 | arrParaType[i] == 12 | arrParaType[i] == 6 & !blnFontChecked)
                                {
                                    Word.Font oFont = oRng.Characters.First.Font;
                                    int intCharSize = (int)oFont.Size;
                                    intAlignment = (int)oPara.Alignment;
                                    if (intCharSize < 100)
                                    {
                                        intFontSize = intCharSize;
                                    }

                                    if (arrParaType[i] > 100)
                                    {
                                        intBold = oFont.Bold;
                                        intItalic = oFont.Italic;
                                        intUnderline = (int)oFont.Underline;
                                        intAllCaps = oFont.AllCaps;
                                        intSmallCaps = oFont.SmallCaps;

                                        if (intBold == -1) { intBold = 1; } else if (intBold > 99999) { intBold = 0; }
                                        if (intItalic == -1) { intItalic = 1; } else if (intItalic > 99999) { intItalic = 0; }
                                        if (intUnderline == -1) { intUnderline = 1; } else if (intUnderline > 99999) { intUnderline = 0; }
                                        if (intAllCaps == -1) { intAllCaps = 1; } else if (intAllCaps > 99999) { intAllCaps = 0; }
                                        if (intSmallCaps == -1) { intSmallCaps = 1; } else if (intSmallCaps > 99999) { intSmallCaps = 0; }
                                    }
                                }
                                else
                                {
                                    if (arrParaType[i] == 4)
                                    {
                                        intBold = 0;
                                        intUnderline = 0;
                                        intItalic = 0;
                                        intAllCaps = 0;
                                        intSmallCaps = 0;
                                    }
                                }
                            }

                            string strFormatting = string.Concat(new string[] {
                                System.Convert.ToString(intBold),
                                System.Convert.ToString(intItalic),
                                System.Convert.ToString(intUnderline),
                                System.Convert.ToString(intAllCaps),
                                System.Convert.ToString(intSmallCaps) });

                            oAdjuster = new TextAdjuster(strOriginal);
                            arrExpectedPara[i, 1] = oAdjuster.GetParaSize(arrWordsInEachPara[i]);
                            arrExpectedPara[i, 2] = intInTable + intFirstCell;
                            arrExpectedPara[i - 1, 3] = arrExpectedPara[i, 0];
                            arrExpectedPara[i, 4] = intSingleStyle;
                            oGather = new GatherMethods();
                            arrExpectedPara[i, 10] = oGather.fnFormattingToByte(strFormatting);
                            arrExpectedPara[i, 11] = intFontSize;
                            arrExpectedPara[i, 13] = intListLevel;
                            arrExpectedPara[i, 14] = intPunctCode;
                            arrExpectedPara[i, 16] = intAlignment;
                            arrKeepsTogether[i, 1] = intRow;
                            arrKeepsTogether[i, 2] = intColumn;
                            arrKeepsTogether[i, 4] = intFirstIndent;
                            if (intInTable == 1)
                            {
                                arrKeepsTogether[i, 9] = intTableCount;
                            }
                            else
                            {
                                arrKeepsTogether[i, 9] = 0;
                            }
                            arrKeepsTogether[i, 10] = intShading;
                            arrStringValues[i, 3] = strListString;

                            GatherFromString oFromString = new GatherFromString(string.Empty);
                            oFromString.arrSplitEachPara = arrSplitWords;
                            oFromString.arrExpectedPara = arrParaType;
                            oFromString.strParaText = strParaText;
                            oFromString.CheckForAbbreviationHeaders(arrExpectedPara, i, arrBlnNumericCell, ref intAbbrevFlag, ref intAbbrevPara, ref intReferenceStart);
                            arrParaType = oFromString.arrExpectedPara;
                        }
                    }
                    else
                    {
                        arrParaType[i] = 17;
                    }
                }
                catch (Exception x2)
                {
                    blnHitError = true;
                    logger.Log(LogSeverity.UserMessage, x2);
                }
            }

            string strOutput;
            StringBuilder sb;

            if (Properties.Settings.Default.MultiDoc)
            {
                strOutput = BuildDebugHeader(new int[] {
                    1446255797, 1446255856, 1446255825, 1446253362, 1446253331, 1446253428, 1446253496, 1446253466,
                    1446253564, 1446253534, 1446253056, 1446253154, 1446253124, 1446253224, 1446253196, 1446253296,
                    1446253268, 1446252856, 1446252829, 1446252864, 1446252963, 1446252934, 1446253032, 1446253008,
                    1446252590, 1446252561, 1446252653, 1446252617, 1446252714, 1446252678, 1446252787, 1446252759,
                    1446254394, 1446254363, 1446254403, 1446254506, 1446254479, 1446254583, 1446254114, 1446254093,
                    1446254186 });

                string strEndMarker = ResourceStrings.GetString(1446254150);
                string strDoubleMarker = ResourceStrings.GetString(1446254158);

                for (int j = 0; j < arrKeepsTogether.GetLength(0); j++)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        string strCell = string.Empty;
                        switch (k)
                        {
                            case 1: strCell = arrStringValues[j, 0]; break;
                            case 2: strCell = arrStringValues[j, 3]; break;
                            case 3: strCell = arrStringValues[j, 4]; break;
                            case 4: strCell = arrFirstWordFromSplit[j]; break;
                            case 5: strCell = arrLastWordFromSplit[j]; break;
                            case 6: strCell = arrStrHCheck[j]; break;
                            case 7: strCell = arrStrUcaseFirstWord[j]; break;
                        }

                        if (!string.IsNullOrEmpty(strCell))
                        {
                            if (strCell.IndexOf(string.Concat(System.Convert.ToString('\u0001'), strEndMarker)) == 0)
                            {
                                strCell = string.Empty;
                            }
                            else if (strCell == strEndMarker)
                            {
                                strCell = string.Empty;
                            }
                            else if (strCell.IndexOf(strEndMarker) == strCell.Length - 1)
                            {
                                strCell = strCell.Substring(0, strCell.IndexOf(strEndMarker));
                            }
                            else if (strCell.IndexOf(strDoubleMarker) == strCell.Length - 2 & !(strCell.IndexOf(strDoubleMarker) == -1))
                            {
                                strCell = strCell.Substring(0, strCell.IndexOf(strEndMarker));
                                if (strCell.IndexOf(strDoubleMarker) == strCell.Length - 2 & !(strCell.IndexOf(strDoubleMarker) == -1))
                                {
                                    strCell = string.Empty;
                                }
                            }
                        }

                        switch (k)
                        {
                            case 1: arrStringValues[j, 0] = strCell; break;
                            case 2: arrStringValues[j, 3] = strCell; break;
                            case 3: arrStringValues[j, 4] = strCell; break;
                            case 4: arrFirstWordFromSplit[j] = strCell; break;
                            case 5: arrLastWordFromSplit[j] = strCell; break;
                            case 6: arrStrHCheck[j] = strCell; break;
                            case 7: arrStrUcaseFirstWord[j] = strCell; break;
                        }
                    }
                }

                sb = new StringBuilder();
                for (int j = 0; j < arrKeepsTogether.GetLength(0); j++)
                {
                    object[] arrRow = new object[] {
                        arrExpectedPara[j, 0], arrExpectedPara[j, 1], arrExpectedPara[j, 2], arrExpectedPara[j, 3],
                        arrExpectedPara[j, 4], arrExpectedPara[j, 5], arrExpectedPara[j, 10], arrExpectedPara[j, 11],
                        arrExpectedPara[j, 12], arrExpectedPara[j, 13], arrExpectedPara[j, 14], arrExpectedPara[j, 16],
                        arrKeepsTogether[j, 1], arrKeepsTogether[j, 2], arrKeepsTogether[j, 4], arrKeepsTogether[j, 6],
                        arrKeepsTogether[j, 9], arrKeepsTogether[j, 10],
                        arrStringValues[j, 0], arrStringValues[j, 3], arrStringValues[j, 4],
                        arrFormFeedPosition[j], arrHasFormFeed[j], arrGoodHeader[j], arrSignsOfReference[j],
                        arrInBorder[j], arrBorderShaded[j], arrWordsInEachPara[j], arrGraphicsTrack[j], arrParaFlags[j],
                        arrFirstWordFromSplit[j], arrLastWordFromSplit[j], arrBlnNumericCell[j], arrStrHCheck[j],
                        arrStrUcaseFirstWord[j], arrTableMaxRow[j], arrTableMaxColumn[j], arrTableStart[j, 0],
                        arrTableStart[j, 1], arrExpectedTypes[j], arrParaType[j] };
                    foreach (object oValue in arrRow)
                    {
                        sb.Append(string.Concat(System.Convert.ToString(oValue), strDelimiter));
                    }
                    sb.Append('\r');
                }
                strOutput += sb.ToString();
                using (StreamWriter writer = new StreamWriter(ResourceStrings.GetString(1446254167)))
                {
                    writer.Write(strOutput);
                }
            }

            if (intAbbrevFlag == 0)
            {
                if (intAbbrevPara > 0)
                {
                    arrParaType[intAbbrevPara] = 25;
                }
            }

            GatherMethods oLogic = new GatherMethods();
            try
            {
                oLogic.ApplyParagraphLogic(intParasInDoc, arrExpectedTypes, ref arrTableStart, ref arrExpectedPara, ref arrKeepsTogether, ref arrParaType, ref arrParaFlags);
            }
            catch (Exception x3)
            {
                blnHitError = true;
                logger.Log(LogSeverity.UserMessage, x3);
            }

            int intHeadingLevels = 7;
            int[] arrLevelA = new int[intHeadingLevels];
            int[] arrLevelB = new int[intHeadingLevels];
            int[] arrLevelC = new int[intHeadingLevels];
            int[] arrLevelD = new int[intHeadingLevels];
            int[] arrLevelE = new int[intHeadingLevels];
            int[] arrLevelF = new int[intHeadingLevels];
            try
            {
                oLogic.ApplyParagraphLogic2(ref arrLevelA, ref arrLevelB, ref arrLevelC, ref arrLevelD, ref arrLevelE, ref arrLevelF, intParasInDoc, ref arrExpectedTypes, arrExpectedPara, arrKeepsTogether, ref arrParaType, ref arrParaFlags);
            }
            catch (Exception x4)
            {
                blnHitError = true;
                logger.Log(LogSeverity.UserMessage, x4);
            }

            oLogic.GetHeadingLevels(intParasInDoc, ref arrParaType, arrExpectedPara, arrGoodHeader, arrLevelB, arrStringValues, ref arrHeadings);

            int intBoxCount = 0;
            try
            {
                oLogic.GetBoxes(intParasInDoc, ref arrInBorder, arrBorderShaded, arrParaType, arrGraphicsTrack, ref intBoxCount);
            }
            catch (Exception x5)
            {
                blnHitError = true;
                logger.Log(LogSeverity.UserMessage, x5);
            }

            int[,] arrPreviousNonBlank = oLogic.intPreviousNonBlank(arrParaType, intParasInDoc);
            try
            {
                oLogic.GetBullets(intParasInDoc, ref arrParaType, arrPreviousNonBlank, ref arrExpectedPara, arrInBorder);
            }
            catch (Exception x6)
            {
                blnHitError = true;
                logger.Log(LogSeverity.UserMessage, x6);
            }

            // get names to use in case tests
            string strNamesList = string.Empty;
            object oStartCaps = Missing.Value;
            object oEndCaps = Missing.Value;
            Capitals oCaps = new Capitals(document.Range(ref oStartCaps, ref oEndCaps).Text);
            int intTestNumber = 19;
            int intTestOption = 1;
            object oStartTest = Missing.Value;
            object oEndTest = Missing.Value;
            Test oTest = new Test(intTestNumber, intTestOption, document.Range(ref oStartTest, ref oEndTest).Text);
            int[] arrLocalTypes = oTest.TransformToLocal(arrParaType);
            string[,] arrNameStrings = new string[1, 1];
            int[,] arrNameCounts = new int[1, 1];
            strNamesList = oCaps.GetInitialList(ref arrNameStrings, ref arrNameCounts, arrLocalTypes, string.Empty, string.Empty, arrParagraphStrings, true);

            bool[] arrStartsWithLabel = new bool[intParasInDoc + 1];
            int intParaCounter = 0;

            try
            {
                WordDictionary oDictionary = new WordDictionary();
                string strDictionaryPath = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
                try
                {
                    strDictionaryPath = Path.Combine(strDictionaryPath, ResourceStrings.GetString(1446254309));
                    strDictionaryPath = Path.Combine(strDictionaryPath, ResourceStrings.GetString(1446254326));
                    oDictionary.DictionaryFile = strDictionaryPath;
                    oDictionary.Initialize();
                }
                catch (Exception x7)
                {
                    blnHitError = true;
                    logger.Log(LogSeverity.UserMessage, x7);
                }

                if (UpdateForm != null)
                {
                    UpdateForm(0, intParasInDoc, 50, 0);
                }

                foreach (Word.Paragraph oPara in document.Paragraphs)
                {
                    try
                    {
                        intParaCounter++;
                        if (UpdateForm != null)
                        {
                            UpdateForm(1, 0, 0, 0);
                        }

                        int n = intParaCounter;
                        int intCaseInfo = 0;
                        bool blnReferenceLike = false;
                        int intCaseCount = 0;
                        GatherMethods oCaseGather;
                        TextAdjuster oCheckAdjuster;
                        Regex oRegex;

                        if (arrParaType[n] == 14 | arrParaType[n] == 12)
                        {
                            Word.Range oRng = oPara.Range;
                            if (arrParaType[n] != 12)
                            {
                                arrKeepsTogether[n, 3] = (int)oPara.LeftIndent;
                            }

                            int intColourIndex = (int)oRng.Font.ColorIndex;
                            if (intColourIndex > 32000)
                            {
                                intColourIndex = 32000;
                            }
                            else
                            {
                                if (intColourIndex == 0)
                                {
                                    intColourIndex = 1;
                                }
                            }

                            if (arrExpectedTypes[n] != 12)
                            {
                                oCaseGather = new GatherMethods();
                                string strRangeText = oRng.Text;
                                intCaseInfo = oCaseGather.SimpleHeadingCaseInfo(arrParaType, n, strRangeText, ref intCaseCount, ref arrParaFlags, strNamesList, ref blnReferenceLike, oDictionary, string.Empty);
                            }

                            if (blnReferenceLike)
                            {
                                arrSignsOfReference[n] = 2;
                            }

                            if (blnReferenceLike)
                            {
                                if (intReferenceStart == 0)
                                {
                                    if (n > 100)
                                    {
                                        for (int j = 1; j <= 10; j++)
                                        {
                                            if (arrSignsOfReference[n - j] > 0)
                                            {
                                                intReferenceStart = n;
                                            }
                                        }
                                    }
                                }
                            }

                            arrExpectedPara[n, 19] = intCaseCount;
                            arrExpectedPara[n, 6] = intCaseInfo;
                            arrKeepsTogether[n, 12] = intColourIndex;
                        }
                        else
                        {
                            bool blnCheck = false;
                            if (arrParaType[n] == 10 | arrParaType[n] == 23)
                            {
                                blnCheck = true;
                            }
                            else
                            {
                                if (arrParaType[n] == 4)
                                {
                                    oCheckAdjuster = new TextAdjuster(arrParagraphStrings[n].Substring(0, 1));
                                    if (!oCheckAdjuster.IsNumeric())
                                    {
                                        blnCheck = true;
                                    }
                                }
                                else
                                {
                                    if (arrParaType[n] == 6)
                                    {
                                        oCheckAdjuster = new TextAdjuster(arrParagraphStrings[n].Substring(0, 1));
                                        if (!oCheckAdjuster.IsCharacterLowercase(0))
                                        {
                                            blnCheck = true;
                                        }
                                    }
                                }
                            }

                            if (blnCheck)
                            {
                                if (arrParaType[n] == 6)
                                {
                                    oCaseGather = new GatherMethods();
                                    intCaseInfo = oCaseGather.SimpleHeadingCaseInfo(arrParaType, n, arrParagraphStrings[n], ref intCaseCount, ref arrParaFlags, strNamesList, ref blnReferenceLike, oDictionary, string.Empty);
                                    if (blnReferenceLike)
                                    {
                                        if (intCaseInfo == 7 | intCaseInfo == 10 | intCaseInfo == 6 | intCaseInfo == 9 | intCaseInfo == 5)
                                        {
                                            arrSignsOfReference[n] = 2;
                                        }
                                    }
                                }
                                else
                                {
                                    oRegex = new Regex(ResourceStrings.GetString(1446254284));
                                    arrSignsOfReference[n] = oRegex.Matches(arrParagraphStrings[n]).Count;
                                }
                            }
                        }

                        // reference section tracking
                        if (intReferenceStart > 0)
                        {
                            bool blnInReferences = false;
                            bool blnFoundStart = false;
                            if (n > intReferenceStart)
                            {
                                if (n < intReferenceStart + 300)
                                {
                                    if (intNonReferenceCount <= 8)
                                    {
                                        blnInReferences = true;
                                    }
                                }
                            }

                            if (!blnInReferences)
                            {
                                if (arrParaType[n] == 10 | arrParaType[n] == 23 | arrParaType[n] == 28 | arrParaType[n] == 14 | arrParaType[n] == 4 | arrParaType[n] == 6)
                                {
                                    int intGapCount = 0;
                                    for (int j = n - 1; j > 0; j--)
                                    {
                                        if (arrParaType[j] == 26)
                                        {
                                            blnFoundStart = true;
                                            break;
                                        }

                                        if (arrParaType[j] != 24)
                                        {
                                            if (!(arrParaType[n] == 28 | arrParaType[j] == 26 | arrParaType[j] == 17 | arrParaType[j] == 33 | arrParaType[j] == 16 | arrSignsOfReference[j] > 0))
                                            {
                                                if (j < n - 100)
                                                {
                                                    break;
                                                }
                                                intGapCount++;
                                            }
                                        }

                                        if (intGapCount > 8)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            if (blnInReferences | blnFoundStart)
                            {
                                bool blnCount = true;
                                if (arrParaType[n] == 23)
                                {
                                    blnCount = false;
                                }
                                else if (arrParaType[n] == 28)
                                {
                                    blnCount = false;
                                }
                                else if (arrParaType[n] == 14)
                                {
                                    blnCount = false;
                                }
                                else if (arrParaType[n] == 10)
                                {
                                    if (arrExpectedPara[n, 10] == 0)
                                    {
                                        blnCount = false;
                                    }
                                    else if (arrExpectedPara[n, 10] == 32)
                                    {
                                        blnCount = false;
                                    }
                                }

                                if (!blnCount)
                                {
                                    if (arrSignsOfReference[n] == 0)
                                    {
                                        Word.Range oRefRange = oPara.Range;
                                        string strRefText = oRefRange.Text;
                                        oRegex = new Regex(ResourceStrings.GetString(1446254284));
                                        arrSignsOfReference[n] = oRegex.Matches(strRefText).Count;
                                    }

                                    if (arrSignsOfReference[n] > 1)
                                    {
                                        if (arrParagraphStrings[n].Length < 320)
                                        {
                                            arrParaType[n] = 24;
                                            arrExpectedTypes[n] = 24;
                                        }
                                        else
                                        {
                                            if (arrSignsOfReference[n] > 3)
                                            {
                                                arrParaType[n] = 24;
                                                arrExpectedTypes[n] = 24;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (arrSignsOfReference[n] == 0)
                                        {
                                            intNonReferenceCount++;
                                        }
                                    }
                                }
                                else
                                {
                                    if (blnInReferences)
                                    {
                                        if (!(arrParaType[n] == 24 | arrParaType[n] == 28 | arrParaType[n] == 26 | arrParaType[n] == 17 | arrParaType[n] == 33 | arrParaType[n] == 16))
                                        {
                                            intNonReferenceCount++;
                                        }
                                    }
                                }
                            }
                        }

                        // paragraphs that start with a label word
                        if (arrParaType[n] == 10 | arrParaType[n] == 23 | arrParaType[n] == 14)
                        {
                            if (arrWordsInEachPara[n] >= 6)
                            {
                                if (arrExpectedPara[n, 10] == 32 | arrExpectedPara[n, 10] == 0)
                                {
                                    if (arrExpectedPara[n, 14] == 2)
                                    {
                                        string strParaText = oPara.Range.Text;
                                        string[] arrPattern = new string[7];
                                        arrPattern[0] = ResourceStrings.GetString(1446259548);
                                        arrPattern[1] = strLabelWords;
                                        arrPattern[2] = ResourceStrings.GetString(1446259621);
                                        arrPattern[3] = strLabelWords;
                                        arrPattern[4] = ResourceStrings.GetString(1446259649);
                                        arrPattern[5] = strLabelWords;
                                        arrPattern[6] = ResourceStrings.GetString(1446259239);
                                        oRegex = new Regex(string.Concat(arrPattern), RegexOptions.IgnoreCase);
                                        foreach (Match oMatch in oRegex.Matches(strParaText))
                                        {
                                            if (oMatch.Index < 3)
                                            {
                                                arrStartsWithLabel[n] = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception x8)
                    {
                        blnHitError = true;
                        logger.Log(LogSeverity.UserMessage, x8);
                    }
                }
            }
            catch (Exception x9)
            {
                blnHitError = true;
                logger.Log(LogSeverity.Error, x9);
            }

            if (Properties.Settings.Default.MultiDoc)
            {
                strOutput = BuildDebugHeader(new int[] {
                    1446259267, 1446259365, 1446259334, 1446259435, 1446252590, 1446259407, 1446258989,
                    1446258958, 1446259059, 1446259029, 1446259133, 1446259099, 1446254093, 1446254186 });
                sb = new StringBuilder();
                for (int j = 0; j < arrKeepsTogether.GetLength(0); j++)
                {
                    sb.Append(string.Concat(System.Convert.ToString(arrExpectedPara[j, 19]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrExpectedPara[j, 6]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrKeepsTogether[j, 12]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrKeepsTogether[j, 3]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrSignsOfReference[j]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrStartsWithLabel[j]), strDelimiter));
                    if (j < 8 & j > 0)
                    {
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelA[j - 1]), strDelimiter));
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelB[j - 1]), strDelimiter));
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelC[j - 1]), strDelimiter));
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelD[j - 1]), strDelimiter));
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelE[j - 1]), strDelimiter));
                        sb.Append(string.Concat(System.Convert.ToString(arrLevelF[j - 1]), strDelimiter));
                    }
                    else
                    {
                        sb.Append(ResourceStrings.GetString(1446259137));
                    }
                    sb.Append(string.Concat(System.Convert.ToString(arrExpectedTypes[j]), strDelimiter));
                    sb.Append(string.Concat(System.Convert.ToString(arrParaType[j]), strDelimiter));
                    sb.Append('\r');
                }
                strOutput += sb.ToString();
                using (StreamWriter writer = new StreamWriter(ResourceStrings.GetString(1446259150)))
                {
                    writer.Write(strOutput);
                }
            }

            int intTables = intTableCount;
            int[,] arrQuickTables = new int[intTables + 1, 23];
            GatherMethods oSort = new GatherMethods();
            oSort.QuickTables(ref arrExpectedTypes, ref arrParaType, intParasInDoc, intTables, ref arrQuickTables, arrKeepsTogether, arrExpectedPara, arrWordsInEachPara, arrStrHCheck);
            arrPreviousNonBlank = oLogic.intPreviousNonBlank(arrParaType, intParasInDoc);

            int intInsertCount = 0;
            int[] arrInsertStart = new int[intParasInDoc + 1];
            int[,] arrInsertRange = new int[intParasInDoc + 1, 3];
            bool[,] arrInsertFlags = new bool[intParasInDoc + 1, 3];
            bool blnInsertFound = false;
            oSort.InsertCheck(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrKeepsTogether, arrExpectedPara, arrInBorder, arrGraphicsTrack, arrPreviousNonBlank, arrStringValues, arrWordsInEachPara, arrStartsWithLabel, arrStrHCheck, arrFormFeedPosition, arrLastWordFromSplit, arrFirstWordFromSplit, ref arrInsertStart, ref arrInsertRange, ref arrInsertFlags, ref intInsertCount, ref blnInsertFound);

            int[] arrHeaderLevels = new int[intParasInDoc + 1];
            try
            {
                oSort.HeaderSort(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrKeepsTogether, arrExpectedPara, arrParaFlags, arrLevelA, arrTableMaxColumn, arrBlnNumericCell, arrQuickTables, intHeadingLevels, arrStringValues, ref arrHeaderInfo, arrTableMaxRow, arrTableStart, arrLevelF, arrLevelE, arrLevelB, ref intNoOfHeadings, arrLevelC, ref arrHeaderLevels);
                oSort.NumberedList(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrKeepsTogether, arrExpectedPara, arrStringValues, arrWordsInEachPara, arrHeaderLevels, ref arrHeaderInfo, intNoOfHeadings);
                oSort.Headers2(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrKeepsTogether, arrExpectedPara, arrStringValues, arrWordsInEachPara, arrHeaderLevels, ref arrHeaderInfo, intNoOfHeadings, arrStrHCheck, arrFirstWordFromSplit, arrLevelE, arrParaFlags, arrLevelA, intHeadingLevels);
                oSort.Inserts2(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrKeepsTogether, arrExpectedPara, arrStringValues, ref arrInsertFlags, intInsertCount, arrInsertRange, arrInsertStart, arrInBorder, arrWordsInEachPara, arrPreviousNonBlank, arrFormFeedPosition, arrFirstWordFromSplit, arrStartsWithLabel, arrStrHCheck, arrLastWordFromSplit, arrTableMaxColumn, arrTableMaxRow, arrSignsOfReference, blnInsertFound);
                oSort.NumberingCheck(ref arrParaType, ref arrExpectedTypes, intParasInDoc, arrExpectedPara, arrFirstWordFromSplit, arrStrHCheck, arrExpectedPara, arrWordsInEachPara);
                oSort.ReferenceCheck(ref arrParaType, ref arrExpectedTypes, intParasInDoc, arrExpectedPara, arrSignsOfReference);
                oSort.HeadersInARow(ref arrParaType, ref arrExpectedTypes, intParasInDoc, arrExpectedPara, arrFirstWordFromSplit);
                oSort.NumberedHeadings(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrExpectedPara, arrWordsInEachPara);
                oSort.TableSort(ref arrExpectedTypes, ref arrParaType, intParasInDoc, arrExpectedPara, arrLastWordFromSplit, arrStrUcaseFirstWord, arrHasFormFeed, arrPreviousNonBlank, arrBlnNumericCell, arrInBorder);

                if (oPrefs.blnIgnoreReferences)
                {
                    object oDocStart = Missing.Value;
                    object oDocEnd = Missing.Value;
                    Word.Range oDocRange = document.Range(ref oDocStart, ref oDocEnd);
                    if (!useSelectionText)
                    {
                        DocumentText = oDocRange.Text;
                    }
                    else
                    {
                        DocumentText = WordApp.Selection.Text;
                    }

                    GatherFromString oRefs = new GatherFromString(DocumentText);
                    oRefs.arrExpectedPara = arrExpectedTypes;
                    oRefs.arrDocumentParas = arrParagraphStrings;
                    oRefs.arrSignsOfReference = arrSignsOfReference;
                    oRefs.MakeDocArryToRemoveReferencesList();
                    oRefs.RemoveRefsFromText();
                    DelimitedTextOfRefs = oRefs.DelimitedTextToRemove;
                }
            }
            catch (Exception x10)
            {
                blnHitError = true;
                logger.Log(LogSeverity.UserMessage, x10);
            }

            if (Properties.Settings.Default.MultiDoc)
            {
                strOutput = BuildDebugHeader(new int[] {
                    1446258716, 1446258754, 1446258858, 1446258834, 1446258929, 1446258896, 1446260525, 1446260505,
                    1446260549, 1446260657, 1446260637, 1446260682, 1446260279, 1446260324, 1446260305, 1446260414,
                    1446260380, 1446260474, 1446260441, 1446260024, 1446259991, 1446260086, 1446254093, 1446254186 });
                sb = new StringBuilder();
                for (int j = 0; j < arrKeepsTogether.GetLength(0); j++)
                {
                    object[] arrRow = new object[] {
                        arrInsertStart[j], arrInsertRange[j, 1], arrInsertRange[j, 2], arrInsertFlags[j, 1], arrInsertFlags[j, 2],
                        arrHeaderLevels[j], arrHeaderInfo[j, 0], arrHeaderInfo[j, 1], arrHeaderInfo[j, 5], arrHeaderInfo[j, 9],
                        arrHeaderInfo[j, 12], arrHeaderInfo[j, 13], arrHeaderInfo[j, 15], arrHeaderInfo[j, 19], arrHeaderInfo[j, 20] };
                    foreach (object oValue in arrRow)
                    {
                        sb.Append(System.Convert.ToString(oValue) + '|');
                    }

                    if (j <= arrQuickTables.GetUpperBound(0) & j > 0)
                    {
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 3]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 4]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 13]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 19]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 20]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 21]) + '|');
                        sb.Append(System.Convert.ToString(arrQuickTables[j, 22]) + '|');
                    }
                    else
                    {
                        sb.Append(ResourceStrings.GetString(1446260053));
                    }
                    sb.Append(System.Convert.ToString(arrExpectedTypes[j]) + '|');
                    sb.Append(System.Convert.ToString(arrParaType[j]) + '|');
                    sb.Append('\r');
                }
                strOutput += sb.ToString();
                using (StreamWriter writer = new StreamWriter(ResourceStrings.GetString(1446260131)))
                {
                    writer.Write(strOutput);
                }
            }

            if (Properties.Settings.Default.MultiDoc)
            {
                sb = new StringBuilder();
                string strParaOutput = ResourceStrings.GetString(1446260209);
                string strLineEnd = ResourceStrings.GetString(1446259769);
                strParaOutput = string.Concat(strParaOutput, document.Path, document.Name, strLineEnd);
                for (int j = 1; j <= arrExpectedTypes.GetUpperBound(0); j++)
                {
                    if (j <= arrParagraphStrings.GetUpperBound(0))
                    {
                        if (arrParagraphStrings[j] == null)
                        {
                            arrParagraphStrings[j] = string.Empty;
                        }
                        else
                        {
                            TextAdjuster oCleaner = new TextAdjuster(arrParagraphStrings[j]);
                            arrParagraphStrings[j] = oCleaner.CleanUpParaText();
                        }
                        sb.Append(string.Concat(new object[] { document.Name, strDelimiter, j, strDelimiter, arrExpectedTypes[j], strDelimiter, arrParagraphStrings[j], strLineEnd }));
                    }
                }
                strParaOutput += sb.ToString();
                using (StreamWriter writer = new StreamWriter(ResourceStrings.GetString(1446259714)))
                {
                    writer.Write(strParaOutput);
                }
            }

            arrStrFirstWordsSplit = arrFirstWordFromSplit;
            arrWordsInEachParaFromSplit = arrWordsInEachPara;
            strNamesInThisDoc = strNamesList;
            arrStrUcaseFirstWordsSplit = arrStrUcaseFirstWord;
            arrExpectedParaTypes = arrExpectedTypes;
        }

        private string BuildDebugHeader(int[] arrHeaderIds)
        {
            string strHeader = string.Empty;
            foreach (int intId in arrHeaderIds)
            {
                strHeader = string.Concat(strHeader, ResourceStrings.GetString(intId), document.Name, ResourceStrings.GetString(1446256035));
            }
            strHeader += ResourceStrings.GetString(1446254150);
            return strHeader;
        }

        private void subDumpLog(MemoryLogger oLogger)
        {
            string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string strFolder = Path.Combine(strAppData, ResourceStrings.GetString(1446252349));
            string strFile = Path.Combine(strFolder, ResourceStrings.GetString(1446259790));
            FileLogger oFileLogger = new FileLogger(strFile);
            oLogger.TransferTo(oFileLogger);
        }

        private int GetFontsToTest()
        {
            object oStart = Missing.Value;
            object oEnd = Missing.Value;
            Word.Range oRng = document.Range(ref oStart, ref oEnd);
            object oMissing = Type.Missing;
            bool blnAllCaps = false;
            bool blnSmallCaps = false;
            bool blnUnderline = false;
            oRng.Find.ClearFormatting();
            oRng.Find.Font.AllCaps = 1;
            int intFontsToTest = 0;
            try
            {
                if (oRng.Find.Execute(ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing))
                {
                    blnAllCaps = true;
                }

                object oStart2 = Missing.Value;
                object oEnd2 = Missing.Value;
                oRng = document.Range(ref oStart2, ref oEnd2);
                oRng.Find.ClearFormatting();
                oRng.Find.Font.SmallCaps = 1;
                if (oRng.Find.Execute(ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing))
                {
                    blnSmallCaps = true;
                }

                object oStart3 = Missing.Value;
                object oEnd3 = Missing.Value;
                oRng = document.Range(ref oStart3, ref oEnd3);
                oRng.Find.ClearFormatting();
                oRng.Find.Font.Underline = Word.WdUnderline.wdUnderlineNone;
                if (oRng.Find.Execute(ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing))
                {
                    blnUnderline = true;
                }
            }
            catch (Exception)
            {
                blnUnderline = true;
                blnSmallCaps = true;
                blnAllCaps = true;
            }

            if (blnUnderline)
            {
                if (blnSmallCaps)
                {
                    if (blnAllCaps) { intFontsToTest = 2; } else { intFontsToTest = 4; }
                }
                else
                {
                    if (blnAllCaps) { intFontsToTest = 3; } else { intFontsToTest = 6; }
                }
            }
            else
            {
                if (blnSmallCaps)
                {
                    if (blnAllCaps) { intFontsToTest = 5; } else { intFontsToTest = 8; }
                }
                else
                {
                    if (blnAllCaps) { intFontsToTest = 7; } else { intFontsToTest = 1; }
                }
            }
            return intFontsToTest;
        }

        public int[] CreateArrayGraphicsRanges()
        {
            string strDelimiter = ResourceStrings.GetString(1446256035);
            string strLabelWordsDelimited = strDelimiter + ResourceStrings.GetString(1446255920).ToUpper() + strDelimiter;
            int intInlineCount = document.InlineShapes.Count;
            int intShapeCount = document.Shapes.Count;
            int intTotal = intInlineCount + intShapeCount;
            int intFound = 0;
            int[] arrPositions = new int[intTotal + 1];
            bool blnLabelled;
            string strAltText;
            string[] arrWords;
            int intMaxWord;

            if (intInlineCount > 0)
            {
                foreach (Word.InlineShape oInline in document.InlineShapes)
                {
                    try
                    {
                        if (oInline.Range.Revisions.Count == 0)
                        {
                            blnLabelled = false;
                            if (oInline.Type.Equals(Office.MsoShapeType.msoTextBox))
                            {
                                strAltText = oInline.AlternativeText.Trim();
                                strAltText = strAltText.Replace(ResourceStrings.GetString(1446259874), string.Empty);
                                if (!string.IsNullOrEmpty(strAltText))
                                {
                                    strAltText = strAltText.ToUpper();
                                    arrWords = strAltText.Split(new char[] { ' ' });
                                    intMaxWord = 3;
                                    if (!(arrWords.GetLength(0) > 3))
                                    {
                                        intMaxWord = arrWords.GetLength(0);
                                    }
                                    for (int k = 0; k <= intMaxWord; k++)
                                    {
                                        if (!string.IsNullOrEmpty(arrWords[k]))
                                        {
                                            if (strLabelWordsDelimited.IndexOf(strDelimiter + arrWords[k] + strDelimiter) > -1)
                                            {
                                                blnLabelled = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (!blnLabelled)
                            {
                                intFound++;
                                if (intFound <= arrPositions.GetLength(0))
                                {
                                    arrPositions[intFound] = oInline.Range.Start;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            object oStart = Missing.Value;
            object oEnd = Missing.Value;
            Word.Range oAnchor = document.Range(ref oStart, ref oEnd);
            if (intShapeCount > 0)
            {
                int intShapeIndex = 0;
                try
                {
                    foreach (Word.Shape oShape in document.Shapes)
                    {
                        try
                        {
                            intShapeIndex++;
                            oAnchor = oShape.Anchor;
                            blnLabelled = false;
                            try
                            {
                                if (!oShape.TextFrame.HasText.Equals(0))
                                {
                                    strAltText = oShape.AlternativeText.Trim();
                                    strAltText = strAltText.Replace(ResourceStrings.GetString(1446259874), string.Empty);
                                    if (!string.IsNullOrEmpty(strAltText))
                                    {
                                        strAltText = strAltText.ToUpper();
                                        arrWords = strAltText.Split(new char[] { ' ' });
                                        intMaxWord = 3;
                                        if (!(arrWords.GetLength(0) > 3))
                                        {
                                            intMaxWord = arrWords.GetUpperBound(0);
                                        }
                                        for (int k = 0; k <= intMaxWord; k++)
                                        {
                                            if (!string.IsNullOrEmpty(arrWords[k]))
                                            {
                                                if (strLabelWordsDelimited.IndexOf(strDelimiter + arrWords[k] + strDelimiter) > -1)
                                                {
                                                    blnLabelled = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (blnLabelled)
                            {
                                foreach (Word.InlineShape oInline in oShape.TextFrame.TextRange.InlineShapes)
                                {
                                    if (!oInline.Type.Equals(Office.MsoShapeType.msoTextBox))
                                    {
                                        blnLabelled = false;
                                    }
                                }
                            }

                            if (!blnLabelled)
                            {
                                if (oAnchor.Revisions.Count == 0)
                                {
                                    intFound++;
                                    if (intFound <= arrPositions.GetLength(0))
                                    {
                                        arrPositions[intFound] = oAnchor.Start;
                                    }
                                }
                            }
                        }
                        catch (COMException)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            Array.Sort<int>(arrPositions);
            return arrPositions;
        }

        public bool GetFontData(Word.Range rngCurrent, int lngLocateFirstChar, int fnLngFontsToTest, int lngWordsPerParaA, int fnBytInTable, ref int intRangeWordCount, ref int fnBytFontSizePara, ref int fnBytFontBoldpara, ref int fnBytFontItalicspara, ref int fnBytFontUnderlinepara, ref int fnBytFontAllCapspara, ref int fnBytFontSmallCapspara, bool blnCertainlyNotSplit, ref int lngSingleStyleForParagraph)
        {
            int[,] arrFormats = new int[5, 2];
            Word.Font oFont = new Word.FontClass();
            bool blnTestSecond = true;

            for (int intPass = 0; intPass < 2; intPass++)
            {
                if (intPass == 0)
                {
                    if (lngLocateFirstChar > 0)
                    {
                        try
                        {
                            oFont = rngCurrent.Characters.Item(lngLocateFirstChar).Font;
                        }
                        catch (COMException)
                        {
                            oFont = rngCurrent.Characters.First.Font;
                        }
                    }
                    else
                    {
                        oFont = rngCurrent.Characters.First.Font;
                    }
                }
                else
                {
                    if (lngWordsPerParaA > 1 & fnBytInTable == 0)
                    {
                        intRangeWordCount = rngCurrent.Words.Count;
                        int intOffset = 0;
                        if (intRangeWordCount > 5)
                        {
                            intOffset = 2;
                        }
                        else
                        {
                            intOffset = 1;
                        }
                        if (blnTestSecond)
                        {
                            oFont = rngCurrent.Words.Item(intRangeWordCount - intOffset).Font;
                        }
                    }
                    else
                    {
                        blnTestSecond = false;
                        for (int k = 0; k < 5; k++)
                        {
                            arrFormats[k, 1] = arrFormats[k, 0];
                        }
                    }
                }

                if (blnTestSecond)
                {
                    arrFormats[0, intPass] = oFont.Bold;
                    arrFormats[1, intPass] = oFont.Italic;
                    switch (fnLngFontsToTest)
                    {
                        case 2:
                            arrFormats[2, intPass] = (int)oFont.Underline;
                            arrFormats[3, intPass] = oFont.AllCaps;
                            arrFormats[4, intPass] = oFont.SmallCaps;
                            break;
                        case 1:
                            break;
                        case 3:
                            arrFormats[2, intPass] = (int)oFont.Underline;
                            arrFormats[3, intPass] = oFont.AllCaps;
                            arrFormats[4, intPass] = 0;
                            break;
                        case 4:
                            arrFormats[2, intPass] = (int)oFont.Underline;
                            arrFormats[4, intPass] = oFont.SmallCaps;
                            arrFormats[3, intPass] = 0;
                            break;
                        case 5:
                            arrFormats[3, intPass] = oFont.AllCaps;
                            arrFormats[4, intPass] = oFont.SmallCaps;
                            arrFormats[2, intPass] = 0;
                            break;
                        case 6:
                            arrFormats[2, intPass] = (int)oFont.Underline;
                            arrFormats[3, intPass] = 0;
                            arrFormats[4, intPass] = 0;
                            break;
                        case 7:
                            arrFormats[2, intPass] = 0;
                            arrFormats[3, intPass] = oFont.AllCaps;
                            arrFormats[4, intPass] = 0;
                            break;
                        case 8:
                            arrFormats[2, intPass] = 0;
                            arrFormats[3, intPass] = 0;
                            arrFormats[4, intPass] = oFont.SmallCaps;
                            break;
                        default:
                            arrFormats[2, intPass] = (int)oFont.Underline;
                            arrFormats[3, intPass] = oFont.AllCaps;
                            arrFormats[4, intPass] = oFont.SmallCaps;
                            break;
                    }

                    for (int k = 0; k < 5; k++)
                    {
                        if (arrFormats[k, intPass] == -1)
                        {
                            arrFormats[k, intPass] = 1;
                        }
                        else
                        {
                            if (arrFormats[k, intPass] > 99999)
                            {
                                arrFormats[k, intPass] = 0;
                            }
                        }
                    }

                    if (intPass == 0)
                    {
                        if (arrFormats[0, intPass] + arrFormats[1, intPass] + arrFormats[2, intPass] + arrFormats[3, intPass] + arrFormats[4, intPass] == 0)
                        {
                            blnTestSecond = false;
                        }
                    }
                }
            }

            lngSingleStyleForParagraph = 1;
            for (int k = 0; k < 5; k++)
            {
                if (arrFormats[k, 0] != arrFormats[k, 1])
                {
                    lngSingleStyleForParagraph = 0;
                    break;
                }
            }

            fnBytFontBoldpara = arrFormats[0, 0];
            fnBytFontItalicspara = arrFormats[1, 0];
            fnBytFontUnderlinepara = arrFormats[2, 0];
            fnBytFontAllCapspara = arrFormats[3, 0];
            fnBytFontSmallCapspara = arrFormats[4, 0];

            int intSize = (int)oFont.Size;
            if (intSize < 100)
            {
                fnBytFontSizePara = intSize;
            }
            else
            {
                fnBytFontSizePara = 0;
            }

            if (blnCertainlyNotSplit)
            {
                if (lngSingleStyleForParagraph == 0)
                {
                    lngSingleStyleForParagraph = 1;
                }
            }

            if (lngSingleStyleForParagraph == 0)
            {
                if (intRangeWordCount > 80)
                {
                    oFont = rngCurrent.Words.Item(80).Font;
                    arrFormats[0, 1] = oFont.Bold;
                    arrFormats[1, 1] = oFont.Italic;
                    arrFormats[2, 1] = (int)oFont.Underline;
                    arrFormats[3, 1] = oFont.AllCaps;
                    arrFormats[4, 1] = oFont.SmallCaps;
                    lngSingleStyleForParagraph = 1;
                    for (int k = 0; k < 5; k++)
                    {
                        if (arrFormats[k, 0] != arrFormats[k, 1])
                        {
                            lngSingleStyleForParagraph = 0;
                            break;
                        }
                    }
                }
            }

            return lngSingleStyleForParagraph == 0;
        }

        #endregion

        #region Test specific gather methods

        public void getDocumentInfoCheckHeadingCaps(int FunctionChooser, string strNamesInThisDoc, int iWordVer)
        {
            bool blnTables = false;
            if (FunctionChooser == 26)
            {
                blnTables = true;
            }

            Test oTest = new Test(FunctionChooser, 1, string.Empty);
            int[] arrLocal = oTest.TransformToLocal(arrExpectedParaTypes);
            arrExpectedParaTransformedToLocal = arrLocal;
            int intParas = arrLocal.Length - 2;
            arrTableNoAndHeading = new int[intParas + 1, 8];
            arrOutsideBorder = new bool[intParas + 1];

            int intMaxHeading = 0;
            for (int j = 0; j <= arrLocal.GetUpperBound(0); j++)
            {
                if (arrLocal[j] > 99)
                {
                    if (arrLocal[j] < 1000)
                    {
                        if (arrLocal[j] > intMaxHeading)
                        {
                            intMaxHeading = arrLocal[j];
                        }
                    }
                }
            }

            int intRowColumn = 4;
            int intCellColumn = 5;
            arrStringFontName = new string[intParas + 1];
            arrParagraphStrings = new string[intParas + 1];
            int intTableNo = 0;
            bool blnEndOfRow = false;
            int intTableStart = 0;
            int p = 0;

            if (UpdateForm != null)
            {
                UpdateForm(0, intParas, 25, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                p++;
                if (UpdateForm != null)
                {
                    UpdateForm(1, 0, 0, 0);
                }

                Word.Range oRng;
                if (blnTables)
                {
                    oRng = oPara.Range;
                    if (oRng.Tables.Count > 0)
                    {
                        if (!blnEndOfRow)
                        {
                            arrParagraphStrings[p] = oRng.Text;
                            arrStringFontName[p] = oRng.Font.Name.ToString();
                            try
                            {
                                if (oRng.Cells.Count > 0)
                                {
                                    arrTableNoAndHeading[p, intRowColumn] = oRng.Cells.Item(1).RowIndex;
                                    arrTableNoAndHeading[p, intCellColumn] = oRng.Cells.Item(1).ColumnIndex;
                                }
                            }
                            catch (Exception)
                            {
                                arrTableNoAndHeading[p, intRowColumn] = 0;
                                arrTableNoAndHeading[p, intCellColumn] = 0;
                            }

                            bool blnNewTable = false;
                            if (!(arrTableNoAndHeading[p, intRowColumn] > 1))
                            {
                                if (!(arrTableNoAndHeading[p, intCellColumn] > 1))
                                {
                                    if (arrTableNoAndHeading[p - 1, 1] == 0)
                                    {
                                        if (!arrOutsideBorder[p - 1])
                                        {
                                            blnNewTable = true;
                                            intTableStart = p;
                                        }
                                    }
                                }
                            }

                            if (blnNewTable)
                            {
                                intTableNo++;
                            }
                            arrTableNoAndHeading[p, 1] = intTableNo;

                            object oCollapseDirection = Word.WdCollapseDirection.wdCollapseEnd;
                            oRng.Collapse(ref oCollapseDirection);
                            if (oRng.IsEndOfRowMark)
                            {
                                blnEndOfRow = true;
                            }
                            arrTableNoAndHeading[p, 6] = intTableStart;
                        }
                        else
                        {
                            arrOutsideBorder[p] = true;
                            blnEndOfRow = false;
                        }
                    }
                    else
                    {
                        blnEndOfRow = false;
                        arrTableNoAndHeading[p, 1] = 0;
                    }
                }
                else
                {
                    if (arrLocal[p] >= 100)
                    {
                        if (arrLocal[p] <= intMaxHeading)
                        {
                            oRng = oPara.Range;
                            arrParagraphStrings[p] = oRng.Text;
                            arrStringFontName[p] = oRng.Font.Name.ToString();
                        }
                    }
                }
            }
        }

        public void getDocumentStrings()
        {
            arrParagraphStrings = new string[document.Paragraphs.Count + 1];
            int p = 0;

            if (UpdateForm != null)
            {
                UpdateForm(0, arrParagraphStrings.Length, 25, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                if (UpdateForm != null)
                {
                    UpdateForm(1, 0, 0, 0);
                }
                p++;
                Word.Range oRng = oPara.Range;
                arrParagraphStrings[p] = oRng.Text;
            }
        }

        public void getDocumentInfoBullets(int FunctionChooser)
        {
            GatherMethods oGather = new GatherMethods();
            Test oTest = new Test(FunctionChooser, 1, string.Empty);
            int[] arrLocal = oTest.TransformToLocal(arrExpectedParaTypes);
            int intParas = arrLocal.Length - 2;
            arrLngParaStops = new int[intParas + 1];
            arrLngParaTableCell = new int[intParas + 1];
            arrBlnBoldBullet = new bool[intParas + 1];
            arrParaPunctuationCode = new int[intParas + 1];
            arrLngTypeOfCharacter = new int[intParas + 1];
            arrStrFirstWordsSplit = new string[intParas + 1];
            int p = 0;
            int intCellNo = 0;
            string strCellEnd = System.Convert.ToString(System.Convert.ToChar(13)) + System.Convert.ToString(System.Convert.ToChar(7));

            if (UpdateForm != null)
            {
                UpdateForm(0, intParas, 25, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                p++;
                if (UpdateForm != null)
                {
                    UpdateForm(1, 0, 0, 0);
                }

                Word.Range oRng;
                TextAdjuster oAdjuster;
                string strClean;
                string[] arrWords;
                string strFirstWord;

                if (arrLocal[p] == 7 | arrLocal[p] == 6)
                {
                    oRng = oPara.Range;
                    arrParagraphStrings[p] = oRng.Text;
                    arrLngParaStops[p] = (int)oPara.LeftIndent;
                    if (oRng.Words.First.Font.Bold == -1)
                    {
                        arrBlnBoldBullet[p] = true;
                    }

                    if (oRng.Tables.Count == 0)
                    {
                        arrLngParaTableCell[p] = 0;
                    }
                    else
                    {
                        arrLngParaTableCell[p] = intCellNo;
                        if (oRng.Text.IndexOf(strCellEnd) > -1)
                        {
                            intCellNo++;
                        }
                    }

                    if (FunctionChooser == 21 | FunctionChooser == 22)
                    {
                        arrParaPunctuationCode[p] = GetPunctuationCode(oRng, 0);
                        if (oRng.ListFormat.ListType == Word.WdListType.wdListNoNumbering)
                        {
                            oAdjuster = new TextAdjuster(oPara.Range.Text);
                            strClean = oAdjuster.CleanUpParaText();
                            if (!string.IsNullOrEmpty(strClean))
                            {
                                arrWords = strClean.Split(new char[0]);
                                oAdjuster = new TextAdjuster(strClean);
                                strFirstWord = oAdjuster.getStrFirstWordFromSplit(arrWords);
                                oAdjuster = new TextAdjuster(strFirstWord);
                                strFirstWord = oAdjuster.GetFirstWordLikeRange();
                                arrLngTypeOfCharacter[p] = oGather.fnClassifyListType(strFirstWord);
                            }
                        }
                        else
                        {
                            arrLngTypeOfCharacter[p] = oGather.fnClassifyListType(oPara.Range.ListFormat.ListString);
                        }
                    }
                    else
                    {
                        if (arrLocal[p] == 6)
                        {
                            oAdjuster = new TextAdjuster(oRng.Text);
                            strClean = oAdjuster.CleanUpParaText();
                            if (!string.IsNullOrEmpty(strClean))
                            {
                                arrWords = strClean.Split(new char[0]);
                                oAdjuster = new TextAdjuster(strClean);
                                arrStrFirstWordsSplit[p] = oAdjuster.getStrFirstWordFromSplit(arrWords);
                                arrLngTypeOfCharacter[p] = oGather.fnClassifyListType(oRng.ListFormat.ListString);
                            }
                        }
                        else
                        {
                            if (oRng.ListFormat.ListType == Word.WdListType.wdListNoNumbering)
                            {
                                string strFirstWordReturn = string.Empty;
                                int intWordNo = FindNumberOfFirstWordNumberedList(oRng, ref strFirstWordReturn, 0, false);
                                arrStrFirstWordsSplit[p] = strFirstWordReturn;
                                oAdjuster = new TextAdjuster(oRng.Text);
                                strClean = oAdjuster.CleanUpParaText();
                                if (!string.IsNullOrEmpty(strClean))
                                {
                                    oAdjuster = new TextAdjuster(strClean);
                                    arrWords = strClean.Split(new char[0]);
                                    strFirstWord = oAdjuster.getStrFirstWordFromSplit(arrWords);
                                    oAdjuster = new TextAdjuster(strFirstWord);
                                    strFirstWord = oAdjuster.GetFirstWordLikeRange();
                                    arrLngTypeOfCharacter[p] = oGather.fnClassifyListType(strFirstWord);
                                }
                            }
                            else
                            {
                                oAdjuster = new TextAdjuster(oRng.Text);
                                strClean = oAdjuster.CleanUpParaText();
                                if (!string.IsNullOrEmpty(strClean))
                                {
                                    oAdjuster = new TextAdjuster(strClean);
                                    arrWords = strClean.Split(new char[0]);
                                    arrStrFirstWordsSplit[p] = oAdjuster.getStrFirstWordFromSplit(arrWords);
                                    arrLngTypeOfCharacter[p] = oGather.fnClassifyListType(oRng.ListFormat.ListString);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (arrLngParaTableCell[p - 1] > 0)
                    {
                        oRng = oPara.Range;
                        if (oRng.Text.IndexOf(strCellEnd) > -1)
                        {
                            intCellNo++;
                        }
                    }
                }
            }
        }

        public void getDocumentInfoTables(int FunctionChooser)
        {
            int intParas = arrExpectedParaTypes.Length - 2;
            intNumberOfTablesInDoc = document.Tables.Count;
            arrIntRangeCountWords = new int[intParas + 1];
            arrParaPunctuationCode = new int[intParas + 1];
            arrBlnNumeric = new bool[intParas + 1];
            arrColumnNumber = new int[intParas + 1];
            arrRowNumber = new int[intParas + 1];
            arrPlaceInTable = new int[intParas + 1];
            int p = 0;
            bool blnEndOfRow = false;

            if (UpdateForm != null)
            {
                UpdateForm(0, intParas, 25, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                p++;
                if (UpdateForm != null)
                {
                    UpdateForm(1, 0, 0, 0);
                }

                Word.Range oRng = oPara.Range;
                if (oRng.Tables.Count > 0)
                {
                    if (!blnEndOfRow)
                    {
                        arrPlaceInTable[p] = 1;
                        string strCell = oRng.Text;
                        strCell = strCell.Replace(System.Convert.ToString(System.Convert.ToChar(12)), string.Empty);
                        strCell = strCell.Replace(System.Convert.ToString(System.Convert.ToChar(13)), string.Empty);
                        strCell = strCell.Replace(System.Convert.ToString(System.Convert.ToChar(160)), ResourceStrings.GetString(1446256492));
                        strCell = strCell.Replace(System.Convert.ToString(System.Convert.ToChar(7)), string.Empty);
                        strCell = strCell.Trim();
                        arrParagraphStrings[p] = strCell;

                        if (!string.IsNullOrEmpty(strCell))
                        {
                            TextAdjuster oAdjuster = new TextAdjuster(oRng.Text);
                            string strClean = oAdjuster.CleanUpParaText();
                            if (!string.IsNullOrEmpty(strClean))
                            {
                                string[] arrWords = strClean.Split(new char[0]);
                                oAdjuster = new TextAdjuster(strClean);
                                arrStrFirstWordsSplit[p] = oAdjuster.getStrFirstWordFromSplit(arrWords);
                            }

                            string strNumberTest = string.Copy(strCell);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259890), string.Empty);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259898), string.Empty);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259842), string.Empty);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259850), string.Empty);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259858), string.Empty);
                            strNumberTest = strNumberTest.Replace(ResourceStrings.GetString(1446259867), string.Empty);
                            if (!string.IsNullOrEmpty(strNumberTest))
                            {
                                oAdjuster = new TextAdjuster(strNumberTest);
                                if (!oAdjuster.IsNumeric())
                                {
                                    arrIntRangeCountWords[p] = oRng.Words.Count;
                                    arrParaPunctuationCode[p] = GetPunctuationCode(oRng, arrIntRangeCountWords[p]);
                                    oRng = oPara.Range;
                                }
                                else
                                {
                                    arrBlnNumeric[p] = true;
                                }
                            }
                        }

                        try
                        {
                            arrColumnNumber[p] = oRng.Cells.Item(1).ColumnIndex;
                            arrRowNumber[p] = oRng.Cells.Item(1).RowIndex;
                        }
                        catch (COMException)
                        {
                            arrColumnNumber[p] = 0;
                            arrRowNumber[p] = 0;
                        }

                        object oCollapseDirection = Word.WdCollapseDirection.wdCollapseEnd;
                        oRng.Collapse(ref oCollapseDirection);
                        if (oRng.IsEndOfRowMark)
                        {
                            blnEndOfRow = true;
                        }
                    }
                    else
                    {
                        arrPlaceInTable[p] = 2;
                        blnEndOfRow = false;
                    }
                }
            }
        }

        public void getDocumentInfoTableHeaders()
        {
            int intParas = arrExpectedParaTypes.Length - 2;
            arrColumnNumber = new int[intParas + 1];
            arrRowNumber = new int[intParas + 1];
            arrTrackGraphics = CreateArrayGraphicsRanges();
            arrBlnColouredCell = new bool[intParas + 1];
            arrBorderColour = new bool[intParas + 1];
            arrLngInABorder = new int[intParas + 1];
            arrPlaceInTable = new int[intParas + 1];
            arrLngRangeEnd = new int[intParas + 1];

            if (arrParagraphStrings == null)
            {
                arrParagraphStrings = new string[intParas + 1];
            }
            else
            {
                if (arrParagraphStrings.GetUpperBound(0) < intParas)
                {
                    arrParagraphStrings = new string[intParas + 1];
                }
            }

            int p = 0;
            bool blnEndOfRow = false;

            if (UpdateForm != null)
            {
                UpdateForm(0, intParas, 25, 0);
            }

            foreach (Word.Paragraph oPara in document.Paragraphs)
            {
                p++;
                if (p <= arrParagraphStrings.GetUpperBound(0))
                {
                    if (UpdateForm != null)
                    {
                        UpdateForm(1, 0, 0, 0);
                    }

                    Word.Range oRng = oPara.Range;
                    arrParagraphStrings[p] = oRng.Text;
                    arrLngRangeEnd[p] = oRng.End;

                    if (oRng.Tables.Count > 0)
                    {
                        if (!blnEndOfRow)
                        {
                            arrPlaceInTable[p] = 1;
                            try
                            {
                                arrColumnNumber[p] = oRng.Cells.Item(1).ColumnIndex;
                                arrRowNumber[p] = oRng.Cells.Item(1).RowIndex;
                            }
                            catch (COMException)
                            {
                                arrColumnNumber[p] = 0;
                                arrRowNumber[p] = 0;
                            }

                            object oCollapseDirection = Word.WdCollapseDirection.wdCollapseEnd;
                            oRng.Collapse(ref oCollapseDirection);
                            if (oRng.IsEndOfRowMark)
                            {
                                blnEndOfRow = true;
                                if (arrColumnNumber[p] == 1)
                                {
                                    object oUnit = Word.WdUnits.wdCharacter;
                                    object oCount = -1;
                                    oRng.MoveStart(ref oUnit, ref oCount);
                                    if ((int)oRng.Cells.Shading.BackgroundPatternColorIndex + (int)oRng.Cells.Shading.ForegroundPatternColorIndex + (int)oRng.Cells.Shading.Texture > 0)
                                    {
                                        arrBlnColouredCell[p] = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            arrPlaceInTable[p] = 4;
                            blnEndOfRow = false;
                        }
                    }
                    else
                    {
                        if (oRng.Borders.OutsideLineStyle == Word.WdLineStyle.wdLineStyleSingle)
                        {
                            if (!((int)oRng.Borders.OutsideColorIndex > 0))
                            {
                                arrLngInABorder[p] = 1;
                                if ((int)oRng.Shading.BackgroundPatternColorIndex > 0)
                                {
                                    arrBorderColour[p] = true;
                                }
                            }
                            else
                            {
                                if (oRng.Borders.OutsideColorIndex == Word.WdColorIndex.wdGray50)
                                {
                                    arrLngInABorder[p] = 1;
                                    if ((int)oRng.Shading.BackgroundPatternColorIndex > 0)
                                    {
                                        arrBorderColour[p] = true;
                                    }
                                }
                            }
                        }

                        arrPlaceInTable[p] = 0;
                        if (p > 1)
                        {
                            if (arrPlaceInTable[p - 1] > 0)
                            {
                                if (arrPlaceInTable[p - 2] != 2)
                                {
                                    arrPlaceInTable[p - 2] = 3;
                                }

                                if (arrBlnColouredCell[p - 2])
                                {
                                    for (int k = 1; k <= 6; k++)
                                    {
                                        if (p - k <= 0)
                                        {
                                            break;
                                        }

                                        if (arrExpectedParaTypes[p - k] != 16)
                                        {
                                            if (!(arrExpectedParaTypes[p - k] == 17 & arrPlaceInTable[p - k] >= 1 & arrBlnColouredCell[p - k]))
                                            {
                                                if (arrPlaceInTable[p - k] == 0)
                                                {
                                                    for (int m = p - k + 1; m <= p; m++)
                                                    {
                                                        if (arrPlaceInTable[m] >= 1)
                                                        {
                                                            arrPlaceInTable[m] = 0;
                                                        }
                                                    }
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

        #endregion

        #region Result filtering

        public void FilterResults(int FunctionChooser, ref string[,] arrResultsString, ref int[,] arrResultsCount, int iWordVer)
        {
            int intMaxCount = 0;
            for (int j = 1; j <= arrResultsString.GetUpperBound(0); j++)
            {
                if (arrResultsCount[j, 0] > intMaxCount)
                {
                    intMaxCount = arrResultsCount[j, 0];
                }
            }

            if (intMaxCount > 0)
            {
                string strInToc = ResourceStrings.GetString(1446259939);
                int p = 0;
                bool[] arrInToc = new bool[arrExpectedParaTransformedToLocal.Length];

                if (UpdateForm != null)
                {
                    UpdateForm(0, arrExpectedParaTransformedToLocal.Length, 25, 0);
                }

                foreach (Word.Paragraph oPara in document.Paragraphs)
                {
                    try
                    {
                        p++;
                        if (UpdateForm != null)
                        {
                            UpdateForm(1, 0, 0, 0);
                        }

                        if (p <= arrResultsCount.GetUpperBound(0))
                        {
                            if (arrResultsCount[p, 0] > 0)
                            {
                                Word.Range oRng;
                                switch (FunctionChooser)
                                {
                                    case 21:
                                    case 22:
                                    case 23:
                                    case 24:
                                    case 25:
                                        if (arrResultsString[p, 2] != strInToc)
                                        {
                                            oRng = oPara.Range;
                                            int intWordNo = 0;
                                            string strFirstWord = string.Empty;
                                            switch (FunctionChooser)
                                            {
                                                case 21:
                                                case 22:
                                                case 25:
                                                    try
                                                    {
                                                        GetRangeForTablePunctuation(ref oRng, true, 0);
                                                    }
                                                    catch (Exception x1)
                                                    {
                                                        blnHitError = true;
                                                        logger.Log(LogSeverity.UserMessage, x1);
                                                    }
                                                    break;

                                                case 23:
                                                case 24:
                                                    if (arrExpectedParaTransformedToLocal[p] == 7)
                                                    {
                                                        if (oRng.ListFormat.ListType == Word.WdListType.wdListNoNumbering)
                                                        {
                                                            intWordNo = FindNumberOfFirstWordNumberedList(oRng, ref strFirstWord, 0, false);
                                                        }
                                                        else
                                                        {
                                                            intWordNo = FindNumberOfFirstWordNumberedList(oRng, ref strFirstWord, 0, true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        intWordNo = FindNumberOfFirstWordNumberedList(oRng, ref strFirstWord, 0, true);
                                                    }
                                                    oRng = oPara.Range.Words.Item(intWordNo);
                                                    break;
                                            }

                                            if (RangeHasToc(oRng, iWordVer, 0, 0))
                                            {
                                                arrInToc[p] = true;
                                                arrResultsString[p, 2] = strInToc;
                                            }
                                        }
                                        break;

                                    case 20:
                                    case 26:
                                        if (arrResultsCount[p, 0] != 0)
                                        {
                                            oRng = oPara.Range;
                                            if (RangeHasToc(oRng, iWordVer, 0, 0))
                                            {
                                                arrInToc[p] = true;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception x2)
                    {
                        blnHitError = true;
                        logger.Log(LogSeverity.UserMessage, x2);
                    }
                }

                if (FunctionChooser < 20 | FunctionChooser > 26)
                {
                    return;
                }

                for (int j = 0; j <= arrInToc.GetUpperBound(0); j++)
                {
                    if (arrInToc[j])
                    {
                        bool blnDuplicate = false;
                        int intGroup = arrResultsCount[j, 0];
                        for (int k = 1; k <= arrResultsCount.GetUpperBound(0); k++)
                        {
                            if (arrResultsCount[k, 0] == intGroup)
                            {
                                switch (FunctionChooser)
                                {
                                    case 21:
                                    case 22:
                                    case 23:
                                    case 24:
                                    case 25:
                                        if (arrResultsString[k, 2] != strInToc)
                                        {
                                            if (arrResultsString[j, 1] == arrResultsString[k, 1])
                                            {
                                                blnDuplicate = true;
                                            }
                                        }
                                        break;

                                    case 20:
                                    case 26:
                                        if (j != k)
                                        {
                                            if (arrResultsCount[j, 1] == arrResultsCount[k, 1])
                                            {
                                                blnDuplicate = true;
                                            }
                                        }
                                        break;
                                }
                            }
                        }

                        if (blnDuplicate)
                        {
                            arrResultsCount[j, 0] = 0;
                        }
                        else
                        {
                            for (int k = 1; k <= arrResultsCount.GetUpperBound(0); k++)
                            {
                                if (arrResultsCount[k, 0] == intGroup)
                                {
                                    arrResultsCount[k, 0] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool RangeHasToc(Word.Range rng, int gbLngWordVer, int lngBackUpStart = 0, int lngBackUpEnd = 0)
        {
            bool blnHasToc = false;
            bool blnMovedPast = false;
            int intStart = rng.Start;
            int intEnd = rng.End;
            lngBackUpStart = intStart;
            lngBackUpEnd = intEnd;

            object oStartUnit = Word.WdUnits.wdCharacter;
            object oStartCount = -2;
            rng.MoveStart(ref oStartUnit, ref oStartCount);
            object oEndUnit = Word.WdUnits.wdCharacter;
            object oEndCount = 2;
            rng.MoveEnd(ref oEndUnit, ref oEndCount);

            if (gbLngWordVer > 9 | rng.Tables.Count == 0)
            {
                foreach (Word.Field oField in rng.Fields)
                {
                    if (oField.Type == Word.WdFieldType.wdFieldRef)
                    {
                        blnHasToc = true;
                        break;
                    }
                    if (oField.Type == Word.WdFieldType.wdFieldPageRef)
                    {
                        blnHasToc = true;
                        break;
                    }
                }
            }

            if (!blnHasToc)
            {
                rng.SetRange(intStart, intEnd);
                object oParagraphUnit = Word.WdUnits.wdParagraph;
                rng.Expand(ref oParagraphUnit);
                foreach (Word.Field oField in rng.Fields)
                {
                    if (oField.Type == Word.WdFieldType.wdFieldTOC)
                    {
                        foreach (Word.TableOfContents oToc in document.TablesOfContents)
                        {
                            if (intStart >= oToc.Range.Start)
                            {
                                if (intEnd <= oToc.Range.End)
                                {
                                    rng.SetRange(intEnd, intEnd);
                                    blnMovedPast = true;
                                    break;
                                }
                            }
                        }
                        blnHasToc = true;
                        break;
                    }

                    if (oField.Type == Word.WdFieldType.wdFieldTOA)
                    {
                        foreach (Word.TableOfAuthorities oToa in document.TablesOfAuthorities)
                        {
                            if (intStart >= oToa.Range.Start)
                            {
                                if (intEnd <= oToa.Range.End)
                                {
                                    rng.SetRange(intEnd, intEnd);
                                    blnMovedPast = true;
                                    break;
                                }
                            }
                        }
                        blnHasToc = true;
                        break;
                    }

                    if (oField.Type == Word.WdFieldType.wdFieldIndex)
                    {
                        foreach (Word.Index oIndex in document.Indexes)
                        {
                            if (intStart >= oIndex.Range.Start)
                            {
                                if (intEnd <= oIndex.Range.End)
                                {
                                    rng.SetRange(intEnd, intEnd);
                                    blnMovedPast = true;
                                    break;
                                }
                            }
                        }
                        blnHasToc = true;
                        break;
                    }
                }
            }

            if (!blnHasToc)
            {
                rng.SetRange(intStart, intEnd);
                string strStyleName = string.Empty;
                if (!string.IsNullOrEmpty(rng.Text))
                {
                    int intLength = rng.Text.Length;
                    Word.Style oStyle;
                    try
                    {
                        if (intLength < 4)
                        {
                            oStyle = rng.Characters.Last.Style as Word.Style;
                            if (oStyle != null)
                            {
                                strStyleName = oStyle.NameLocal.ToString();
                            }
                        }
                        else
                        {
                            oStyle = rng.Characters.Item(intLength - 2).Style as Word.Style;
                            if (oStyle != null)
                            {
                                strStyleName = oStyle.NameLocal.ToString();
                            }
                        }

                        if (!string.IsNullOrEmpty(strStyleName))
                        {
                            if (strStyleName.Length > 3)
                            {
                                if (strStyleName.IndexOf(ResourceStrings.GetString(1446259959)) == 0)
                                {
                                    blnHasToc = true;
                                }
                                else if (strStyleName.IndexOf(ResourceStrings.GetString(1446259906)) == 0)
                                {
                                    blnHasToc = true;
                                }
                                else if (strStyleName.IndexOf(ResourceStrings.GetString(1446259929)) == 0)
                                {
                                    blnHasToc = true;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (rng.Text.IndexOf(ResourceStrings.GetString(1446257449)) > -1)
                    {
                        blnHasToc = true;
                    }
                    else if (rng.Text.IndexOf(ResourceStrings.GetString(1446257463)) > -1)
                    {
                        blnHasToc = true;
                    }

                    if (!blnHasToc)
                    {
                        try
                        {
                            if (intLength < 4)
                            {
                                oStyle = rng.Characters.First.Style as Word.Style;
                                if (oStyle != null)
                                {
                                    strStyleName = oStyle.NameLocal.ToString();
                                }
                            }
                            else
                            {
                                oStyle = rng.Characters.Item(1).Style as Word.Style;
                                if (oStyle != null)
                                {
                                    strStyleName = oStyle.NameLocal.ToString();
                                }
                            }

                            if (!string.IsNullOrEmpty(strStyleName))
                            {
                                if (strStyleName.Length > 3)
                                {
                                    if (strStyleName.IndexOf(ResourceStrings.GetString(1446259959)) == 0)
                                    {
                                        blnHasToc = true;
                                    }
                                    else if (strStyleName.IndexOf(ResourceStrings.GetString(1446259906)) == 0)
                                    {
                                        blnHasToc = true;
                                    }
                                    else if (strStyleName.IndexOf(ResourceStrings.GetString(1446259929)) == 0)
                                    {
                                        blnHasToc = true;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            if (!blnHasToc)
            {
                int intLastChar = 0;
                int intFirstChar = 0;
                if (!string.IsNullOrEmpty(rng.Text))
                {
                    intLastChar = System.Convert.ToInt32(System.Convert.ToChar(rng.Text.Substring(rng.Text.Length - 1, 1)));
                    intFirstChar = System.Convert.ToInt32(System.Convert.ToChar(rng.Text.Substring(0, 1)));
                }

                if (intLastChar != 32)
                {
                    string strTrimmed = string.Empty;
                    if (!string.IsNullOrEmpty(rng.Text))
                    {
                        strTrimmed = rng.Text.Trim();
                    }

                    object oUnit = Word.WdUnits.wdCharacter;
                    object oMinusOne = -1;
                    object oPlusOne = 1;
                    rng.MoveStart(ref oUnit, ref oMinusOne);
                    rng.MoveEnd(ref oUnit, ref oPlusOne);

                    bool blnLetterNext = false;
                    bool blnLetterAtEnd = false;
                    string strLast = rng.Text.Substring(rng.Text.Length - 1, 1);
                    string strFirst = rng.Text.Substring(0, 1);
                    string strQuote = ResourceStrings.GetString(1446257414);
                    string strTab = ResourceStrings.GetString(1446257422);
                    string strDot = ResourceStrings.GetString(1446251300);

                    if (strLast == strQuote)
                    {
                        blnHasToc = true;
                    }
                    else if (strFirst == strQuote)
                    {
                        blnHasToc = true;
                    }

                    if (strLast == strTab)
                    {
                        if (strFirst == strTab)
                        {
                            blnHasToc = true;
                        }
                    }
                    else if (strLast == strDot)
                    {
                        if (strFirst == strDot)
                        {
                            blnHasToc = true;
                        }
                        else if (intLastChar >= 65 & intLastChar <= 90)
                        {
                            blnLetterNext = true;
                            blnLetterAtEnd = true;
                        }
                        else if (intLastChar >= 97 & intLastChar <= 122)
                        {
                            blnLetterNext = true;
                            blnLetterAtEnd = true;
                        }
                    }
                    else if (strFirst == strDot)
                    {
                        if (intFirstChar >= 65 & intFirstChar <= 90)
                        {
                            blnLetterNext = true;
                        }
                        else if (intFirstChar >= 97 & intFirstChar <= 122)
                        {
                            blnLetterNext = true;
                        }
                    }

                    if (!blnHasToc)
                    {
                        if (blnLetterNext)
                        {
                            if (!string.IsNullOrEmpty(strTrimmed))
                            {
                                if (strTrimmed.IndexOf(ResourceStrings.GetString(1446256492)) == -1)
                                {
                                    if (blnLetterAtEnd)
                                    {
                                        rng.MoveEnd(ref oUnit, ref oPlusOne);
                                        strLast = rng.Text.Substring(rng.Text.Length - 1, 1);
                                    }
                                    else
                                    {
                                        rng.MoveStart(ref oUnit, ref oMinusOne);
                                        strLast = rng.Text.Substring(0, 1);
                                    }

                                    TextAdjuster oAdjuster = new TextAdjuster(strLast);
                                    if (oAdjuster.IsCharacterUppercase(0))
                                    {
                                        blnHasToc = true;
                                    }
                                    else if (oAdjuster.IsCharacterLowercase(0))
                                    {
                                        blnHasToc = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!blnHasToc)
            {
                rng.SetRange(intStart, intEnd);
            }
            else
            {
                if (!blnMovedPast)
                {
                    rng.SetRange(intStart, intEnd);
                }
            }

            return blnHasToc;
        }

        #endregion

        #region Range helpers

        public int GetPunctuationCode(Word.Range rngOfPara, int intNumberOfWordsInPara = 0)
        {
            string strAbbreviations = ResourceStrings.GetString(1446257430);
            if (intNumberOfWordsInPara == 0)
            {
                intNumberOfWordsInPara = rngOfPara.Words.Count;
            }

            int intStart = rngOfPara.Start;
            int intEnd = rngOfPara.End;
            int intCode = 0;
            object oUnit = Word.WdUnits.wdCharacter;
            object oMinusOne = -1;
            object oMinusThree = -3;

            if (intNumberOfWordsInPara > 1 & !string.IsNullOrEmpty(rngOfPara.Text))
            {
                int intChar = 0;
                for (int intWord = intNumberOfWordsInPara - 1; intWord >= 1; intWord--)
                {
                    if (intWord < intNumberOfWordsInPara - 1)
                    {
                        rngOfPara.SetRange(intStart, intEnd);
                    }
                    rngOfPara.SetRange(rngOfPara.Words.Item(intWord).Start, rngOfPara.Words.Item(intWord).End);

                    if (string.IsNullOrEmpty(rngOfPara.Text))
                    {
                        continue;
                    }

                    string strWord = rngOfPara.Text.ToLower();
                    strWord = strWord.Trim();
                    strWord = strWord.Replace(ResourceStrings.GetString(1446257541), string.Empty);
                    bool blnCheck = false;
                    if (!string.IsNullOrEmpty(strWord))
                    {
                        if (strWord.Length > 1)
                        {
                            if (strWord != ResourceStrings.GetString(1446257549))
                            {
                                if (strWord != ResourceStrings.GetString(1446257558))
                                {
                                    if (rngOfPara.Footnotes.Count == 0)
                                    {
                                        blnCheck = true;
                                    }
                                    else
                                    {
                                        blnCheck = true;
                                    }
                                }
                                else
                                {
                                    intCode = 8;
                                    break;
                                }
                            }
                            else
                            {
                                intCode = 10;
                                break;
                            }
                        }
                        else
                        {
                            blnCheck = true;
                        }
                    }

                    if (blnCheck)
                    {
                        if (strWord.Length == 1)
                        {
                            intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord));
                        }
                        else
                        {
                            strWord = RemoveQuoteCharacters(strWord);
                            strWord = strWord.Replace(ResourceStrings.GetString(1446257640), string.Empty);
                            if (rngOfPara.Footnotes.Count > 0)
                            {
                                if (!string.IsNullOrEmpty(strWord))
                                {
                                    intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(0, 1)));
                                }
                                else
                                {
                                    intChar = 5;
                                }

                                if (strWord.Length == 2)
                                {
                                    if (intChar < 32)
                                    {
                                        intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(1, 1)));
                                    }
                                }
                                else
                                {
                                    for (int k = strWord.Length - 1; k >= 0; k--)
                                    {
                                        intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(k, 1)));
                                        if (intChar >= 33)
                                        {
                                            if (intChar == 41 | intChar == 93)
                                            {
                                                continue;
                                            }
                                            if (intChar == 8217 | intChar == 8221 | intChar == 34 | intChar == 39)
                                            {
                                                continue;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(strWord))
                                {
                                    intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(strWord.Length - 1, 1)));
                                    if (intChar < 32)
                                    {
                                        if (strWord.Length > 1)
                                        {
                                            intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(strWord.Length - 2, 1)));
                                        }
                                    }
                                }
                                else
                                {
                                    intChar = 5;
                                }
                            }
                        }
                    }

                    if (!blnCheck)
                    {
                        continue;
                    }

                    if (intChar == 160)
                    {
                        if (strWord.Length != 1)
                        {
                            strWord = RemoveQuoteCharacters(strWord);
                            if (!string.IsNullOrEmpty(strWord))
                            {
                                intChar = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(0, 1)));
                            }
                            else
                            {
                                intChar = 5;
                            }
                        }
                    }

                    if (intChar < 33 | intChar == 160)
                    {
                        continue;
                    }

                    TextAdjuster oAdjuster;

                    if (intChar == 46)
                    {
                        intCode = 2;
                        if (intWord > 0)
                        {
                            if (rngOfPara.Text.IndexOf(ResourceStrings.GetString(1446257648)) > -1)
                            {
                                intCode = 1;
                            }
                            else
                            {
                                if (rngOfPara.Text.IndexOf(System.Convert.ToString(System.Convert.ToChar(8230))) > -1)
                                {
                                    intCode = 1;
                                }
                            }

                            rngOfPara.MoveStart(ref oUnit, ref oMinusThree);
                            string strPrevious = rngOfPara.Text.Substring(0, 3).Trim();
                            strPrevious = strPrevious.ToLower();
                            if (!string.IsNullOrEmpty(strPrevious))
                            {
                                if (System.Convert.ToInt32(System.Convert.ToChar(strPrevious.Substring(0, 1))) < 32)
                                {
                                    strPrevious = strPrevious.Substring(1, strPrevious.Length - 1);
                                }

                                string strWrap = ResourceStrings.GetString(1446257657);
                                strPrevious = strWrap + strPrevious + strWrap;
                                if (strAbbreviations.IndexOf(strPrevious) > -1)
                                {
                                    intCode = 1;
                                }
                                else
                                {
                                    if (strPrevious.IndexOf(ResourceStrings.GetString(1446251300)) > -1)
                                    {
                                        strPrevious = strPrevious.Replace(strWrap, string.Empty);
                                        if (!string.IsNullOrEmpty(strPrevious.Trim()))
                                        {
                                            oAdjuster = new TextAdjuster(strPrevious);
                                            if (!oAdjuster.IsNumeric())
                                            {
                                                intCode = 1;
                                            }
                                        }
                                        else
                                        {
                                            intCode = 1;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }

                    if (intChar == 63 | intChar == 8230)
                    {
                        intCode = 3;
                        break;
                    }

                    if (intChar == 33)
                    {
                        intCode = 4;
                        break;
                    }

                    if (intChar == 47 | intChar == 35)
                    {
                        intCode = 1;
                        break;
                    }

                    if (intChar == 58)
                    {
                        intCode = 5;
                        break;
                    }

                    if (intChar == 44 | intChar == 59)
                    {
                        if (intChar == 44)
                        {
                            intCode = 9;
                        }
                        else
                        {
                            intCode = 7;
                        }

                        if (intWord > 0)
                        {
                            rngOfPara.MoveStart(ref oUnit, ref oMinusThree);
                            string strBefore = rngOfPara.Text.Substring(0, 3).ToLower();
                            if (strBefore.IndexOf(ResourceStrings.GetString(1446257558)) == 0)
                            {
                                rngOfPara.MoveStart(ref oUnit, ref oMinusOne);
                                strBefore = rngOfPara.Text.Substring(0, 1);
                                oAdjuster = new TextAdjuster(strBefore);
                                if (!oAdjuster.IsCharacterLowercase(0))
                                {
                                    if (!oAdjuster.IsCharacterUppercase(0))
                                    {
                                        intCode = 8;
                                    }
                                }
                            }

                            if (strBefore.IndexOf(ResourceStrings.GetString(1446257549)) == 1)
                            {
                                strBefore = rngOfPara.Text.Substring(0, 1);
                                oAdjuster = new TextAdjuster(strBefore);
                                if (!oAdjuster.IsCharacterLowercase(0))
                                {
                                    if (!oAdjuster.IsCharacterUppercase(0))
                                    {
                                        intCode = 10;
                                    }
                                }
                            }
                        }
                        break;
                    }

                    if (intChar >= 48 & intChar <= 57)
                    {
                        bool blnNoteRef = false;
                        foreach (Word.Field oField in rngOfPara.Fields)
                        {
                            if (oField.Type == Word.WdFieldType.wdFieldFootnoteRef)
                            {
                                blnNoteRef = true;
                            }
                            else
                            {
                                if (oField.Type == Word.WdFieldType.wdFieldNoteRef)
                                {
                                    blnNoteRef = true;
                                }
                            }
                        }

                        if (!blnNoteRef)
                        {
                            for (int k = 0; k < 5; k++)
                            {
                                if (rngOfPara.Text.Substring(rngOfPara.Text.Length - 1, 1) == ResourceStrings.GetString(1446256492))
                                {
                                    if (rngOfPara.Text.Length > 1)
                                    {
                                        rngOfPara.MoveEnd(ref oUnit, ref oMinusOne);
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            if (rngOfPara.Characters.Last.Font.Superscript != -1)
                            {
                                intCode = 0;
                                break;
                            }

                            string strFirstChar = strWord.Substring(0, 1);
                            oAdjuster = new TextAdjuster(strFirstChar);
                            if (oAdjuster.IsCharacterLowercase(0))
                            {
                                blnNoteRef = true;
                            }
                            if (oAdjuster.IsCharacterUppercase(0))
                            {
                                blnNoteRef = true;
                            }

                            if (blnNoteRef)
                            {
                                if (strWord.IndexOf(ResourceStrings.GetString(1446251300)) > -1)
                                {
                                    intCode = 2;
                                }
                                else if (strWord.IndexOf(ResourceStrings.GetString(1446257601)) > -1)
                                {
                                    intCode = 9;
                                }
                                else if (strWord.IndexOf(ResourceStrings.GetString(1446257657)) > -1)
                                {
                                    intCode = 7;
                                }
                                else if (strWord.IndexOf(ResourceStrings.GetString(1446257609)) > -1)
                                {
                                    intCode = 4;
                                }
                                else if (strWord.IndexOf(ResourceStrings.GetString(1446257617)) > -1)
                                {
                                    intCode = 3;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (intChar >= 97 & intChar <= 122 | intChar >= 65 & intChar <= 90)
                        {
                            string strFirstChar = rngOfPara.Text.Substring(0, 1);
                            oAdjuster = new TextAdjuster(strFirstChar);
                            if (oAdjuster.IsCharacterUppercase(0) | oAdjuster.IsCharacterLowercase(0))
                            {
                                rngOfPara.MoveStart(ref oUnit, ref oMinusOne);
                                if (ResourceStrings.GetString(1446257625).IndexOf(rngOfPara.Text.Substring(0, 1)) > -1)
                                {
                                    intCode = 3;
                                }
                                else
                                {
                                    intCode = 0;
                                }
                            }
                            else
                            {
                                intCode = 0;
                            }
                            break;
                        }

                        if (intChar == 62 | intChar == 163 | intChar == 8364)
                        {
                            intCode = 0;
                            break;
                        }

                        if (intChar >= 35 & intChar <= 37)
                        {
                            intCode = 0;
                            break;
                        }

                        string strCharacter = System.Convert.ToString(System.Convert.ToChar(intChar));
                        oAdjuster = new TextAdjuster(strCharacter);
                        if (oAdjuster.IsCharacterForeignLetter(0))
                        {
                            intCode = 0;
                            break;
                        }
                    }
                }
            }

            if (intCode == 0)
            {
                intCode = 11;
            }
            return intCode;
        }

        private static string RemoveQuoteCharacters(string strWord)
        {
            strWord = strWord.Replace(ResourceStrings.GetString(1446255789), string.Empty);
            strWord = strWord.Replace(ResourceStrings.GetString(1446257632), string.Empty);
            strWord = strWord.Replace(System.Convert.ToString(System.Convert.ToChar(34)), string.Empty);
            strWord = strWord.Replace(System.Convert.ToString(System.Convert.ToChar(39)), string.Empty);
            strWord = strWord.Replace(System.Convert.ToString(System.Convert.ToChar(8221)), string.Empty);
            strWord = strWord.Replace(System.Convert.ToString(System.Convert.ToChar(8217)), string.Empty);
            return strWord;
        }

        public int FindNumberOfFirstWordNumberedList(Word.Range pgph, ref string StrFirstWordReturn, int IntWordsInPara = 0, bool blnFormattingExists = false)
        {
            if (IntWordsInPara == 0)
            {
                IntWordsInPara = pgph.Words.Count;
            }

            string strSkipCharacters = string.Concat(new string[] {
                ResourceStrings.GetString(1446257187),
                System.Convert.ToString(System.Convert.ToChar(2013)),
                System.Convert.ToString(System.Convert.ToChar(2014)),
                System.Convert.ToString(System.Convert.ToChar(2015)),
                System.Convert.ToString(System.Convert.ToChar(9)),
                System.Convert.ToString(System.Convert.ToChar(8230)),
                System.Convert.ToString(System.Convert.ToChar(8226)),
                System.Convert.ToString(System.Convert.ToChar(8220)),
                System.Convert.ToString(System.Convert.ToChar(9632)),
                System.Convert.ToString(System.Convert.ToChar(34)),
                System.Convert.ToString(System.Convert.ToChar(45)),
                System.Convert.ToString(System.Convert.ToChar(21)),
                System.Convert.ToString(System.Convert.ToChar(8216)),
                System.Convert.ToString(System.Convert.ToChar(12)) });

            string strWord = string.Empty;
            string strFirstWord = string.Empty;
            int intMarker = 0;
            int intWordNo = 0;

            for (int k = 1; k <= IntWordsInPara; k++)
            {
                strWord = pgph.Words.Item(k).Text;
                if (!string.IsNullOrEmpty(strWord))
                {
                    strWord = strWord.Trim();
                    strWord = strWord.Replace(System.Convert.ToString(System.Convert.ToChar(160)), string.Empty);
                    if (strWord.Length > 1)
                    {
                        if (strSkipCharacters.IndexOf(strWord) == -1)
                        {
                            intMarker = k;
                            intWordNo = k;
                            break;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strWord) && strSkipCharacters.IndexOf(strWord) == -1 && System.Convert.ToInt32(System.Convert.ToChar(strWord)) >= 0)
                        {
                            intMarker = k;
                            intWordNo = k;
                            break;
                        }
                    }
                }
                intWordNo = k;
            }

            if (!blnFormattingExists)
            {
                bool blnNumbering = false;
                if (!(intMarker + 1 > IntWordsInPara - 1))
                {
                    if (strWord.Length == 1)
                    {
                        blnNumbering = true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strWord))
                        {
                            TextAdjuster oAdjuster = new TextAdjuster(strWord.Substring(0, 1));
                            if (oAdjuster.IsNumeric())
                            {
                                blnNumbering = true;
                            }
                            else
                            {
                                strWord = strWord.Replace(ResourceStrings.GetString(1446251300), string.Empty);
                                strWord = strWord.Replace(ResourceStrings.GetString(1446255789), string.Empty);
                                strWord = strWord.Replace(ResourceStrings.GetString(1446257206), string.Empty);
                                oAdjuster = new TextAdjuster(strWord);
                                if (oAdjuster.LettersAllRoman(false))
                                {
                                    blnNumbering = true;
                                }
                            }
                        }
                    }

                    if (blnNumbering)
                    {
                        for (int k = intMarker + 1; k <= IntWordsInPara; k++)
                        {
                            strWord = pgph.Words.Item(k).Text;
                            if (!string.IsNullOrEmpty(strWord))
                            {
                                if (strSkipCharacters.IndexOf(strWord.Trim()) == -1)
                                {
                                    if (pgph.Words.Item(k).Text != ResourceStrings.GetString(1446257214))
                                    {
                                        strFirstWord = strWord.Trim();
                                        intWordNo = k;
                                        break;
                                    }
                                }
                            }
                            intWordNo = k;
                        }
                    }
                }
            }

            if (intWordNo == IntWordsInPara)
            {
                intWordNo = 1;
            }
            StrFirstWordReturn = strFirstWord;
            return intWordNo;
        }

        private static bool IsEndPunctuation(int intCharCode)
        {
            return intCharCode == 46 | intCharCode == 63 | intCharCode == 33 | intCharCode == 58 | intCharCode == 62 | intCharCode == 59 | intCharCode == 44 | intCharCode == 37 | intCharCode == 8230;
        }

        private static bool HasNoteReference(Word.Range oRange, bool blnAlreadyFound)
        {
            foreach (Word.Field oField in oRange.Fields)
            {
                if (oField.Type == Word.WdFieldType.wdFieldFootnoteRef)
                {
                    blnAlreadyFound = true;
                }
                else
                {
                    if (oField.Type == Word.WdFieldType.wdFieldNoteRef)
                    {
                        blnAlreadyFound = true;
                    }
                }
            }
            return blnAlreadyFound;
        }

        public void GetRangeForTablePunctuation(ref Word.Range GetRng, bool blnBullet = false, int lngWordCount = 0)
        {
            bool blnDone = false;
            if (lngWordCount == 0)
            {
                lngWordCount = GetRng.Words.Count;
            }

            int intStart = GetRng.Start;
            int intEnd = GetRng.End;
            bool blnPunctuationFound = false;
            bool blnNoteField = false;
            int intCharCode;
            object oCharacter = Word.WdUnits.wdCharacter;
            object oWordUnit = Word.WdUnits.wdWord;
            object oMinusOne = -1;
            object oPlusOne = 1;

            for (int k = 1; k <= lngWordCount; k++)
            {
                int intWord = lngWordCount - k + 1;
                if (k > 0)
                {
                    GetRng.SetRange(intStart, intEnd);
                }
                GetRng.SetRange(GetRng.Words.Item(intWord).Start, GetRng.Words.Item(intWord).End);

                string strWord = string.Empty;
                if (!string.IsNullOrEmpty(GetRng.Text))
                {
                    strWord = GetRng.Text.Replace(ResourceStrings.GetString(1446257541), string.Empty);
                }

                if (string.IsNullOrEmpty(strWord))
                {
                    continue;
                }

                string strTrimmed;
                TextAdjuster oAdjuster;

                if (strWord.Length > 1)
                {
                    if (System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(0, 1))) > 32)
                    {
                        if (GetRng.Footnotes.Count > 0 | GetRng.Endnotes.Count > 0)
                        {
                            strTrimmed = strWord.Trim();
                            if (strTrimmed.Length == 2)
                            {
                                GetRng.MoveStart(ref oCharacter, ref oMinusOne);
                                GetRng.SetRange(GetRng.Characters.First.Start, GetRng.Characters.First.End);
                                GetRng.Expand(ref oWordUnit);
                                GetRng.MoveEnd(ref oCharacter, ref oPlusOne);
                                blnDone = true;
                                break;
                            }

                            for (int m = strWord.Length - 1; m >= 0; m--)
                            {
                                intCharCode = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(m, 1)));
                                if (intCharCode >= 33)
                                {
                                    if (intCharCode == 41 | intCharCode == 93)
                                    {
                                        continue;
                                    }
                                    if (intCharCode == 8217 | intCharCode == 8221 | intCharCode == 34 | intCharCode == 39)
                                    {
                                        continue;
                                    }
                                    if (intCharCode >= 48 & intCharCode <= 57)
                                    {
                                        continue;
                                    }
                                    GetRng.SetRange(GetRng.Characters.First.Start, GetRng.Characters.Item(m + 1).End);
                                    blnDone = true;
                                    break;
                                }
                            }

                            if (blnDone)
                            {
                                break;
                            }
                        }
                        else
                        {
                            strTrimmed = strWord.Trim();
                            if (System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(strWord.Length - 1, 1))) < 32)
                            {
                                GetRng.MoveEnd(ref oCharacter, ref oMinusOne);
                            }
                            else
                            {
                                if (strTrimmed.Length > 1)
                                {
                                    blnDone = true;
                                    oAdjuster = new TextAdjuster(strTrimmed);
                                    if (oAdjuster.IsNumeric())
                                    {
                                        if (GetRng.Font.Superscript > 0)
                                        {
                                            blnDone = false;
                                        }
                                    }
                                    else
                                    {
                                        string strLast = strTrimmed.Substring(strTrimmed.Length - 1, 1);
                                        oAdjuster = new TextAdjuster(strLast);
                                        if (oAdjuster.IsNumeric())
                                        {
                                            oAdjuster = new TextAdjuster(strTrimmed.Substring(0, 1));
                                            if (oAdjuster.IsCharacterLowercase(0))
                                            {
                                                blnDone = false;
                                            }
                                            if (oAdjuster.IsCharacterUppercase(0))
                                            {
                                                blnDone = false;
                                            }
                                        }
                                    }

                                    if (blnDone)
                                    {
                                        GetRng.Expand(ref oWordUnit);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (GetRng.Footnotes.Count > 0 | GetRng.Endnotes.Count > 0)
                        {
                            strTrimmed = strWord.Trim();
                            if (strTrimmed.Length > 1)
                            {
                                intCharCode = System.Convert.ToInt32(System.Convert.ToChar(strWord.Substring(strWord.Length - 1, 1)));
                                if (intCharCode >= 33)
                                {
                                    if (IsEndPunctuation(intCharCode))
                                    {
                                        blnDone = true;
                                    }
                                }

                                if (blnDone)
                                {
                                    GetRng.SetRange(GetRng.Characters.Last.Start, GetRng.Characters.Last.End);
                                    break;
                                }

                                GetRng.MoveStart(ref oCharacter, ref oMinusOne);
                                GetRng.SetRange(GetRng.Characters.First.Start, GetRng.Characters.First.End);
                                GetRng.Expand(ref oWordUnit);
                                blnDone = true;
                                break;
                            }
                        }
                    }
                }

                if (!blnDone)
                {
                    intCharCode = System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(0, 1)));
                    if (intCharCode >= 33)
                    {
                        if (IsEndPunctuation(intCharCode) | intCharCode == 41 | intCharCode == 47 | intCharCode == 93 | intCharCode == 8221 | intCharCode == 8217)
                        {
                            blnPunctuationFound = true;
                        }
                        else if (intCharCode >= 48 & intCharCode <= 57)
                        {
                            blnNoteField = HasNoteReference(GetRng, blnNoteField);
                            if (!blnNoteField)
                            {
                                if (!(GetRng.Font.Superscript > 0))
                                {
                                    break;
                                }
                            }
                        }
                        else if (intCharCode >= 65 & intCharCode <= 90 | intCharCode >= 97 & intCharCode <= 122)
                        {
                            GetRng.Expand(ref oWordUnit);
                            string strText = GetRng.Text.ToString();
                            for (int m = 1; m <= strText.Length; m++)
                            {
                                intCharCode = System.Convert.ToInt32(System.Convert.ToChar(strText.Substring(strText.Length - m, 1)));
                                if (intCharCode >= 48)
                                {
                                    if (intCharCode <= 57)
                                    {
                                        GetRng.MoveEnd(ref oCharacter, ref oMinusOne);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (intCharCode == 32)
                                    {
                                        GetRng.MoveEnd(ref oCharacter, ref oMinusOne);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }

                    if (blnPunctuationFound)
                    {
                        break;
                    }
                }
            }

            if (blnPunctuationFound)
            {
                bool blnMoveBack = false;
                for (int k = 1; k <= 2; k++)
                {
                    GetRng.MoveStart(ref oCharacter, ref oMinusOne);
                    intCharCode = System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(0, 1)));
                    if (intCharCode < 33)
                    {
                        blnMoveBack = true;
                        break;
                    }

                    if (intCharCode == 46)
                    {
                        continue;
                    }

                    if (intCharCode == 63 | intCharCode == 33 | intCharCode == 58 | intCharCode == 41 | intCharCode == 59 | intCharCode == 44 | intCharCode == 93 | intCharCode == 8221 | intCharCode == 8217 | intCharCode == 8230)
                    {
                        continue;
                    }

                    if (intCharCode >= 48 & intCharCode <= 57)
                    {
                        blnNoteField = HasNoteReference(GetRng, blnNoteField);
                        if (!blnNoteField)
                        {
                            GetRng.Expand(ref oWordUnit);
                            break;
                        }
                    }
                    else
                    {
                        if (intCharCode >= 65 & intCharCode <= 90 | intCharCode >= 97 & intCharCode <= 122)
                        {
                            GetRng.Expand(ref oWordUnit);
                            break;
                        }
                    }
                }

                if (blnMoveBack)
                {
                    GetRng.MoveStart(ref oCharacter, ref oPlusOne);
                }
            }

            if (blnBullet)
            {
                bool blnPrefix = false;
                string strUpper = GetRng.Text.ToUpper();
                if (strUpper.IndexOf(ResourceStrings.GetString(1446257158)) == 0)
                {
                    blnPrefix = true;
                }
                else
                {
                    if (strUpper.IndexOf(ResourceStrings.GetString(1446257168)) == 1 | strUpper.IndexOf(ResourceStrings.GetString(1446257168)) == 0)
                    {
                        blnPrefix = true;
                    }
                }

                if (blnPrefix)
                {
                    GetRng.MoveStart(ref oCharacter, ref oMinusOne);
                    if (System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(0, 1))) == 32)
                    {
                        for (int k = 1; k <= 2; k++)
                        {
                            GetRng.MoveStart(ref oCharacter, ref oMinusOne);
                            intCharCode = System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(0, 1)));
                            if (intCharCode == 32)
                            {
                                continue;
                            }
                            if (intCharCode == 44)
                            {
                                break;
                            }
                            if (intCharCode == 59)
                            {
                                break;
                            }
                            object oMoveBack = k + 1;
                            GetRng.MoveStart(ref oCharacter, ref oMoveBack);
                            break;
                        }
                    }
                    else
                    {
                        GetRng.MoveStart(ref oCharacter, ref oPlusOne);
                    }
                }
            }

            if (System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(0, 1))) > 32)
            {
                int intLength = GetRng.Text.Length - 1;
                for (int k = 1; k <= intLength; k++)
                {
                    if (System.Convert.ToInt32(System.Convert.ToChar(GetRng.Text.Substring(GetRng.Text.Length - 1, 1))) == 32)
                    {
                        GetRng.MoveEnd(ref oCharacter, ref oMinusOne);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        public void fnRemoveParaMarks(ref Word.Range rngToRemove)
        {
            int intCount = rngToRemove.Characters.Count;
            if (intCount > 2)
            {
                for (int k = 1; k <= 2; k++)
                {
                    TextAdjuster oAdjuster = new TextAdjuster(rngToRemove.Characters.Last.Text);
                    if (oAdjuster.IsCharacterSymbolBelow32(0))
                    {
                        object oUnit = Word.WdUnits.wdCharacter;
                        object oCount = -1;
                        rngToRemove.MoveEnd(ref oUnit, ref oCount);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        public void AdjustParaForHeading(ref Word.Range adjustRng)
        {
            object oUnit = Word.WdUnits.wdCharacter;
            object oMinusOne = -1;
            object oPlusOne = 1;

            if (System.Convert.ToInt32(System.Convert.ToChar(adjustRng.Text.Substring(0, 1))) == 12)
            {
                adjustRng.MoveStart(ref oUnit, ref oPlusOne);
            }
            adjustRng.MoveEnd(ref oUnit, ref oMinusOne);

            if (!string.IsNullOrEmpty(adjustRng.Text))
            {
                if (System.Convert.ToInt32(System.Convert.ToChar(adjustRng.Text.Substring(adjustRng.Text.Length - 1, 1))) < 32)
                {
                    adjustRng.MoveEnd(ref oUnit, ref oMinusOne);
                }

                int intChar;
                for (int k = 1; k <= 4; k++)
                {
                    if (!string.IsNullOrEmpty(adjustRng.Text))
                    {
                        intChar = System.Convert.ToInt32(System.Convert.ToChar(adjustRng.Text.Substring(0, 1)));
                        if (intChar == 9)
                        {
                            adjustRng.MoveStart(ref oUnit, ref oPlusOne);
                            break;
                        }

                        if (intChar <= 32)
                        {
                            adjustRng.MoveStart(ref oUnit, ref oPlusOne);
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (adjustRng.Text.Length > 5)
                {
                    for (int k = 1; k <= 3; k++)
                    {
                        if (!string.IsNullOrEmpty(adjustRng.Text))
                        {
                            intChar = System.Convert.ToInt32(System.Convert.ToChar(adjustRng.Text.Substring(adjustRng.Text.Length - 1, 1)));
                            if (intChar <= 32)
                            {
                                adjustRng.MoveEnd(ref oUnit, ref oMinusOne);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                adjustRng.MoveEnd(ref oUnit, ref oPlusOne);
            }
        }

        public bool BlnTestNoFullStop(Word.Range rngToCheck)
        {
            int intStart = rngToCheck.Start;
            int intEnd = rngToCheck.End;
            bool blnNoFullStop = true;
            object oUnit = Word.WdUnits.wdCharacter;
            object oMinusOne = -1;

            for (int k = 0; k < 4; k++)
            {
                rngToCheck.MoveStart(ref oUnit, ref oMinusOne);
                string strChar = rngToCheck.Text.Substring(0, 1).ToUpper();
                if (string.IsNullOrEmpty(strChar))
                {
                    continue;
                }

                TextAdjuster oAdjuster = new TextAdjuster(strChar);
                if (oAdjuster.IsCharacterSymbolBelow32(0))
                {
                    blnNoFullStop = false;
                    break;
                }

                if (oAdjuster.IsCharacterUppercase(0))
                {
                    break;
                }

                int intChar = System.Convert.ToInt32(System.Convert.ToChar(strChar));
                if (intChar == 32)
                {
                    continue;
                }

                if (intChar == 44)
                {
                    break;
                }

                if (intChar == 33)
                {
                    blnNoFullStop = false;
                    break;
                }

                if (intChar == 46 | intChar == 58 | intChar == 63)
                {
                    blnNoFullStop = false;
                    break;
                }

                if (intChar == 8230)
                {
                    blnNoFullStop = false;
                    break;
                }

                if (intChar == 41)
                {
                    rngToCheck.MoveStart(ref oUnit, ref oMinusOne);
                    strChar = rngToCheck.Text.Substring(0, 1).ToUpper();
                    if (!string.IsNullOrEmpty(strChar))
                    {
                        oAdjuster = new TextAdjuster(strChar);
                        if (oAdjuster.IsCharacterNumeric(0))
                        {
                            blnNoFullStop = false;
                            break;
                        }

                        if (oAdjuster.IsCharacterLowercase(0) | oAdjuster.IsCharacterUppercase(0))
                        {
                            string strLetters = string.Copy(strChar);
                            rngToCheck.MoveStart(ref oUnit, ref oMinusOne);
                            strChar = rngToCheck.Text.Substring(0, 1).ToUpper();
                            if (string.IsNullOrEmpty(strChar))
                            {
                                blnNoFullStop = false;
                                break;
                            }

                            oAdjuster = new TextAdjuster(strChar);
                            if (oAdjuster.IsCharacterLowercase(0) | oAdjuster.IsCharacterUppercase(0))
                            {
                                strLetters += strChar;
                                oAdjuster = new TextAdjuster(strLetters);
                                if (oAdjuster.LettersAllRoman(false))
                                {
                                    blnNoFullStop = false;
                                }
                                break;
                            }

                            blnNoFullStop = false;
                            break;
                        }
                    }
                }
            }

            rngToCheck.SetRange(intStart, intEnd);
            return blnNoFullStop;
        }

        #endregion

        #endregion
    }
}
