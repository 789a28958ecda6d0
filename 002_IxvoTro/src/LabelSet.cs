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
}
