using System;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// Moves a search position through a Word document in blocks, through tables and paragraph groups,
/// and checks the characters around each match. Progress callbacks are combined lock-free, so they
/// can be added or removed from any thread.
/// </summary>
internal sealed class WordDocumentReplacer
{
  public delegate void ProgressCallback(int first = 0, int second = 0, int third = 0, int fourth = 0);

  private WordDocumentReplacer.ProgressCallback progressCallback;

  public BitFactory.Logging.MemoryLogger logger;

  public bool isEnabled;

  public bool useSelection;

  public int documentKind;

  public Word.Application wordApp;

  public Word.Document activeDocument;

  public TorvoTor.PerfectIt.Tests.Preferences preferences;

  public int retryCount;

  public void AddCallback(WordDocumentReplacer.ProgressCallback callback)
  {
    WordDocumentReplacer.ProgressCallback current = this.progressCallback;
    WordDocumentReplacer.ProgressCallback previous;
    WordDocumentReplacer.ProgressCallback combined;
    bool retry;
    // Retries until no other thread changed the delegate between the read and the swap, so a
    // concurrent add is never lost.
    do
    {
      previous = current;
      combined = (WordDocumentReplacer.ProgressCallback) System.Delegate.Combine((System.Delegate) previous, (System.Delegate) callback);
      current = System.Threading.Interlocked.CompareExchange<WordDocumentReplacer.ProgressCallback>(ref this.progressCallback, combined, previous);
      retry = (object) current != (object) previous;
    }
    while (retry);
  }

  public void RemoveCallback(WordDocumentReplacer.ProgressCallback callback)
  {
    WordDocumentReplacer.ProgressCallback current = this.progressCallback;
    WordDocumentReplacer.ProgressCallback previous;
    WordDocumentReplacer.ProgressCallback remaining;
    bool retry;
    // Same compare-and-swap loop as AddCallback; removing a callback that was never added leaves
    // the list unchanged.
    do
    {
      previous = current;
      remaining = (WordDocumentReplacer.ProgressCallback) System.Delegate.Remove((System.Delegate) previous, (System.Delegate) callback);
      current = System.Threading.Interlocked.CompareExchange<WordDocumentReplacer.ProgressCallback>(ref this.progressCallback, remaining, previous);
      retry = (object) current != (object) previous;
    }
    while (retry);
  }

  /// <summary>
  /// Searches forward from range.Start. When the start lies inside a table it searches the current
  /// cell first, then the following cells up to range.End. On success range takes the match's
  /// bounds.
  /// </summary>
  public bool TryFindText(Word.Document document, ref Word.Range range, string findText, bool option, bool matchWildcards)
  {
    bool found = false;
    object missing1 = Type.Missing;
    object missing2 = Type.Missing;
    Word.Range searchRange = document.Range(ref missing1, ref missing2);
    searchRange.SetRange(range.Start, range.Start);
    // Find text is capped at 255 characters; anything longer is cut, so the match covers only that
    // prefix.
    if (findText.Length > (int) byte.MaxValue)
      findText = findText.Substring(0, (int) byte.MaxValue);
    if (searchRange.Tables.Count > 0 && searchRange.End < searchRange.Tables.Item(1).Range.End)
    {
      try
      {
        // Steps one character at a time until the collapsed range touches a cell, since
        // Cells.Item(1) is needed below.
        while (searchRange.Cells.Count == 0)
        {
          object unit = Word.WdUnits.wdCharacter;
          object count = 1;
          searchRange.Move(ref unit, ref count);
        }
        if (searchRange.Start >= searchRange.Cells.Item(1).Range.Start)
        {
          // Minus one keeps the end-of-cell marker out of the searched text.
          searchRange.End = searchRange.Cells.Item(1).Range.End - 1;
          if (this.ExecuteFind(document, ref searchRange, findText, option, matchWildcards, false))
          {
            range.SetRange(searchRange.Start, searchRange.End);
            return true;
          }
          // For documentKind 19 only the current cell is searched.
          if (this.documentKind != 19)
          {
            Word.Range nextCell = searchRange;
            object direction = Word.WdCollapseDirection.wdCollapseEnd;
            nextCell.Collapse(ref direction);
            object cellUnit = Word.WdUnits.wdCell;
            object cellCount = 1;
            nextCell.Move(ref cellUnit, ref cellCount);
            nextCell.End = range.End;
            if (this.ExecuteFind(document, ref nextCell, findText, option, matchWildcards, false))
            {
              range.SetRange(nextCell.Start, nextCell.End);
              return true;
            }
          }
        }
        else if (this.ExecuteFind(document, ref range, findText, option, matchWildcards, false))
          return true;
      }
      catch
      {
        if (this.ExecuteFind(document, ref range, findText, option, matchWildcards, false))
          return true;
      }
    }
    else if (this.ExecuteFind(document, ref range, findText, option, matchWildcards, false))
      return true;
    return found;
  }

