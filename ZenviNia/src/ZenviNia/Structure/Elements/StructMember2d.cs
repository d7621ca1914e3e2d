/*
 * Describes a two-dimensional structural member and writes it as one delimited record, only for
 * versions from v10_1 on. ApplyAttributes takes the settings from a StructMember2dAtts bundle. The
 * outline comes from a Topology2dMember, which keeps node IDs rather than nodes and prints the
 * perimeter followed by bracketed voids, lines and points. NodeList groups nodes together with
 * their joined IDs, and two static helpers take outer and inner loop curves from a Rhino Brep.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements {
  public class StructMember2d : StructMember {
    internal ANALYSISTYPE AnalysisType;
    internal Topology2dMember Topology;
    internal double OffsetZ;
    internal bool OffsetAutoInternal = true;

    public StructMember2d() {
    }

    internal StructMember2d(int id, int property, Topology2dMember topology) : base(id) {
      Property = property;
      Topology = topology;
    }

    /// <summary>
    /// Copies every setting from the attribute set. The name is taken only when it is non-empty, so
    /// an empty name in the set never clears an existing one. mExposure gets the exposure value and mTimeExposure
    /// keeps the whole time-exposure object.
    /// </summary>
    internal void ApplyAttributes(StructMember2dAtts atts) {
      if (!string.IsNullOrEmpty(atts.Name)) {
        objectName = atts.Name;
      }
      OffsetZ = atts.mOffZ;
      OffsetAutoInternal = atts.mOffAutoInternal;
      mLimitingTemperature = atts.mFireParams.mLimitingTemperature;
      mFireResistance = atts.mFireParams.mResistance;
      mMeshSize = atts.mMeshParams.mMeshSize;
      mIntersector = atts.mMeshParams.mIntersector;
      mExposure = atts.mTimeExposureParams.mExposure;
      mTimeExposure = atts.mTimeExposureParams;
      mMemberType = StructMember.convert(atts.mType);
      AnalysisType = atts.mAnalysisType2d;
      groupId = atts.mGroup;
      objectColor = atts.objectColor;
      isDummy = atts.mDummy;
    }

    public override string ToString(GSAVersion version) {
      // Any version before v10_1 gets an empty string, so no record is written for it.
      if (version < GSAVersion.v10_1) {
        return "";
      }

      string record = EncodedStringTable.GetString(27478);
      // A table token and extraText are appended when extraText is non-empty or hidden items are
      // included. Under IncludeHidden the token replacement is written back into the extraText
      // field, so it is applied again on every call.
      if (extraText != "" || analysisModel.IncludeHidden) {
        if (analysisModel.IncludeHidden) {
          extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(28276), EncodedStringTable.GetString(21409));
        }
        record = record + EncodedStringTable.GetString(21442) + extraText;
      }

      string name = LoadNameFromDocument();
      string memberType = MemberTypeToString(mMemberType);
      string delimiter = EncodedStringTable.GetString(21493);
      record = record + delimiter + objectId.ToString() + delimiter + objectName + delimiter + name + delimiter + memberType + delimiter + Property.ToString() + delimiter + groupId.ToString() + delimiter;
      // mTimeExposure may be null. In that case a placeholder string is written so the number of columns
      // stays the same. Numbers are formatted with ggBasic.ni rather than the current culture.
      record = record + Topology.ToString() + delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni) + delimiter + mMeshSize.ToString(ggBasic.ni) + delimiter + mIntersector.ToString() + delimiter + AnalysisType.ToString() + delimiter + mFireResistance.ToString(ggBasic.ni) + delimiter
        + (mTimeExposure == null ? StructMember.MemberTimeExposureParams.NullString() : mTimeExposure.ToString())
        + (isDummy ? EncodedStringTable.GetString(21534) : EncodedStringTable.GetString(21515))
        + (OffsetAutoInternal ? EncodedStringTable.GetString(21564) : EncodedStringTable.GetString(21546))
        + OffsetZ.ToString(ggBasic.ni) + delimiter + mExposure.ToString();
      return record;
    }

    /// <summary>
    /// IdText is computed once in the constructor, so nodes added or removed later do not change
    /// what ToString returns.
    /// </summary>
    public class NodeList : List<StructNode> {
      internal string IdText = "";

      public NodeList(IEnumerable<StructNode> list) {
        AddRange(list);
        IdText = string.Join(EncodedStringTable.GetString(21590), list.Select(node => node.ID));
      }

      public override string ToString() {
        return IdText;
      }
    }

    public class Topology2dMember {
      private List<int> perimeter = new List<int>();
      private List<List<int>> voids = new List<List<int>>();
      private List<List<int>> lines = new List<List<int>>();
      private List<int> points = new List<int>();

      /// <summary>
      /// perimeter is required because ConvertAll is called on it directly. Null voids, lines or
      /// points leave those lists empty. Only IDs are kept, so a later change to a node's ID is not
      /// seen.
      /// </summary>
      public Topology2dMember(List<StructNode> perimeter, List<NodeList> voids, List<NodeList> lines, List<StructNode> points) {
        this.perimeter = perimeter.ConvertAll(node => node.ID);
        if (voids != null) {
          foreach (List<StructNode> nodes in voids) {
            this.voids.Add(nodes.ConvertAll(node => node.ID));
          }
        }
        if (lines != null) {
          foreach (List<StructNode> nodes in lines) {
            this.lines.Add(nodes.ConvertAll(node => node.ID));
          }
        }
        if (points != null) {
          this.points = points.ConvertAll(node => node.ID);
        }
      }

      /// <summary>
      /// Perimeter IDs come first. Each void and each line is wrapped in its own opening token and
      /// a shared closing token, and points add a group only when there is at least one. For
      /// perimeter 1, 2, 3 and one void 4, 5 the result is 1, 2 and 3 joined by the separator, the
      /// void opening token, 4 and 5 joined by the separator, then the closing token.
      /// </summary>
      public override string ToString() {
        string separator = EncodedStringTable.GetString(27537);
        string text = string.Join(separator, perimeter);
        foreach (List<int> voidIds in voids) {
          text = text + EncodedStringTable.GetString(27562) + string.Join(separator, voidIds) + EncodedStringTable.GetString(27565);
        }
        foreach (List<int> lineIds in lines) {
          text = text + EncodedStringTable.GetString(27580) + string.Join(separator, lineIds) + EncodedStringTable.GetString(27565);
        }
        if (points.Count > 0) {
          text = text + EncodedStringTable.GetString(27719) + string.Join(separator, points) + EncodedStringTable.GetString(27565);
        }
        return text;
      }

      /// <summary>
      /// The outer loops of every face become 3D curves, are joined, and only the first joined
      /// curve is returned. A brep with no outer loop gives an empty join result, and indexing it
      /// throws.
      /// </summary>
      public static Curve GetPerimeterCurve(Brep brep) {
        List<Curve> curves = new List<Curve>();
        foreach (BrepLoop loop in brep.Loops) {
          if (loop.LoopType == BrepLoopType.Outer) {
            curves.Add(loop.To3dCurve());
          }
        }
        return Curve.JoinCurves(curves)[0];
      }

      /// <summary>
      /// Inner loops are joined the same way, so touching holes can merge into one curve. A brep
      /// without holes gives an empty list.
      /// </summary>
      public static List<Curve> GetVoidCurves(Brep brep) {
        List<Curve> curves = new List<Curve>();
        foreach (BrepLoop loop in brep.Loops) {
          if (loop.LoopType == BrepLoopType.Inner) {
            curves.Add(loop.To3dCurve());
          }
        }
        return Curve.JoinCurves(curves).ToList();
      }
    }

    /// <summary>
    /// ApplyAttributes reads the name, group, colour and dummy flag from the base part of this
    /// bundle.
    /// </summary>
    public class StructMember2dAtts : StructObj.StructAtts {
      public double mOffZ;
      public ANALYSISTYPE mAnalysisType2d;
      public ELEM2DTYPE mType = ELEM2DTYPE.GENERIC_2D;
      public bool mOffAutoInternal = true;
      public StructMember.MemberMeshParams mMeshParams = new StructMember.MemberMeshParams();
      public StructMember.MemberFireParams mFireParams = new StructMember.MemberFireParams();
      public StructMember.MemberTimeExposureParams mTimeExposureParams = new StructMember.MemberTimeExposureParams();

      public StructMember2dAtts() {
      }

      /// <summary>
      /// The copy passes an empty name to the base, so a copy never carries the name. Applying such
      /// a copy with ApplyAttributes keeps the member's existing name.
      /// </summary>
      public StructMember2dAtts(StructMember2dAtts atts) : base(atts.mLowID, "", atts.mGroup, atts.objectColor, atts.mDummy) {
        mType = atts.mType;
        mOffAutoInternal = atts.mOffAutoInternal;
        mOffZ = atts.mOffZ;
        mAnalysisType2d = atts.mAnalysisType2d;
        mMeshParams = atts.mMeshParams;
        mFireParams = atts.mFireParams;
        mTimeExposureParams = atts.mTimeExposureParams;
      }

      public StructMember2dAtts(int lowID, string name, int group, Color col, bool dummy, double offset, bool autoInternalOffset, ELEM2DTYPE memberType, ANALYSISTYPE analysisType, StructMember.MemberMeshParams meshParams, StructMember.MemberFireParams fireParams, StructMember.MemberTimeExposureParams timeParams) : base(lowID, name, group, col, dummy) {
        mType = memberType;
        mOffAutoInternal = autoInternalOffset;
        mOffZ = offset;
        mAnalysisType2d = analysisType;
        mMeshParams = meshParams;
        mFireParams = fireParams;
        mTimeExposureParams = timeParams;
      }
    }

    /// <summary>
    /// Written by enum name in the record.
    /// </summary>
    public enum ANALYSISTYPE {
      LINEAR = 0,
      PARABOLIC = 1,
      RIGID = 2,
      PANEL = 3,
    }

    public enum ELEM2DTYPE {
      SLAB = 0,
      WALL = 1,
      GENERIC_2D = 2,
      VOID_CUTTER_2D = 3,
    }
  }
}
