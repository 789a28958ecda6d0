/*
 * Places the results of a text check in an open Word document as grids of Range objects. Fixes
 * hands paragraph checks to FindParagraphs and term checks to FindTerms, then drops rows without a
 * main match and repacks the grids. FindTerms searches each form with TryFindText and ExecuteFind,
 * and rejects hits inside longer words through TouchesWordCharacter and IsFollowedByPunctuation.
 * When Find stops early it resumes from NextSearchBlock, whose started and continued flags
 * AddUniqueIndex resets. checkNumber and activeDocument are read throughout, wordApp only when
 * useSelection is on.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;

internal sealed class WordDocumentReplacer
{
  /// <summary>
  /// The calls in this class pass (0, total, 25, 0) once before a loop and (1, 0, 0, 0) for each
  /// step of it.
  /// </summary>
  public delegate void ProgressCallback(int addValue = 0, int topValue = 0, int proportion = 0, int advance = 0);

  private WordDocumentReplacer.ProgressCallback progressCallback;

  public BitFactory.Logging.MemoryLogger logger;

  /// <summary>
  /// Fixes sets this when it catches an exception; nothing in this class clears it.
  /// </summary>
  public bool hitError;

  /// <summary>
  /// Chooses how ExecuteFind searches: false runs Find on the given Range, true moves Word's
  /// Selection and searches from there through wordApp.
  /// </summary>
  public bool useSelection;

  public int checkNumber;

  public Word.Application wordApp;

  public Word.Document activeDocument;

  public TorvoTor.PerfectIt.Tests.Preferences preferences;

  public int wordVersion;

  /// <summary>
  /// Adds a handler without a lock: each pass reads the field, builds the combined delegate, and
  /// CompareExchange stores it only if the field still holds what was read; otherwise the loop
  /// retries with the newer value, so concurrent adds are not lost.
  /// </summary>
  public void AddCallback(WordDocumentReplacer.ProgressCallback callback)
  {
    WordDocumentReplacer.ProgressCallback current = this.progressCallback;
    WordDocumentReplacer.ProgressCallback previous;
    WordDocumentReplacer.ProgressCallback combined;
    bool retry;
    do
    {
      previous = current;
      combined = (WordDocumentReplacer.ProgressCallback) System.Delegate.Combine(previous, callback);
      current = System.Threading.Interlocked.CompareExchange<WordDocumentReplacer.ProgressCallback>(ref this.progressCallback, combined, previous);
      retry = (object) current != (object) previous;
    }
    while (retry);
  }

  /// <summary>
  /// The same retry loop with Delegate.Remove; removing the only handler leaves the field null,
  /// which turns progress reporting off.
  /// </summary>
  public void RemoveCallback(WordDocumentReplacer.ProgressCallback callback)
  {
    WordDocumentReplacer.ProgressCallback current = this.progressCallback;
    WordDocumentReplacer.ProgressCallback previous;
    WordDocumentReplacer.ProgressCallback remaining;
    bool retry;
    do
    {
      previous = current;
      remaining = (WordDocumentReplacer.ProgressCallback) System.Delegate.Remove(previous, callback);
      current = System.Threading.Interlocked.CompareExchange<WordDocumentReplacer.ProgressCallback>(ref this.progressCallback, remaining, previous);
      retry = (object) current != (object) previous;
    }
    while (retry);
  }

  /// <summary>
  /// Searches forward from range.Start and, on a match, leaves range on the found text and returns
  /// true. When the start point is inside a table, the current cell is tried first and then the
  /// text from the next cell up to range.End; any error in that cell handling falls back to a plain
  /// search from range.
  /// </summary>
  public bool TryFindText(Word.Document document, ref Word.Range range, string findText, bool option, bool matchWildcards)
  {
    object missing1 = Type.Missing;
    object missing2 = Type.Missing;
    Word.Range searchRange = document.Range(ref missing1, ref missing2);
    searchRange.SetRange(range.Start, range.Start);
    // Keeps at most the first 255 characters of findText, so a 300-character term is searched by
    // its first 255 alone.
    if (findText.Length > byte.MaxValue)
      findText = findText.Substring(0, byte.MaxValue);
    if (searchRange.Tables.Count > 0 && searchRange.End < searchRange.Tables.Item(1).Range.End)
    {
      try
      {
        // Steps right one character at a time until the collapsed range is inside a cell.
        while (searchRange.Cells.Count == 0)
        {
          object unit = Word.WdUnits.wdCharacter;
          object count = 1;
          searchRange.Move(ref unit, ref count);
        }
        // The cell is searched on its own only when the start is at or after the cell's start;
        // otherwise the whole range is searched.
        if (searchRange.Start >= searchRange.Cells.Item(1).Range.Start)
        {
          // Ends one character before the cell's end, leaving out the end-of-cell mark.
          searchRange.End = searchRange.Cells.Item(1).Range.End - 1;
          if (this.ExecuteFind(document, ref searchRange, findText, option, matchWildcards, false))
          {
            range.SetRange(searchRange.Start, searchRange.End);
            return true;
          }
          // For checkNumber 19 only the current cell is searched.
          if (this.checkNumber != 19)
          {
            // nextCell refers to the same Range object as searchRange, so the collapse and the
            // move change both: past the current cell to the next one, then widened to range.End.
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
        // Any error raised while handling cells ends in this plain search from range.
        if (this.ExecuteFind(document, ref range, findText, option, matchWildcards, false))
          return true;
      }
    }
    else if (this.ExecuteFind(document, ref range, findText, option, matchWildcards, false))
      return true;
    return false;
  }

  /// <summary>
  /// Runs one forward, case-insensitive Find that stops at the end of the story instead of
  /// wrapping, and returns whether it matched. Unless keepRange is true the search starts at the
  /// range's start point rather than being limited to the range. On a match range holds the found
  /// text.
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
      // Options are set as Find properties and Execute gets only the text; every other Execute
      // argument is Type.Missing, so these property values apply.
      range.Find.MatchCase = false;
      range.Find.MatchWildcards = matchWildcards;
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
      // A successful Range.Find.Execute redefines range as the matched text, which is how the
      // match reaches the caller through ref.
      if (range.Find.Execute(ref Text, ref MatchCase, ref MatchWholeWord, ref MatchWildcards, ref MatchSoundsLike, ref MatchAllWordForms, ref Forward, ref Wrap, ref Format, ref ReplaceWith, ref Replace, ref MatchKashida, ref MatchDiacritics, ref MatchAlefHamza, ref MatchControl))
      {
        found = true;
      }
      else
      {
        // After a failed wildcard search a second Find runs with a fixed string table text and
        // wildcards off; its result is ignored and found stays false.
        if (matchWildcards)
        {
          object FindText = StringTable.aj(1446256492);
          object MatchCase1 = null;
          object MatchWholeWord1 = null;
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
      // Selection mode: keepRange makes the range the selection; otherwise the selection goes to
      // the start of its story when that is not the main text story (errors ignored) and is then
      // set to range.Start.
      if (keepRange)
      {
        range.Select();
      }
      else
      {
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
      // This Find always runs without wildcards, whatever matchWildcards says, with any format
      // criteria cleared first.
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
        // Copies the selected match into range, since Selection.Find moved the selection and not
        // range.
        range.SetRange(((Word._Application) this.wordApp).Selection.Start, ((Word._Application) this.wordApp).Selection.End);
        found = true;
      }
    }
    return found;
  }

  /// <summary>
  /// Returns true when the character just before range, or, when checkEnd is set and none was found
  /// before, the character just after it, is an uppercase, lowercase, numeric or foreign letter as
  /// TextAdjuster judges it. openingPunctuation is only ever set to true, so the caller must start
  /// it at false.
  /// </summary>
  public bool TouchesWordCharacter(Word.Range range, ref bool openingPunctuation, bool checkEnd)
  {
    bool isWordCharacter = false;
    string originalText = range.Text;
    int start = range.Start;
    int end = range.End;
    // The character before is examined only when the range starts past position 1 and its first
    // character is not a particular string table character.
    if (range.Start > 1 && range.Text.Substring(0, 1) != StringTable.aj(1446256492))
    {
      --range.Start;
      // If moving Start back by one leaves Text unchanged, no visible character was added and
      // nothing is tested.
      if (originalText != range.Text)
      {
        // Usual case: the text grew by exactly one character, which is tested; one found in a
        // string table list is reported as opening punctuation instead of a word character.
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
          // Text grew by more than one character: the original text is located in the wider text
          // and the character right before it is tested; when it is not found or starts at 0,
          // nothing is tested.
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
    // The after-check runs only when no word character was found before, and starts from the
    // original bounds.
    if (checkEnd && !isWordCharacter)
    {
      range.Start = start;
      range.End = end;
      string lastCharacter = range.Text.Substring(range.Text.Length - 1, 1);
      // No character is added when the range's last character is one of two string table
      // characters.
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
    // Bounds are put back on every path, because range is the caller's object and was changed in
    // place above.
    range.Start = start;
    range.End = end;
    return isWordCharacter;
  }

  /// <summary>
  /// Returns true when what follows range is not a letter, digit or foreign letter, so the term
  /// ends there. End is first moved one position at a time, at most 20 times, until Text is longer
  /// than the original; extension counts those steps so End can be taken back afterwards.
  /// </summary>
  public bool IsFollowedByPunctuation(ref Word.Range range)
  {
    bool isPunctuation = false;
    string originalText = range.Text;
    int extension = 0;
    int attempt;
    // Positions that leave Text no longer are stepped over; if all 20 steps add nothing, the
    // character examined is the range's own last one.
    for (attempt = 0; range.Text.Length <= originalText.Length && attempt < 20; ++attempt)
    {
      ++range.End;
      ++extension;
    }
    string lastCharacter = range.Text.Substring(range.Text.Length - 1, 1);
    // First kind: one of two string table characters follows, and the character after it decides.
    // If that is a word character End goes back by extension + 1, otherwise by extension, so range
    // ends including the one following character.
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
        if (!isPunctuation)
          range.End -= extension + 1;
        else
          range.End -= extension;
      }
    }
    else if (lastCharacter == StringTable.aj(1446265518) || lastCharacter == StringTable.aj(1446270542))
    {
      // Second kind: one of two other string table characters follows; End is restored and the
      // result is true without a further test.
      range.End -= extension;
      isPunctuation = true;
    }
    else
    {
      // Any other following character gives true unless it is a letter, digit or foreign letter: a
      // comma gives true, a letter false.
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
  /// already present. A zero matters only when found at slot 1. For a new value started, continued
  /// and paragraphIndex are reset.
  /// </summary>
  public bool AddUniqueIndex(ref int[] indexes, ref int count, int value, ref bool started, ref bool continued, ref int paragraphIndex)
  {
    bool exists = false;
    // Grows before any write once count reaches the last slot, to Length + count entries. Example:
    // a new int[2] holding one value (count 1, upper bound 1) becomes 3 long; at count 2 it
    // becomes 5.
    if (count >= indexes.GetUpperBound(0))
    {
      int[] grown = new int[indexes.Length + count];
      for (int index = 0; index < indexes.Length; ++index)
        grown[index] = indexes[index];
      indexes = grown;
    }
    if (count != 0)
    {
      // Linear scan of slots 1..count; reaching the last slot without a match appends value at
      // count + 1, which the growth above made room for.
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
      started = false;
      continued = false;
      paragraphIndex = 0;
    }
    return exists;
  }

  /// <summary>
  /// Moves range to the next stretch where FindTerms should resume after Find came back empty, and
  /// returns true when there is none. started and continued are shared with AddUniqueIndex, which
  /// clears them whenever a new hit is accepted. Once both flags are set, the next call takes the
  /// paragraph path without advancing, returns true and clears both.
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
    // Tables are tried on a first call only when range contains one, and on any later call until
    // continued is set.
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
        // Without a pattern the table is not scanned and the search skips past it.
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
        // The span from rangeEnd to the end of the first table in range is split into 2 parts
        // below 100 characters, 4 below 500, else 8. Example: 300 gives 4 parts of 75, part 2
        // running from rangeEnd + 75 to rangeEnd + 150; integer division drops any remainder.
        int parts = length >= 100 ? (length >= 500 ? 8 : 4) : 2;
        int partLength = length / parts;
        for (int index = 1; index <= parts; ++index)
        {
          int partStart = rangeEnd + (index - 1) * partLength;
          int partEnd = partStart + partLength;
          range.SetRange(partStart, partEnd);
          range.Find.MatchWildcards = true;
          // A string table prefix, after one substitution, is added only when missing, so the
          // pattern changes once per call and the caller's string stays as it was.
          if (pattern.IndexOf(StringTable.aj(1446250290)) == -1)
          {
            pattern = pattern.Replace(StringTable.aj(1446257206), StringTable.aj(1446270596));
            pattern = StringTable.aj(1446250290) + pattern;
          }
          // A part holding only an end-of-cell mark is not searched; HasTextBesideCellMark also
          // trims that mark from the part.
          if (this.HasTextBesideCellMark(ref range))
          {
            if (range.Find.Execute((object) pattern, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing, (object) Type.Missing))
            {
              int start = range.Start;
              // A match at or before rangeEnd does not count; a later one keeps the whole part as
              // the next block and ends the call with false.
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
      // Continues from the character past the first table to the document's end; with no table in
      // range tableEnd stays 0 and the block starts at position 1.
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
        range.SetRange(tableEnd + 1, document.Content.End);
        searchParagraphs = false;
      }
    }
    if (searchParagraphs)
    {
      // The current paragraph number is paragraphIndex when positive, otherwise the count of
      // paragraphs from the document start to range's first paragraph.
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
        object docStart = 0;
        object paragraphStart = range.Paragraphs.Item(1).Range.Start;
        paragraph = document.Range(ref docStart, ref paragraphStart).Paragraphs.Count;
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
        // Column 2 of the grouped table is jumped to when it lies past the paragraph; otherwise
        // the step is 50, or further to row paragraph + 1's column 2. Example: paragraph 10,
        // groups[10, 2] = 10, groups[11, 2] = 30, 200 rows: 30 is not past 60, so the block starts
        // after paragraph 60.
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
  /// Returns one past the end of the first revision in the paragraph that starts before range and
  /// ends after it, else one past the paragraph's end. Example: range 100-110 inside a revision
  /// 90-130 gives 131. range is left expanded to its paragraph. The walk stops at a revision
  /// sharing the previous one's start or end (the first is compared with 0), after twice the
  /// revision count, or on any error.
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
  /// When Text ends with character 7, which Word uses in end-of-cell marks, End moves back one
  /// character and the result is false only if nothing is left; the trim stays on range either way.
  /// Null or empty text gives true.
  /// </summary>
  public bool HasTextBesideCellMark(ref Word.Range range)
  {
    bool hasText = true;
    string text = range.Text;
    if (!string.IsNullOrEmpty(text) && Convert.ToChar(text.Substring(text.Length - 1, 1)) == 7)
    {
      object Unit = Word.WdUnits.wdCharacter;
      object Count = -1;
      range.MoveEnd(ref Unit, ref Count);
      if (string.IsNullOrEmpty(range.Text))
        hasText = false;
    }
    return hasText;
  }

  /// <summary>
  /// Turns a check's result grids into document ranges. Each result row gets its main matches (the
  /// form to change), its reverse matches (the other form) and, as extra matches, those standing
  /// in headings or references the check left out. Columns 0 and 1 of countResults and of
  /// extraCountResults become the numbers of ranges found; rows SearchFunctions.GoPastResults
  /// passes over, and rows left without a main match, are dropped, and when no row is left every
  /// grid is null. The paragraph checks (20-30) give a row per paragraph: those rows are grouped
  /// by column 0 and kept in classicCounts. An error raises hitError and goes to the logger.
  /// </summary>
  public void Fixes(
    int[] expectedTypes,
    ref Word.Range[,] mainMatches,
    ref Word.Range[,] reverseMatches,
    ref Word.Range[,] extraMainMatches,
    ref Word.Range[,] extraReverseMatches,
    ref string[,] stringResults,
    ref int[,] countResults,
    ref int[,] extraCountResults,
    ref int[,] classicCounts,
    TorvoTor.PerfectIt.Tests.SectionsOfDocument sections,
    TorvoTor.PerfectIt.Tests.Test test,
    string pattern)
  {
    try
    {
      // Check 32 comes here even when it found nothing.
      if (countResults == null || stringResults == null)
        return;
      // SearchFunctions gets the check number and the raw strings before ResultsBasedOnParagraph
      // picks the paragraph or the term search.
      TorvoTor.PerfectIt.Tests.SearchFunctions search = new TorvoTor.PerfectIt.Tests.SearchFunctions();
      search.FunctionChooser = this.checkNumber;
      search.arrStringResults = stringResults;
      List<Word.Range>[,] found;
      if (search.ResultsBasedOnParagraph())
        found = this.FindParagraphs(expectedTypes, ref stringResults, ref countResults, ref classicCounts, test);
      else
        found = this.FindTerms(expectedTypes, ref stringResults, ref countResults, sections, search, pattern);
      // A row is shown when it has main matches in the text.
      bool[] keep = new bool[found.GetLength(0)];
      // width is the longest of the four lists over the kept rows, at least 1, and sizes every
      // grid's second dimension. Example: kept rows with list counts (2, 0, 1, 0) and (1, 3, 0, 0)
      // give width 3.
      int rows = 0;
      int width = 1;
      for (int row = 0; row < keep.Length; ++row)
      {
        keep[row] = found[row, 0].Count > 0;
        if (!keep[row])
          continue;
        for (int list = 0; list < 4; ++list)
          width = Math.Max(width, found[row, list].Count);
        ++rows;
      }
      if (rows == 0)
      {
        mainMatches = reverseMatches = extraMainMatches = extraReverseMatches = null;
        stringResults = null;
        countResults = extraCountResults = null;
        return;
      }
      bool hasReverse = search.ReverseExists();
      Word.Range[][,] grids = new Word.Range[4][,];
      for (int list = 0; list < 4; ++list)
        grids[list] = list % 2 == 1 && !hasReverse ? null : new Word.Range[rows, width];
      string[,] keptStrings = new string[rows, stringResults.GetLength(1)];
      int[,] keptCounts = new int[rows, countResults.GetLength(1)];
      extraCountResults = new int[rows, 2];
      // kept is the packed row index, so row j of every output grid is the j-th kept row.
      int kept = 0;
      for (int row = 0; row < keep.Length; ++row)
      {
        if (!keep[row])
          continue;
        for (int column = 0; column < keptStrings.GetLength(1); ++column)
          keptStrings[kept, column] = stringResults[row, column];
        for (int column = 0; column < keptCounts.GetLength(1); ++column)
          keptCounts[kept, column] = countResults[row, column];
        for (int list = 0; list < 4; ++list)
        {
          if (grids[list] == null)
            continue;
          for (int item = 0; item < found[row, list].Count; ++item)
            grids[list][kept, item] = found[row, list][item];
        }
        extraCountResults[kept, 0] = found[row, 2].Count;
        extraCountResults[kept, 1] = found[row, 3].Count;
        ++kept;
      }
      mainMatches = grids[0];
      reverseMatches = grids[1];
      extraMainMatches = grids[2];
      extraReverseMatches = grids[3];
      // Check 16 is shown as one set whose item j is row j's abbreviation, so its string rows
      // stay as they are.
      if (this.checkNumber != 16)
        stringResults = keptStrings;
      countResults = keptCounts;
    }
    catch (Exception ex)
    {
      this.hitError = true;
      if (this.logger != null)
        this.logger.Log(BitFactory.Logging.LogSeverity.Error, "Fixes could not place the results of check " + this.checkNumber + " in the document.", ex);
    }
  }

  /// <summary>
  /// Finds the forms of every result row in the document (Find ignores case) and gives each hit
  /// to the row and direction SearchFunctions.GetGroup names. Returns per row the main, reverse,
  /// extra main and extra reverse ranges, and sets count columns 0 and 1 to the first two.
  /// </summary>
  private List<Word.Range>[,] FindTerms(
    int[] expectedTypes,
    ref string[,] stringResults,
    ref int[,] countResults,
    TorvoTor.PerfectIt.Tests.SectionsOfDocument sections,
    TorvoTor.PerfectIt.Tests.SearchFunctions search,
    string pattern)
  {
    Word.Document document = this.activeDocument;
    int rows = countResults.GetLength(0);
    // Prepares the SearchFunctions instance before any row is searched: blnReverseExists is read
    // from it in the row loop, and the upper-case form arrays get one slot per row.
    search.ReverseExists();
    search.Delimited();
    search.BeforeAndAfter();
    search.arrMainStringsUCase = new string[rows];
    search.arrReverseStringsUCase = new string[rows];
    search.SetUpGroupArrays();
    // Checks 4, 5 and 9 keep the forms they search in columns 2 and 3, "|"-separated.
    int formColumn = this.checkNumber == 4 || this.checkNumber == 5 || this.checkNumber == 9 ? 2 : 0;
    // hits and hitRows run in parallel: each accepted range and the row whose form found it. Only
    // check 32 uses that row; every other hit gets its row from GetGroup.
    List<Word.Range> hits = new List<Word.Range>();
    List<int> hitRows = new List<int>();
    // A form is searched once, compared in upper case, over all rows and both directions.
    HashSet<string> searched = new HashSet<string>();
    // Every hit start so far, in AddUniqueIndex's 1-based list shared by all forms, so a position
    // an earlier form found is not taken again.
    int[] starts = new int[2];
    int startCount = 0;
    // The check's own counts say which rows are worth placing at all.
    bool[] passed = new bool[rows];
    if (this.progressCallback != null)
      this.progressCallback(0, rows, 25, 0);
    for (int row = 0; row < rows; ++row)
    {
      if (this.progressCallback != null)
        this.progressCallback(1, 0, 0, 0);
      passed[row] = search.GoPastResults(row, countResults);
      // Direction 0 reads column formColumn and direction 1 the next one, the latter only when
      // blnReverseExists: check 4 reads columns 2 and 3, most checks 0 and 1.
      for (int direction = 0; direction < 2 && !passed[row] && (direction == 0 || search.blnReverseExists); ++direction)
      {
        string forms = stringResults[row, formColumn + direction];
        if (string.IsNullOrEmpty(forms))
          continue;
        foreach (string form in forms.Split('|'))
        {
          if (form.Length == 0 || !searched.Add(form.ToUpper()))
            continue;
          // Each form is searched from the sections' start point (0 without sections) to the
          // document's end, with fresh retry state.
          object blockStart = sections == null ? 0 : sections.StartPoint;
          object blockEnd = document.Content.End;
          Word.Range block = document.Range(ref blockStart, ref blockEnd);
          bool started = false;
          bool continued = false;
          int paragraphIndex = 0;
          int accepted = 0;
          while (true)
          {
            object hitStart = block.Start;
            object hitEnd = block.End;
            Word.Range hit = document.Range(ref hitStart, ref hitEnd);
            if (this.TryFindText(document, ref hit, form, false, false))
            {
              block.SetRange(hit.End, document.Content.End);
              // A new position counts as progress: AddUniqueIndex then resets the retry state
              // NextSearchBlock keeps. A hit met again after a retry is not taken twice.
              if (this.AddUniqueIndex(ref starts, ref startCount, hit.Start, ref started, ref continued, ref paragraphIndex))
                continue;
              // A hit outside what sections allows is dropped, yet its start stays recorded as
              // found.
              if (sections != null && !sections.IsRangeAllowed(hit.Start, hit.End))
                continue;
              // Word's Find knows no word edges, so a hit inside a longer word is none. Checks
              // that allow a possessive or plural ending look past the term with
              // IsFollowedByPunctuation; check 6 takes in the rest of the word below.
              bool openingPunctuation = false;
              bool inWord = this.TouchesWordCharacter(hit, ref openingPunctuation, !search.blnAllowApostropheOrS && this.checkNumber != 6);
              if (!inWord && search.blnAllowApostropheOrS)
                inWord = !this.IsFollowedByPunctuation(ref hit);
              if (inWord)
                continue;
              hits.Add(hit);
              hitRows.Add(row);
              ++accepted;
              continue;
            }
            // Word's Find can stop short (in tables, for one); while the check counted more of
            // this form than were found, the search goes on from the next block.
            if (accepted >= countResults[row, direction] || expectedTypes == null || this.NextSearchBlock(document, ref started, ref continued, ref block, expectedTypes, paragraphIndex, pattern))
              break;
          }
        }
      }
    }

    // The hits in document order, the longer first where two start together; a hit inside one
    // already taken is not another match.
    int[] order = new int[hits.Count];
    for (int index = 0; index < order.Length; ++index)
      order[index] = index;
    // order holds indexes into hits, so sorting it keeps hits and hitRows aligned. Example: hits
    // 10-15, 10-20 and 12-14 sort as 10-20, 10-15, 12-14; once 10-20 is taken, the other two start
    // before takenEnd 20 and are skipped.
    Array.Sort(order, (x, y) => hits[x].Start != hits[y].Start ? hits[x].Start.CompareTo(hits[y].Start) : hits[y].End.CompareTo(hits[x].End));
    List<Word.Range>[,] found = WordDocumentReplacer.NewLists(rows);
    // located holds each row's running main and reverse counts for AcroFilter; stopped marks rows
    // AcroFilter has closed; spanFound marks rows of checks 11 and 18 whose defining span has been
    // met.
    int[,] located = new int[rows, 2];
    bool[] stopped = new bool[rows];
    bool[] spanFound = new bool[rows];
    // takenEnd moves only when a hit is accepted, so a skipped hit never hides a later one.
    int takenEnd = -1;
    foreach (int index in order)
    {
      Word.Range hit = hits[index];
      if (hit.Start < takenEnd)
        continue;
      string text = hit.Text;
      bool isMain = false;
      bool isReverse = false;
      bool lookAgain = true;
      int row;
      // SearchFunctions sets up no forms for check 32: a heading is the row it was searched for,
      // written as the row gives it.
      if (this.checkNumber == 32)
      {
        row = hitRows[index];
        isMain = text == stringResults[row, 0];
      }
      else
      {
        search.GetTester(ref text);
        row = search.GetGroup(ref isMain, ref isReverse, countResults, ref lookAgain);
      }
      // A hit matching neither form, or belonging to a passed or stopped row, is dropped without
      // moving takenEnd.
      if (!(isMain || isReverse) || passed[row] || stopped[row])
        continue;
      // A find word holding a capital (group 1 of checks 3, 6, 7 and 8) counts only in its own
      // case.
      if ((this.checkNumber == 3 || this.checkNumber == 6 || this.checkNumber == 7 || this.checkNumber == 8) && countResults[row, 2] == 1 && hit.Text != stringResults[row, isMain ? 0 : 1])
        continue;
      // Checks 11 and 18 report what follows the defining span: for 11 the span is the reverse
      // form, for 18 the main one.
      if (this.checkNumber == 11 || this.checkNumber == 18)
      {
        if (this.checkNumber == 11 ? isReverse : isMain)
          spanFound[row] = true;
        else if (!spanFound[row])
          continue;
      }
      // The hit grows one character at a time while the new last character is a letter; the loop
      // also stops when End cannot move, and End then returns to the last good position, so a stem
      // followed by an s and a full stop ends after the s.
      if (this.checkNumber == 6)
      {
        int end;
        do
        {
          end = hit.End;
          ++hit.End;
        }
        while (hit.End > end && char.IsLetter(hit.Text, hit.Text.Length - 1));
        hit.End = end;
      }
      bool inText = sections == null || sections.IsRangeOutsideOfHeaders(hit.Start, hit.End) && sections.IsRangeOutsideOfReferences(hit.Start, hit.End);
      // List 0 is main in the text, 1 reverse in the text, 2 main in headings or references, 3
      // reverse there; a reverse hit in a heading goes to list 3, and for checks 12 and 18 also to
      // list 2 through list - 1.
      int list = (isMain ? 0 : 1) + (inText ? 0 : 2);
      found[row, list].Add(hit);
      // The last main item of check 12 is the definition (its reverse match); check 18's full
      // forms after the span are its main items too.
      if ((this.checkNumber == 12 || this.checkNumber == 18) && isReverse)
        found[row, list - 1].Add(hit);
      takenEnd = hit.End;
      located[row, 0] = found[row, 0].Count;
      located[row, 1] = found[row, 1].Count;
      // AcroFilter reads this row's counts in located; when it leaves lookAgain false the row
      // takes no more hits.
      search.AcroFilter(ref lookAgain, located, row, string.Empty, isReverse);
      stopped[row] = !lookAgain;
    }

    // Example: four rows where row 2 has no main match give one list of three ranges, three string
    // rows in row order and singleCounts[0, 0] = 3; reverse and extra ranges are dropped.
    if (this.checkNumber == 16)
    {
      // One set: item j is the first use of row j's abbreviation, so rows without one go.
      List<Word.Range>[,] single = WordDocumentReplacer.NewLists(1);
      List<int> withUse = new List<int>();
      for (int row = 0; row < rows; ++row)
      {
        if (found[row, 0].Count == 0)
          continue;
        single[0, 0].Add(found[row, 0][0]);
        withUse.Add(row);
      }
      string[,] usedStrings = new string[withUse.Count, stringResults.GetLength(1)];
      for (int row = 0; row < withUse.Count; ++row)
      {
        for (int column = 0; column < usedStrings.GetLength(1); ++column)
          usedStrings[row, column] = stringResults[withUse[row], column];
      }
      stringResults = usedStrings;
      int[,] singleCounts = new int[1, countResults.GetLength(1)];
      singleCounts[0, 0] = withUse.Count;
      countResults = singleCounts;
      return single;
    }
    // Without a reverse form column 1 keeps the check's count (check 19's descriptions read it).
    int[,] counts = (int[,]) countResults.Clone();
    for (int row = 0; row < rows; ++row)
    {
      counts[row, 0] = found[row, 0].Count;
      if (search.blnReverseExists)
        counts[row, 1] = found[row, 1].Count;
    }
    countResults = counts;
    return found;
  }

  /// <summary>
  /// Paragraph checks: groups the rows (one per paragraph, column 0 the group, 1 the value found,
  /// 2 the one expected) in order of first appearance. Paragraphs that differ are main matches,
  /// those that agree reverse ones; checks 27, 29 and 30 show all their paragraphs as main
  /// matches, and check 30 marks the ones in step in column 0 of its string row. A range is the
  /// part of the paragraph the fix works on.
  /// </summary>
  private List<Word.Range>[,] FindParagraphs(
    int[] expectedTypes,
    ref string[,] stringResults,
    ref int[,] countResults,
    ref int[,] classicCounts,
    TorvoTor.PerfectIt.Tests.Test test)
  {
    // classicCounts keeps the original grid, one row per paragraph numbered from 1, while
    // countResults and stringResults are rebuilt with one row per group.
    classicCounts = countResults;
    string[,] classicStrings = stringResults;
    IxvoTro.GatherInfo gather = new IxvoTro.GatherInfo(this.activeDocument);
    int[] localTypes = expectedTypes == null ? null : test.TransformToLocal(expectedTypes);
    int paragraphs = Math.Min(classicCounts.GetUpperBound(0), this.activeDocument.Paragraphs.Count);
    int[] groups = new int[2];
    int groupCount = 0;
    bool started = false;
    bool continued = false;
    int paragraphIndex = 0;
    // First pass: the distinct non-zero values of column 0 go into AddUniqueIndex's 1-based list
    // in order of appearance; the flags it resets are not used here.
    for (int paragraph = 1; paragraph <= paragraphs; ++paragraph)
    {
      if (classicCounts[paragraph, 0] != 0)
        this.AddUniqueIndex(ref groups, ref groupCount, classicCounts[paragraph, 0], ref started, ref continued, ref paragraphIndex);
    }
    List<Word.Range>[,] found = WordDocumentReplacer.NewLists(groupCount);
    // At least 3 columns, since column 2 receives the group's value.
    countResults = new int[groupCount, Math.Max(3, classicCounts.GetLength(1))];
    stringResults = new string[groupCount, classicStrings.GetLength(1)];
    if (this.progressCallback != null)
      this.progressCallback(0, paragraphs, 25, 0);
    for (int paragraph = 1; paragraph <= paragraphs; ++paragraph)
    {
      if (this.progressCallback != null)
        this.progressCallback(1, 0, 0, 0);
      if (classicCounts[paragraph, 0] == 0)
        continue;
      // Slot k of the 1-based list is group k - 1. Example: column 0 values 5, 0, 7, 5 for
      // paragraphs 1 to 4 give groups 5 and 7, and paragraph 4 maps to group 0.
      int group = Array.IndexOf(groups, classicCounts[paragraph, 0], 1, groupCount) - 1;
      // The first paragraph of a group supplies its value for column 2, its columns from 3 on and
      // its string row.
      if (found[group, 0].Count + found[group, 1].Count == 0)
      {
        countResults[group, 2] = classicCounts[paragraph, 0];
        for (int column = 3; column < classicCounts.GetLength(1); ++column)
          countResults[group, column] = classicCounts[paragraph, column];
        for (int column = 0; column < classicStrings.GetLength(1); ++column)
          stringResults[group, column] = classicStrings[paragraph, column];
      }
      bool inStep = classicCounts[paragraph, 1] == classicCounts[paragraph, 2];
      bool allShown = this.checkNumber == 27 || this.checkNumber == 29 || this.checkNumber == 30;
      Word.Range range = this.ParagraphRange(gather, paragraph, localTypes);
      if (!inStep || allShown)
      {
        // The item's index goes between two UnpairedIndex markers, so the third main item, when in
        // step, appends UnpairedIndex2UnpairedIndex.
        if (this.checkNumber == 30 && inStep)
          stringResults[group, 0] += "UnpairedIndex" + found[group, 0].Count + "UnpairedIndex";
        found[group, 0].Add(range);
      }
      // Check 30 puts an in-step paragraph in both lists; checks 27 and 29 never fill the reverse
      // list.
      if (inStep && this.checkNumber != 27 && this.checkNumber != 29)
        found[group, 1].Add(range);
      countResults[group, 0] = found[group, 0].Count;
      countResults[group, 1] = found[group, 1].Count;
    }
    return found;
  }

  /// <summary>
  /// The part of a paragraph a paragraph check's fix works on, as GatherInfo reads it: the end
  /// punctuation (21, 22, 25), the first word (23, 24), the heading without its mark and spacing
  /// (20, 26), or the paragraph without its mark.
  /// </summary>
  private Word.Range ParagraphRange(IxvoTro.GatherInfo gather, int paragraph, int[] localTypes)
  {
    Word.Range range = this.activeDocument.Paragraphs.Item(paragraph).Range;
    switch (this.checkNumber)
    {
      case 21:
      case 22:
      case 25:
        gather.GetRangeForTablePunctuation(ref range, true, 0);
        break;
      case 23:
      case 24:
        string firstWord = string.Empty;
        // listFormatted is false only when paragraph types are given, this paragraph's local type
        // is 7 and it has no list numbering; the value goes to FindNumberOfFirstWordNumberedList,
        // which picks the word.
        bool listFormatted = localTypes == null || localTypes[paragraph] != 7 || range.ListFormat.ListType != Word.WdListType.wdListNoNumbering;
        range = range.Words.Item(gather.FindNumberOfFirstWordNumberedList(range, ref firstWord, 0, listFormatted));
        // A word takes its trailing spaces; the fix replaces the word alone.
        while (range.Text.Length > 1 && range.Text.EndsWith(" "))
          --range.End;
        break;
      case 20:
      case 26:
        gather.AdjustParaForHeading(ref range);
        break;
      default:
        gather.fnRemoveParaMarks(ref range);
        break;
    }
    return range;
  }

  /// <summary>
  /// Builds a rows × 4 grid of new empty lists, in the order main, reverse, extra main, extra
  /// reverse; rows 0 gives an empty grid.
  /// </summary>
  private static List<Word.Range>[,] NewLists(int rows)
  {
    List<Word.Range>[,] lists = new List<Word.Range>[rows, 4];
    for (int row = 0; row < rows; ++row)
    {
      for (int list = 0; list < 4; ++list)
        lists[row, list] = new List<Word.Range>();
    }
    return lists;
  }
}