  /// <summary>
  /// Runs one Find. On the Range path it searches from the range start, or over the whole range
  /// when keepRange is set. With useSelection it drives the Selection instead, and on success
  /// copies the selection bounds into range. Case is ignored on both paths.
  /// </summary>
  public bool ExecuteFind(
    Word.Document document,
    ref Word.Range range,
    string findText,
    bool option,
    bool matchWildcards,
    bool keepRange)
  {
    bool found = false;
    if (!this.useSelection)
    {
      range.Find.MatchCase = false;
      range.Find.MatchWildcards = matchWildcards;
      // wdFindStop keeps the search from wrapping back to the document start.
      range.Find.Wrap = Word.WdFindWrap.wdFindStop;
      if (!keepRange)
      {
        object Direction = Word.WdCollapseDirection.wdCollapseStart;
        range.Collapse(ref Direction);
      }
      object Text = findText;
      object MatchCase = Type.Missing;
      object MatchWholeWord = Type.Missing;
      object MatchWildcards = Type.Missing;
      object MatchSoundsLike = Type.Missing;
      object MatchAllWordForms = Type.Missing;
      object Forward = Type.Missing;
      object Wrap = Type.Missing;
      object Format = Type.Missing;
      object ReplaceWith = Type.Missing;
      object Replace = Type.Missing;
      object MatchKashida = Type.Missing;
      object MatchDiacritics = Type.Missing;
      object MatchAlefHamza = Type.Missing;
      object MatchControl = Type.Missing;
      if (range.Find.Execute(ref Text, ref MatchCase, ref MatchWholeWord, ref MatchWildcards, ref MatchSoundsLike, ref MatchAllWordForms, ref Forward, ref Wrap, ref Format, ref ReplaceWith, ref Replace, ref MatchKashida, ref MatchDiacritics, ref MatchAlefHamza, ref MatchControl))
      {
        found = true;
      }
      else
      {
        // After a failed wildcard search, a second non-wildcard Find runs on the same range and
        // its result is ignored, so found stays false.
        if (matchWildcards)
        {
          object FindText = StringTable.aj(1446256492);
          object MatchCase1 = (object) null;
          object MatchWholeWord1 = (object) null;
          object MatchWildcards1 = false;
          object MatchSoundsLike1 = Type.Missing;
          object MatchAllWordForms1 = Type.Missing;
          object Forward1 = Type.Missing;
          object Wrap1 = Type.Missing;
          object Format1 = Type.Missing;
          object ReplaceWith1 = Type.Missing;
          object Replace1 = Type.Missing;
          object MatchKashida1 = Type.Missing;
          object MatchDiacritics1 = Type.Missing;
          object MatchAlefHamza1 = Type.Missing;
          object MatchControl1 = Type.Missing;
          range.Find.Execute(ref FindText, ref MatchCase1, ref MatchWholeWord1, ref MatchWildcards1, ref MatchSoundsLike1, ref MatchAllWordForms1, ref Forward1, ref Wrap1, ref Format1, ref ReplaceWith1, ref Replace1, ref MatchKashida1, ref MatchDiacritics1, ref MatchAlefHamza1, ref MatchControl1);
        }
      }
    }
    else
    {
      if (keepRange)
      {
        range.Select();
      }
      else
      {
        // The selection is moved back to the main text story first, because range positions refer
        // to the main story. Failure to do so is ignored.
        try
        {
          if (((Word._Application) this.wordApp).Selection.StoryType != Word.WdStoryType.wdMainTextStory)
          {
            object Unit = Word.WdUnits.wdStory;
            object Extend = Type.Missing;
            ((Word._Application) this.wordApp).Selection.HomeKey(ref Unit, ref Extend);
          }
        }
        catch (Exception)
        {
        }
        ((Word._Application) this.wordApp).Selection.SetRange(range.Start, range.Start);
      }
      ((Word._Application) this.wordApp).Selection.Find.ClearFormatting();
      ((Word._Application) this.wordApp).Selection.Find.MatchCase = false;
      ((Word._Application) this.wordApp).Selection.Find.MatchWildcards = false;
      ((Word._Application) this.wordApp).Selection.Find.Wrap = Word.WdFindWrap.wdFindStop;
      object Text1 = findText;
      object MatchCase2 = Type.Missing;
      object MatchWholeWord2 = Type.Missing;
      object MatchWildcards2 = Type.Missing;
      object MatchSoundsLike2 = Type.Missing;
      object MatchAllWordForms2 = Type.Missing;
      object Forward2 = Type.Missing;
      object Wrap2 = Type.Missing;
      object Format2 = Type.Missing;
      object ReplaceWith2 = Type.Missing;
      object Replace2 = Type.Missing;
      object MatchKashida2 = Type.Missing;
      object MatchDiacritics2 = Type.Missing;
      object MatchAlefHamza2 = Type.Missing;
      object MatchControl2 = Type.Missing;
      if (((Word._Application) this.wordApp).Selection.Find.Execute(ref Text1, ref MatchCase2, ref MatchWholeWord2, ref MatchWildcards2, ref MatchSoundsLike2, ref MatchAllWordForms2, ref Forward2, ref Wrap2, ref Format2, ref ReplaceWith2, ref Replace2, ref MatchKashida2, ref MatchDiacritics2, ref MatchAlefHamza2, ref MatchControl2))
      {
        range.SetRange(((Word._Application) this.wordApp).Selection.Start, ((Word._Application) this.wordApp).Selection.End);
        found = true;
      }
    }
    return found;
  }

