/*
 * Holds the settings of a one-dimensional structural member and writes them as a single delimited
 * text record whose layout depends on the requested version. ApplyAttributes copies a
 * StructMember1dAtts bundle onto the member's own and inherited fields. ToString(version) tests
 * the version against v9, v10_1 and v10_2 in that order to pick one of four layouts. Each layout
 * writes its own header token, then any extra text through AppendExtraText, then fields separated
 * by a table-supplied delimiter, with numbers formatted through ggBasic.ni.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure.GSA;
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements {
  public class StructMember1d : StructMember, IStructBeam {
    /// <summary>
    /// Material affects only the layout for versions from v9 up to v10_1. There it is written by
    /// name, and only STEEL adds the option, group, node and orientation fields.
    /// </summary>
    internal MembMaterial Material = MembMaterial.UNDEF;
    internal ELEM1DTYPE ElementType;
    /// <summary>
    /// Option1 and Option2 start at 1 and ApplyAttributes never sets them. They are written only in
    /// the layout before v9 and in the steel case of the next layout.
    /// </summary>
    internal int Option1 = 1;
    internal int Option2 = 1;
    internal int LegacyRestraintEnd2;
    /// <summary>
    /// RestraintStart and RestraintEnd are written only in the newest layout, by enum name. The
    /// integer forms RestraintEndOne and RestraintEndTwo are written only in the v10_1 layout.
    /// </summary>
    internal StructMemberEnd.Restraint RestraintStart = StructMemberEnd.Restraint.Free;
    internal StructMemberEnd.Restraint RestraintEnd = StructMemberEnd.Restraint.Free;
    internal int RestraintEndOne;
    internal int RestraintEndTwo;
    internal double LoadHeight;
    internal LOADREF LoadReference;
    internal MemberEffectiveLength EffectiveLength;
    internal bool AutoOffsetEnd1 = true;
    internal bool AutoOffsetEnd2 = true;
    internal double AxisOneX;
    internal double AxisTwoX;
    internal double AxisOneY;
    internal double AxisOneZ;

    public StructMember1d() {
    }

    internal StructMember1d(int id) : base(id) {
    }

    internal StructMember1d(int id, StructMember.MemberType type, int property, int nodeA, int nodeB) : base(id) {
      Property = property;
      mMemberType = type;
      NodeA = nodeA;
      NodeB = nodeB;
    }

    /// <summary>
    /// Fields outside the bundle, such as Material, Option1, Option2 and the axis values, keep
    /// their current values. The bundle's mFireParams, mMeshParams and mTimeExposureParams are read
    /// without a null test, so each must be non-null.
    /// </summary>
    internal void ApplyAttributes(StructMember1dAtts atts, ELEMTYPE elementType) {
      RestraintStart = atts.mRestraint1;
      RestraintEnd = atts.mRestraint2;
      RestraintEndOne = atts.mRestraintEnd1;
      RestraintEndTwo = atts.mRestraintEnd2;
      EffectiveLength = atts.mEffectiveLength;
      AutoOffsetEnd1 = atts.mAutoOffsetXEnd1;
      AutoOffsetEnd2 = atts.mAutoOffsetXEnd2;
      LoadHeight = atts.mLoadHeight;
      LoadReference = atts.mLoadRef;
      mLimitingTemperature = atts.mFireParams.mLimitingTemperature;
      mFireResistance = atts.mFireParams.mResistance;
      mMeshSize = atts.mMeshParams.mMeshSize;
      mIntersector = atts.mMeshParams.mIntersector;
      mExposure = atts.mTimeExposureParams.mExposure;
      mTimeExposure = atts.mTimeExposureParams;
      mMemberType = atts.mType;
      // The element type is matched by name between the two enums. If ELEM1DTYPE has no member
      // with that name, TryParse returns false, which is ignored, and ElementType becomes its
      // default value BAR.
      Enum.TryParse(elementType.ToString(), out ElementType);
    }

    internal static StructMember1d Parse(string str, StructureAnalysisModel model) {
      return FromFieldList(StructObj.getFields(str));
    }

    internal static StructMember1d FromFieldList(List<string> fields) {
      if (fields == null) {
        return null;
      }
      int index = 0;
      string.Compare(TextParsing.ParseIndexedName(fields[0], ref index), EncodedStringTable.GetString(27448), true);
      return null;
    }

    /// <summary>
    /// Appends a table token and extraText when extraText is non-empty or the model includes hidden
    /// items, so under IncludeHidden the token is written even for an empty extraText. The
    /// replacement result is stored back into the extraText field, so every later call runs the
    /// replacement again on the already-changed text.
    /// </summary>
    private string AppendExtraText(string record) {
      if (extraText != "" || analysisModel.IncludeHidden) {
        if (analysisModel.IncludeHidden) {
          extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(27543), EncodedStringTable.GetString(28333));
        }
        record = record + EncodedStringTable.GetString(28349) + extraText;
      }
      return record;
    }

    public override string ToString(GSAVersion version) {
      string record = "";
      string delimiter = EncodedStringTable.GetString(28339);
      // The version tests are strict. A version equal to v9 takes the second layout, v10_1 takes
      // the third, and v10_2 or later takes the last.
      if (version < GSAVersion.v9) {
        record += EncodedStringTable.GetString(27446);
        record = AppendExtraText(record);
        record = record + delimiter + objectId.ToString() + delimiter + Property.ToString() + delimiter + Option1.ToString() + delimiter + Option2.ToString() + delimiter + groupId.ToString() + delimiter + NodeA.ToString() + delimiter + NodeB.ToString() + delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni);
      } else if (version < GSAVersion.v10_1) {
        record += EncodedStringTable.GetString(20994);
        record = AppendExtraText(record);
        string name = LoadNameFromDocument();
        // BEAM and COLUMN get their own tokens; every other member type, GENERIC_1D for example,
        // shares the third token.
        string memberType = mMemberType == StructMember.MemberType.BEAM ? EncodedStringTable.GetString(21059) : mMemberType == StructMember.MemberType.COLUMN ? EncodedStringTable.GetString(21043) : EncodedStringTable.GetString(21034);
        // Name, material and member type are joined by fixed table tokens rather than the
        // delimiter.
        record = record + delimiter + objectId.ToString() + delimiter + objectName + delimiter + name + EncodedStringTable.GetString(21282) + Material.ToString() + EncodedStringTable.GetString(21285) + memberType + delimiter + Property.ToString() + delimiter;
        // For CONCRETE or UNDEF the record ends after Property and one delimiter, so nodes, group
        // and orientation are not written in this layout.
        if (Material == MembMaterial.STEEL) {
          record = record + Option1.ToString() + delimiter + Option2.ToString() + delimiter + groupId.ToString() + delimiter + NodeA.ToString() + delimiter + NodeB.ToString() + delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni) + delimiter;
        }
      } else if (version < GSAVersion.v10_2) {
        record += EncodedStringTable.GetString(21302);
        record = AppendExtraText(record);
        string name = LoadNameFromDocument();
        string memberType = MemberTypeToString(mMemberType);
        record = record + delimiter + objectId.ToString() + delimiter + objectName + delimiter + name + delimiter + memberType + delimiter + Property.ToString() + delimiter + groupId.ToString() + delimiter;
        // NodeA and NodeB are joined by a table token instead of the delimiter. mIntersector is
        // written through bool ToString here, whereas the newest layout maps it to one of two
        // tokens.
        record = record + NodeA.ToString() + EncodedStringTable.GetString(28333) + NodeB.ToString() + delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni) + delimiter + mMeshSize.ToString(ggBasic.ni) + delimiter + mIntersector.ToString() + delimiter + ElementType.ToString() + delimiter + mFireResistance.ToString(ggBasic.ni) + delimiter
          + (mTimeExposure == null ? StructMember.MemberTimeExposureParams.NullString() : mTimeExposure.ToString())
          + (isDummy ? EncodedStringTable.GetString(21345) : EncodedStringTable.GetString(21341))
          + RestraintEndOne.ToString() + delimiter + RestraintEndTwo.ToString();
        // MemberEffectiveLength.ToString ends with its own separator, which is why LoadHeight
        // follows with no delimiter. When EffectiveLength is null, one fixed token replaces both
        // the delimiter and the factors.
        record = record + (EffectiveLength != null ? delimiter + EffectiveLength.ToString() : EncodedStringTable.GetString(21391))
          + LoadHeight.ToString(ggBasic.ni) + delimiter + LoadReference.ToString()
          + (AutoOffsetEnd1 ? EncodedStringTable.GetString(21415) : EncodedStringTable.GetString(21419))
          + (AutoOffsetEnd2 ? EncodedStringTable.GetString(21762) : EncodedStringTable.GetString(21425))
          + AxisOneX.ToString(ggBasic.ni) + delimiter + AxisTwoX.ToString(ggBasic.ni) + delimiter + AxisOneY.ToString(ggBasic.ni) + delimiter + AxisOneZ.ToString(ggBasic.ni) + delimiter + mExposure.ToString();
      } else {
        record += EncodedStringTable.GetString(21998);
        record = AppendExtraText(record);
        string name = LoadNameFromDocument();
        string memberType = MemberTypeToString(mMemberType);
        // In this layout mExposure sits right after the member type. In the 10.1 layout it is the last
        // field.
        record = record + delimiter + objectId.ToString() + delimiter + objectName + delimiter + name + delimiter + memberType + delimiter + mExposure.ToString() + delimiter + Property.ToString() + delimiter + groupId.ToString() + delimiter;
        record = record + NodeA.ToString() + EncodedStringTable.GetString(28333) + NodeB.ToString() + delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni) + delimiter + mMeshSize.ToString(ggBasic.ni) + delimiter
          + (mIntersector ? EncodedStringTable.GetString(22542) : EncodedStringTable.GetString(22506)) + delimiter + ElementType.ToString() + delimiter + mFireResistance.ToString(ggBasic.ni) + delimiter + mLimitingTemperature.ToString(ggBasic.ni) + delimiter
          + (mTimeExposure == null ? StructMember.MemberTimeExposureParams.NullString() : mTimeExposure.ToString())
          + (isDummy ? EncodedStringTable.GetString(21345) : EncodedStringTable.GetString(22566));
        // A null mReleases writes one fixed token. Otherwise each entry along the first dimension
        // is written as a delimiter, its formatted text and the suffix FormatReleases returns, and
        // one delimiter closes the list. Two entries give delimiter, r0, s0, delimiter, r1, s1,
        // delimiter.
        if (mReleases == null) {
          record += EncodedStringTable.GetString(17784);
        } else {
          for (int i = 0; i <= mReleases.GetUpperBound(0); i++) {
            string suffix;
            record = record + delimiter + GSAElement.FormatReleases(mReleases[i], out suffix);
            record += suffix;
          }
          record += delimiter;
        }
        // The restraints are written by enum name, for example Free, not through the token mapping
        // StructMemberEnd uses.
        record = record + RestraintStart.ToString() + delimiter + RestraintEnd.ToString()
          + (EffectiveLength != null ? delimiter + EffectiveLength.ToString() : EncodedStringTable.GetString(21391))
          + LoadHeight.ToString(ggBasic.ni) + delimiter + LoadReference.ToString();
        // The axis values are refreshed from mOffsets only in this branch, and the refresh must come
        // before they are appended. The 10.1 branch writes whatever values are stored.
        UpdateAxisComponents();
        record = record + EncodedStringTable.GetString(17855)
          + (AutoOffsetEnd1 ? EncodedStringTable.GetString(21415) : EncodedStringTable.GetString(21419))
          + (AutoOffsetEnd2 ? EncodedStringTable.GetString(17880) : EncodedStringTable.GetString(17871))
          + AxisOneX.ToString(ggBasic.ni) + delimiter + AxisTwoX.ToString(ggBasic.ni) + delimiter + AxisOneY.ToString(ggBasic.ni) + delimiter + AxisOneZ.ToString(ggBasic.ni);
      }
      return record;
    }

    /// <summary>
    /// Only the X part of the second vector is kept. With mOffsets null the stored values stay as they
    /// are. An mOffsets with fewer than two entries throws.
    /// </summary>
    private void UpdateAxisComponents() {
      if (mOffsets == null) {
        return;
      }
      // For offsets (1, 2, 3) and (4, 5, 6), AxisOneX, AxisTwoX, AxisOneY and AxisOneZ become 1,
      // 4, 2 and 3.
      Vector3d first = mOffsets[0];
      Vector3d second = mOffsets[1];
      AxisOneX = first.X;
      AxisTwoX = second.X;
      AxisOneY = first.Y;
      AxisOneZ = first.Z;
    }

    /// <summary>
    /// Carries what ApplyAttributes copies onto a StructMember1d. The parameterless constructor
    /// keeps type GENERIC_1D and fresh mesh, fire and time-exposure parameter objects.
    /// </summary>
    public class StructMember1dAtts {
      public StructMemberEnd.Restraint mRestraint1;
      public StructMemberEnd.Restraint mRestraint2;
      public int mRestraintEnd1;
      public int mRestraintEnd2;
      public MemberEffectiveLength mEffectiveLength;
      public bool mAutoOffsetXEnd1;
      public bool mAutoOffsetXEnd2;
      public double mLoadHeight;
      public LOADREF mLoadRef;
      public StructMember.MemberType mType = StructMember.MemberType.GENERIC_1D;
      public StructMember.MemberMeshParams mMeshParams = new StructMember.MemberMeshParams();
      public StructMember.MemberFireParams mFireParams = new StructMember.MemberFireParams();
      public StructMember.MemberTimeExposureParams mTimeExposureParams = new StructMember.MemberTimeExposureParams();

      public StructMember1dAtts() {
      }

      /// <summary>
      /// Sets only the enum restraints; mRestraintEnd1 and mRestraintEnd2 stay 0.
      /// </summary>
      public StructMember1dAtts(StructMemberEnd.Restraint restraintEnd1, StructMemberEnd.Restraint restraintEnd2, MemberEffectiveLength effectiveLength, bool autoOffsetX1, bool autoOffsetX2, StructMember.MemberType type, double loadHeight, LOADREF loadRef, StructMember.MemberMeshParams meshParams, StructMember.MemberFireParams fireParams, StructMember.MemberTimeExposureParams timeParams) : this(effectiveLength, autoOffsetX1, autoOffsetX2, type, loadHeight, loadRef, meshParams, fireParams, timeParams) {
        mRestraint1 = restraintEnd1;
        mRestraint2 = restraintEnd2;
      }

      /// <summary>
      /// Sets only the integer restraints, so mRestraint1 and mRestraint2 stay at the enum default
      /// Pinned. ApplyAttributes then copies that Pinned over the member's initial Free.
      /// </summary>
      [Obsolete("Superseded GSA10.1")]
      public StructMember1dAtts(int restraintEnd1, int restraintEnd2, MemberEffectiveLength effectiveLength, bool autoOffsetX1, bool autoOffsetX2, StructMember.MemberType type, double loadHeight, LOADREF loadRef, StructMember.MemberMeshParams meshParams, StructMember.MemberFireParams fireParams, StructMember.MemberTimeExposureParams timeParams) : this(effectiveLength, autoOffsetX1, autoOffsetX2, type, loadHeight, loadRef, meshParams, fireParams, timeParams) {
        mRestraintEnd1 = restraintEnd1;
        mRestraintEnd2 = restraintEnd2;
      }

      /// <summary>
      /// The parameter objects are assigned as given, so a null argument replaces the initialized
      /// object and makes ApplyAttributes fail when it reads it.
      /// </summary>
      private StructMember1dAtts(MemberEffectiveLength effectiveLength, bool autoOffsetX1, bool autoOffsetX2, StructMember.MemberType type, double loadHeight, LOADREF loadRef, StructMember.MemberMeshParams meshParams, StructMember.MemberFireParams fireParams, StructMember.MemberTimeExposureParams timeParams) {
        mType = type;
        mEffectiveLength = effectiveLength;
        mAutoOffsetXEnd1 = autoOffsetX1;
        mAutoOffsetXEnd2 = autoOffsetX2;
        mLoadHeight = loadHeight;
        mLoadRef = loadRef;
        mMeshParams = meshParams;
        mFireParams = fireParams;
        mTimeExposureParams = timeParams;
      }
    }

    public class MemberEffectiveLength {
      public double mAboutY = 1d;
      public double mAboutZ = 1d;
      public double mLateralTorsion = 1d;

      public MemberEffectiveLength(double aboutY, double aboutZ, double lateralTorsion) {
        mAboutY = aboutY;
        mAboutZ = aboutZ;
        mLateralTorsion = lateralTorsion;
      }

      /// <summary>
      /// Writes a prefix token, then the three factors, each followed by the separator, so the text
      /// always ends with a separator.
      /// </summary>
      public override string ToString() {
        string separator = EncodedStringTable.GetString(27460);
        return EncodedStringTable.GetString(27471) + mAboutY.ToString(ggBasic.ni) + separator + mAboutZ.ToString(ggBasic.ni) + separator + mLateralTorsion.ToString(ggBasic.ni) + separator;
      }
    }

    public enum ELEM1DTYPE {
      BAR = 0,
      BEAM = 1,
      CABLE = 2,
      LINK = 3,
      SPACER = 4,
      STRUT = 5,
      TIE = 6,
    }

    public enum LOADREF {
      SHR_CENTRE = 0,
      TOP_FLANGE = 1,
      BOT_FLANGE = 2,
    }

    public enum MembMaterial {
      STEEL = 0,
      CONCRETE = 1,
      UNDEF = 2,
    }
  }
}
