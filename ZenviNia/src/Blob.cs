/*
 * Holds small records that pair an id and a name with a Dimension and a Blob, and turns them into
 * text. It can also turn three integers and a scale into text. Each text form joins the values
 * with prefix and separator strings taken from EncodedStringTable.
 */
using ZenviNia.Structure.GSA;

internal class IndexedValueRecord
{
  internal int FirstValue, SecondValue, ThirdValue;
  internal double Scale;
  internal static string FormatIndexedValues(int first, int second, int third, double scale)
  {
    // The values are joined in argument order. The first separator differs from the one repeated
    // between the later values.
    return EncodedStringTable.GetString(22251) + first.ToString() + EncodedStringTable.GetString(22264) + second.ToString() + EncodedStringTable.GetString(22264) + third.ToString() + EncodedStringTable.GetString(22264) + scale.ToString();
  }
}

internal class NamedDimensionBlob
{
  internal string Name;
  internal Dimension Dimension;
  internal Blob Blob;
  internal int Id;
  internal NamedDimensionBlob(int id, string name, Dimension dimension, Blob blob)
  {
    Id = id;
    Name = name;
    Dimension = dimension;
    Blob = blob;
  }
}

internal class DimensionEntry : NamedDimensionBlob
{
  internal DimensionEntry(int id, string name, Dimension dimension, Blob blob) : base(id, name, dimension, blob) { }
  /// <summary>
  /// Uses the same value order as ToString, but with its own prefix and separator. It can format
  /// the values without building an entry first.
  /// </summary>
  internal static string FormatDimensionEntry(int id, string name, Dimension dimension, Blob blob)
  {
    return EncodedStringTable.GetString(22302) + id.ToString() + EncodedStringTable.GetString(22305) + name + EncodedStringTable.GetString(22305) + dimension.ToString() + EncodedStringTable.GetString(22305) + blob.ToString();
  }
  public override string ToString()
  {
    return EncodedStringTable.GetString(22311) + Id.ToString() + EncodedStringTable.GetString(22346) + Name + EncodedStringTable.GetString(22346) + Dimension.ToString() + EncodedStringTable.GetString(22346) + Blob.ToString();
  }
}

internal class BlobEntry : NamedDimensionBlob
{
  internal BlobEntry(int id, string name, Dimension dimension, Blob blob) : base(id, name, dimension, blob) { }
  /// <summary>
  /// Writes the same four values in the same order as DimensionEntry.ToString. Only the table
  /// strings used as prefix and separator differ.
  /// </summary>
  public override string ToString()
  {
    return EncodedStringTable.GetString(22344) + Id.ToString() + EncodedStringTable.GetString(22355) + Name + EncodedStringTable.GetString(22355) + Dimension.ToString() + EncodedStringTable.GetString(22355) + Blob.ToString();
  }
}