  /// <summary>
  /// Returns true when the character just before the range, or after it when checkEnd is set, is a
  /// letter, digit or foreign letter. openingPunctuation is set only when the preceding character
  /// is in the listed punctuation set. The range bounds are restored before return.
  /// </summary>
  public bool CheckCapitalization(Word.Range range, ref bool openingPunctuation, bool checkEnd)
  {
    bool isWordCharacter = false;
    string originalText = range.Text;
    int start = range.Start;
    int end = range.End;
    if (range.Start > 1 && range.Text.Substring(0, 1) != StringTable.aj(1446256492))
    {
      --range.Start;
      // If widening by one position changes the text by more than one character, for example
      // across hidden or field content, the preceding character is found by locating the old text
      // inside the new.
      if (originalText != range.Text)
      {
        if (originalText.Length == range.Text.Length - 1)
        {
          TorvoTor.PerfectIt.Tests.TextAdjuster textAdjuster = new TorvoTor.PerfectIt.Tests.TextAdjuster(range.Text.Substring(0, 1));
          if (textAdjuster.IsCharacterUppercase(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterLowercase(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterNumeric(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterForeignLetter(0))
            isWordCharacter = true;
          else if (StringTable.aj(1446270542).IndexOf(textAdjuster.strStartText) > -1)
          {
            isWordCharacter = false;
            openingPunctuation = true;
          }
          else
            isWordCharacter = false;
        }
        else
        {
          int position = range.Text.IndexOf(originalText);
          if (position > 0)
          {
            --position;
            TorvoTor.PerfectIt.Tests.TextAdjuster textAdjuster = new TorvoTor.PerfectIt.Tests.TextAdjuster(range.Text.Substring(position, 1));
            if (textAdjuster.IsCharacterUppercase(0))
              isWordCharacter = true;
            else if (textAdjuster.IsCharacterLowercase(0))
              isWordCharacter = true;
            else if (textAdjuster.IsCharacterNumeric(0))
              isWordCharacter = true;
            else if (textAdjuster.IsCharacterForeignLetter(0))
              isWordCharacter = true;
            else
              isWordCharacter = false;
          }
        }
      }
    }
    // The end is checked only when the start gave no word character.
    if (checkEnd && !isWordCharacter)
    {
      range.Start = start;
      range.End = end;
      string lastCharacter = range.Text.Substring(range.Text.Length - 1, 1);
      if (lastCharacter != StringTable.aj(1446256492) && lastCharacter != StringTable.aj(1446254150))
      {
        ++range.End;
        if (originalText != range.Text)
        {
          TorvoTor.PerfectIt.Tests.TextAdjuster textAdjuster = new TorvoTor.PerfectIt.Tests.TextAdjuster(range.Text.Substring(range.Text.Length - 1, 1));
          if (textAdjuster.IsCharacterUppercase(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterLowercase(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterNumeric(0))
            isWordCharacter = true;
          else if (textAdjuster.IsCharacterForeignLetter(0))
            isWordCharacter = true;
          else
            isWordCharacter = false;
        }
      }
    }
    range.Start = start;
    range.End = end;
    return isWordCharacter;
  }

  /// <summary>
  /// Widens the range until its text grows, at most 20 steps, and looks at the first character
  /// beyond the original text. Returns true when it counts as punctuation. The end is always set
  /// back to where it started.
  /// </summary>
  public bool TrimTrailingPunctuation(ref Word.Range range)
  {
    bool isPunctuation = false;
    string originalText = range.Text;
    int extension = 0;
    int attempt;
    // Some positions add no visible text, so a single step may not reveal the next character.
    for (attempt = 0; range.Text.Length <= originalText.Length && attempt < 20; ++attempt)
    {
      ++range.End;
      ++extension;
    }
    string lastCharacter = range.Text.Substring(range.Text.Length - 1, 1);
    if (lastCharacter == StringTable.aj(1446265774) || lastCharacter == StringTable.aj(1446270560))
    {
      ++range.End;
      if (originalText != range.Text)
      {
        TorvoTor.PerfectIt.Tests.TextAdjuster textAdjuster = new TorvoTor.PerfectIt.Tests.TextAdjuster(range.Text.Substring(range.Text.Length - 1, 1));
        if (textAdjuster.IsCharacterUppercase(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterLowercase(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterNumeric(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterForeignLetter(0))
          isPunctuation = false;
        else
          isPunctuation = true;
        // When the character after the first one is a word character, the extra step is also
        // undone.
        if (!isPunctuation)
          range.End -= extension + 1;
        else
          range.End -= extension;
      }
    }
    else if (lastCharacter == StringTable.aj(1446265518) || lastCharacter == StringTable.aj(1446270542))
    {
      range.End -= extension;
      isPunctuation = true;
    }
    else
    {
      if (originalText != range.Text)
      {
        TorvoTor.PerfectIt.Tests.TextAdjuster textAdjuster = new TorvoTor.PerfectIt.Tests.TextAdjuster(range.Text.Substring(range.Text.Length - 1, 1));
        if (textAdjuster.IsCharacterUppercase(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterLowercase(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterNumeric(0))
          isPunctuation = false;
        else if (textAdjuster.IsCharacterForeignLetter(0))
          isPunctuation = false;
        else
          isPunctuation = true;
      }
      range.End -= extension;
    }
    return isPunctuation;
  }

  /// <summary>
  /// Records value in a 1-based list, indexes[1..count], index 0 unused, and returns true if it was
  /// already present. A zero matters only when found at slot 1. For a new value the two flags and
  /// the position are reset.
  /// </summary>
  public bool AddUniqueIndex(ref int[] indexes, ref int count, int value, ref bool firstFlag, ref bool secondFlag, ref int position)
  {
    bool exists = false;
    // Grows before slot count+1 could fall outside the array. For example, length 10 and count 9
    // give a new length of 19.
    if (count >= indexes.GetUpperBound(0))
    {
      int[] numArray = new int[indexes.Length + count];
      for (int index = 0; index < indexes.Length; ++index)
        numArray[index] = indexes[index];
      indexes = numArray;
    }
    if (count != 0)
    {
      for (int index = 1; index <= count; ++index)
      {
        if (indexes[index] == value)
        {
          if (value != 0)
            exists = true;
          else if (index != 1)
            exists = true;
          break;
        }
        exists = false;
        if (index == count)
        {
          ++count;
          indexes[count] = value;
          break;
        }
      }
    }
    else
    {
      ++count;
      indexes[count] = value;
      exists = false;
    }
    if (!exists)
    {
      firstFlag = false;
      secondFlag = false;
      position = 0;
    }
    return exists;
  }

  /// <summary>
  /// Moves range to the next block to search. Inside a table with a pattern, the rest of the table
  /// is split into parts and scanned for a match. Otherwise the search jumps past the table or
  /// ahead by a paragraph group of up to 50 paragraphs. Returns true when nothing is left, and
  /// resets both flags then.
  /// </summary>
  public bool NextSearchBlock(
    Word.Document document,
    ref bool started,
    ref bool continued,
    ref Word.Range range,
    int[] expectedTypes,
    int paragraphIndex,
    string pattern)
  {
    bool searchParagraphs = true;
    bool searchTables = false;
    bool finished = false;
    if (!started)
    {
      if (range.Tables.Count > 0)
        searchTables = true;
    }
    else if (!continued)
      searchTables = true;
    if (searchTables)
    {
      bool moveAfterTable = false;
      bool scanTable = false;
      if (started)
      {
        continued = true;
        moveAfterTable = true;
      }
      else
      {
        started = true;
        if (string.IsNullOrEmpty(pattern))
        {
          moveAfterTable = true;
        }
        else
        {
          scanTable = true;
        }
      }
      int tableEnd = 0;
      if (scanTable)
      {
        int rangeEnd = range.End;
        foreach (Word.Table table in range.Tables)
        {
          tableEnd = table.Range.End;
          break;
        }
        int length = tableEnd - rangeEnd;
        // Parts: under 100 characters gives 2, under 500 gives 4, otherwise 8. Integer division
        // can leave up to parts-1 trailing characters unscanned; for example, 250/4 gives
        // 62-character parts covering 248.
        int parts = length >= 100 ? (length >= 500 ? 8 : 4) : 2;
        int partLength = length / parts;
        for (int index = 1; index <= parts; ++index)
        {
          int partStart = rangeEnd + (index - 1) * partLength;
          int partEnd = partStart + partLength;
          range.SetRange(partStart, partEnd);
          range.Find.MatchWildcards = true;
          // The pattern is prefixed only once, because later parts see the prefix already present.
          if (pattern.IndexOf(StringTable.aj(1446250290)) == -1)
          {
            pattern = pattern.Replace(StringTable.aj(1446257206), StringTable.aj(1446270596));
            pattern = StringTable.aj(1446250290) + pattern;
          }
          if (this.IsEmptyCellRange(ref range))
          {
            if (range.Find.Execute((object) pattern, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing))
            {
              int start = range.Start;
              // A match at or before the original end lies in text already searched, so it is not
              // used.
              if (start <= rangeEnd)
              {
                if (index == parts)
                  moveAfterTable = true;
              }
              else
              {
                range.SetRange(partStart, partEnd);
                moveAfterTable = false;
                searchParagraphs = false;
                break;
              }
            }
            else if (index == parts)
              moveAfterTable = true;
          }
        }
      }
      if (moveAfterTable)
      {
        if (tableEnd == 0)
        {
          foreach (Word.Table table in range.Tables)
          {
            tableEnd = table.Range.End;
            break;
          }
        }
        // Starts the next block one position after the table's end.
        range.SetRange(tableEnd + 1, document.Content.End);
        searchParagraphs = false;
      }
    }
    if (searchParagraphs)
    {
      TorvoTor.PerfectIt.Tests.GatherMethods gatherMethods = new TorvoTor.PerfectIt.Tests.GatherMethods();
      var previousNonBlank = gatherMethods.intPreviousNonBlank(expectedTypes, expectedTypes.Length - 2);
      int[,] groups = gatherMethods.fnGroupExpectedTypes(expectedTypes, previousNonBlank);
      int paragraph = 0;
      if (paragraphIndex > 0)
      {
        paragraph = paragraphIndex;
      }
      else
      {
        object obj1 = (object) 0;
        object obj2 = (object) range.Paragraphs.Item(1).Range.Start;
        paragraph = document.Range(ref obj1, ref obj2).Paragraphs.Count;
      }
      bool advance = false;
      if (!started)
      {
        started = true;
        advance = true;
      }
      else if (!continued)
      {
        continued = true;
        advance = true;
      }
      if (advance)
      {
        // Jumps to the end of the current paragraph group when that lies ahead; otherwise advances
        // by 50 paragraphs, or to the next group's end if that is further.
        if (groups[paragraph, 2] > paragraph)
        {
          paragraph = groups[paragraph, 2];
        }
        else if (paragraph + 50 > groups.GetUpperBound(0))
        {
          finished = true;
          started = false;
          continued = false;
        }
        else
        {
          if (groups[paragraph + 1, 2] > paragraph + 50)
            paragraph = groups[paragraph + 1, 2];
          else
            paragraph += 50;
        }
        if (!finished)
          range.SetRange(document.Paragraphs.Item(paragraph).Range.End, document.Content.End);
      }
      else
      {
        started = false;
        continued = false;
        finished = true;
      }
    }
    return finished;
  }

  /// <summary>
  /// Returns one past the end of a revision that spans the whole original range within its
  /// paragraph, otherwise one past the paragraph end. The loop stops on repeated bounds or after
  /// twice the revision count, to avoid a runaway enumeration.
  /// </summary>
  public int GetRevisionEnd(Word.Range range)
  {
    int revisionEnd = 0;
    int previousStart = 0;
    int previousEnd = 0;
    int start = range.Start;
    int end = range.End;
    object unit = Word.WdUnits.wdParagraph;
    range.Expand(ref unit);
    int visited = 0;
    int limit = 2 * range.Revisions.Count;
    try
    {
      foreach (Word.Revision revision in range.Revisions)
      {
        ++visited;
        int revisionStart = revision.Range.Start;
        int currentEnd = revision.Range.End;
        if (revisionStart == previousStart)
          break;
        if (currentEnd == previousEnd)
          break;
        if (visited <= limit || limit == 0)
        {
          if (revisionStart < start)
          {
            if (currentEnd > end)
            {
              revisionEnd = revision.Range.End;
              break;
            }
          }
          previousStart = revision.Range.Start;
          previousEnd = revision.Range.End;
        }
        else
          break;
      }
    }
    catch (Exception)
    {
    }
    if (revisionEnd == 0)
      revisionEnd = range.End;
    return revisionEnd + 1;
  }

  /// <summary>
  /// Returns false only when the text ends in character 7, the table end-of-cell mark, and nothing
  /// is left once it is dropped. The range end is pulled back by one when the mark is present.
  /// </summary>
  public bool IsEmptyCellRange(ref Word.Range range)
  {
    bool hasText = true;
    string text = range.Text;
    if (!string.IsNullOrEmpty(text) && (int) Convert.ToChar(text.Substring(text.Length - 1, 1)) == 7)
    {
      object Unit = Word.WdUnits.wdCharacter;
      object Count = (object) -1;
      range.MoveEnd(ref Unit, ref Count);
      if (string.IsNullOrEmpty(range.Text))
        hasText = false;
    }
    return hasText;
  }
}
