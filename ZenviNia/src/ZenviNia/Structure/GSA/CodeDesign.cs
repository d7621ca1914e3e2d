/*
 * Describes the steel, concrete and load design codes of a model as text records. A base class
 * keeps the code name. Each subclass renders a record whose layout depends on the GSAVersion
 * given, and v10 is used when no version is given.
 */
namespace ZenviNia.Structure.GSA
{
  public class GsaCode
  {
    internal string CodeName = "";
    public GsaCode() { }
    /// <summary>
    /// A null or empty name is replaced by a fixed table string. The parameterless constructor
    /// keeps the empty string instead.
    /// </summary>
    public GsaCode(string codeName) { CodeName = string.IsNullOrEmpty(codeName) ? EncodedStringTable.GetString(22405) : codeName; }
  }
  public class GsaCodeSteel : GsaCode
  {
    public bool mSecRestrainAxialBucklingMajor = true;
    public double mMaxAngleMajorAxisSecondaryBuckling = 15;
    public bool mSecRestrainAxialBucklingMinor = true;
    public double mMaxAngleMinorAxisSecondaryBuckling = 15;
    public bool mSecProvidesLatRestraintTopFlange = true;
    public double mMaxAngleAxisSecondaryLateral = 15;
    public bool mSecProvidesLatRestraintBotFlange;
    public bool mRestrainLatTorsionTopFlange;
    public bool mRestrainLatTorsionBtmFlange;
    public GsaCodeSteel() { }
    public GsaCodeSteel(string codeName) : base(codeName) { }

    public string ToString()
    {
      return ToString(GSAVersion.v10);
    }
    public string ToString(GSAVersion version)
    {
      // Versions above v6 get the name plus nine settings; v6 and below get only the name. The
      // lateral angle is written before the two flange flags, which is not field order. Each
      // boolean becomes one of two table strings.
      if (version > GSAVersion.v6)
      {
        string sep = EncodedStringTable.GetString(22741);
        string yes = EncodedStringTable.GetString(23306);
        string no = EncodedStringTable.GetString(22802);
        return EncodedStringTable.GetString(22664) + CodeName + sep + (mSecRestrainAxialBucklingMajor ? yes : no) + sep + mMaxAngleMajorAxisSecondaryBuckling.ToString(ggBasic.ni) + sep + (mSecRestrainAxialBucklingMinor ? yes : no) + sep + mMaxAngleMinorAxisSecondaryBuckling.ToString(ggBasic.ni) + sep + mMaxAngleAxisSecondaryLateral.ToString(ggBasic.ni) + sep + (mSecProvidesLatRestraintTopFlange ? yes : no) + sep + (mSecProvidesLatRestraintBotFlange ? yes : no) + sep + (mRestrainLatTorsionTopFlange ? yes : no) + sep + (mRestrainLatTorsionBtmFlange ? yes : no);
      }
      return EncodedStringTable.GetString(23327) + CodeName;
    }
  }
  public class GsaCodeConcrete : GsaCode
  {
    public GsaCodeConcrete() { }
    public GsaCodeConcrete(string codeName) : base(codeName) { }

    public string ToString()
    {
      return ToString(GSAVersion.v10);
    }
    public string ToString(GSAVersion version)
    {
      // Versions above v6 and the rest use different prefixes before the name.
      if (version > GSAVersion.v6)
        return EncodedStringTable.GetString(23350) + CodeName;
      return EncodedStringTable.GetString(23405) + CodeName;
    }
  }
  public class GsaCodeLoad : GsaCode
  {
    public GsaCodeLoad() { }
    public GsaCodeLoad(string codeName) : base(codeName) { }

    public string ToString()
    {
      return ToString(GSAVersion.v10);
    }
    public string ToString(GSAVersion version)
    {
      // The version is ignored, so every version gets the same prefix and name.
      return EncodedStringTable.GetString(23411) + CodeName;
    }
  }
}
