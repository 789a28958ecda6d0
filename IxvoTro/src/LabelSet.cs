internal sealed partial class LabelSet
{
  public LabelSet.OptionGroup options;
  public string[] labels;
  public string[] keys;
  public bool[] flags;

  /// <summary>
  /// labels, keys and flags are parallel arrays of the same length; keys[i] belongs to labels[i].
  /// All flags start false.
  /// </summary>
  public LabelSet()
  {
    this.labels = new string[5]
    {
      StringTable.aj(1446249845),
      StringTable.aj(1446249811),
      StringTable.aj(1446249861),
      StringTable.aj(1446249964),
      StringTable.aj(1446249946)
    };
    this.keys = new string[this.labels.Length];
    this.keys[0] = StringTable.aj(1446249476);
    this.keys[1] = StringTable.aj(1446249501);
    this.keys[2] = StringTable.aj(1446249598);
    this.keys[3] = StringTable.aj(1446249642);
    this.keys[4] = StringTable.aj(1446249609);
    this.flags = new bool[this.labels.Length];
  }

  /// <summary>
  /// The five bubble-help hints, as indexes into labels, keys and flags. The last four names are
  /// the occasions a hint is shown on and share the index of the hint they show: the first list
  /// hint for the hit rate, the second for check 8's grammar choices, the radio hint for the
  /// explanatory text, the label hint for the abbreviation checks (initial capitals).
  /// </summary>
  public enum OptionGroup
  {
    btnCheckQuotes = 0,
    lstCommonErrorsData = 1,
    lstCommonErrorsDataTwo = 2,
    radCommaQuotes = 3,
    lblDifferenceBetweenQuotes = 4,
    HitRate = lstCommonErrorsData,
    Grammar = lstCommonErrorsDataTwo,
    ExplanatoryText = radCommaQuotes,
    InitCaps = lblDifferenceBetweenQuotes
  }
}
