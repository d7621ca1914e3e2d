/*
 * Holds a member-end definition, made of one restraint and one release at each end. It writes them
 * as a record: a header token, optional extra text, then id, name, restraint text and the two
 * release texts. RestraintToString and ReleaseToString produce that text.
 */
namespace ZenviNia.Structure.Elements {
  public class StructMemberEnd : StructObj {
    internal Restraint Restraint2;
    internal Release ReleaseStart;
    internal Release ReleaseEnd;

    public StructMemberEnd() {
    }

    internal StructMemberEnd(int id, string name, Restraint restraint, Release releaseStart, Release releaseEnd) : base(id, name) {
      Restraint2 = restraint;
      ReleaseStart = releaseStart;
      ReleaseEnd = releaseEnd;
    }

    private static string RestraintToString(Restraint restraint) {
      switch (restraint) {
        case Restraint.FullRotational:
          return EncodedStringTable.GetString(27890);
        case Restraint.PartialRotational:
          return EncodedStringTable.GetString(27908);
        case Restraint.TopFlangeLateral:
          return EncodedStringTable.GetString(27955);
        default:
          // Pinned, Fixed and Free have no token of their own and are written by enum name.
          return restraint.ToString();
      }
    }

    private static string ReleaseToString(Release release) {
      switch (release) {
        case Release.None:
          return EncodedStringTable.GetString(28027);
        case Release.x:
          return EncodedStringTable.GetString(28032);
        case Release.y:
          return EncodedStringTable.GetString(28653);
        case Release.z:
          return EncodedStringTable.GetString(28665);
        case Release.xy:
          return EncodedStringTable.GetString(28669);
        case Release.yz:
          return EncodedStringTable.GetString(28657);
        case Release.zx:
          return EncodedStringTable.GetString(21327);
        // All, and any value outside the named members, share this default token.
        default:
          return EncodedStringTable.GetString(21337);
      }
    }

    public override string ToString(GSAVersion version) {
      string record = EncodedStringTable.GetString(21332);
      if (extraText != "" || analysisModel.IncludeHidden) {
        if (analysisModel.IncludeHidden) {
          // The replaced text is stored back into extraText, so repeated calls apply the
          // replacement again.
          extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(21369), EncodedStringTable.GetString(21772));
        }
        record = record + EncodedStringTable.GetString(22412) + extraText;
      }
      string delimiter = EncodedStringTable.GetString(22407);
      // The two release texts are joined with no delimiter between them.
      return record + delimiter + objectId.ToString() + delimiter + objectName + delimiter + RestraintToString(Restraint2) + delimiter + ReleaseToString(ReleaseStart) + ReleaseToString(ReleaseEnd);
    }

    public enum Release {
      None = 0,
      x = 1,
      y = 2,
      z = 3,
      xy = 4,
      yz = 5,
      zx = 6,
      All = 7,
    }

    /// <summary>
    /// StructMember1d writes these same values by enum name, without the tokens RestraintToString
    /// uses.
    /// </summary>
    public enum Restraint {
      Pinned = 0,
      Fixed = 1,
      Free = 2,
      FullRotational = 3,
      PartialRotational = 4,
      TopFlangeLateral = 5,
    }
  }
}
