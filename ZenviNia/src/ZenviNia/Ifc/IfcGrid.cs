/*
 * Models IFC grid axes and grids as STEP entities. Each class writes its attributes as one
 * comma-separated STEP argument string and reads them back in the same order in parse, which
 * advances a shared position through the text. A grid collects three axis lists and gets a
 * placement relative to its host's placement. On construction it adds itself to the host and
 * appends its id to the caller's entity list, so both the host and the list must be given.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>What a presentation style can be assigned from.</summary>
    public interface IfcStyleAssignmentSelect { }

    /// <summary>IfcGridAxis: AxisTag, AxisCurve, SameSense.</summary>
    [Serializable]
    public class IfcGridAxis : BaseClassIfc
    {
        internal string mAxisTag = "";
        internal IfcCurve mAxisCurve = null;
        internal bool mSameSense = true;
        public string AxisTag { get { return mAxisTag; } }
        public IfcCurve AxisCurve { get { return mAxisCurve; } }
        internal IfcGridAxis() : base() { }
        /// <summary>
        /// The curve must not be null, because its database becomes the axis's database; a null tag
        /// is stored as an empty string.
        /// </summary>
        public IfcGridAxis(string tag, IfcCurve curve, bool sameSense) : base(curve.Database)
        {
            mAxisTag = tag ?? "";
            mAxisCurve = curve;
            mSameSense = sameSense;
        }
        /// <summary>
        /// Writes tag, curve link and sense flag in the same order that parse reads them.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mAxisTag) + "," + L(mAxisCurve) + "," + ParserSTEP.BoolToString(mSameSense); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mAxisTag = pString(str, ref pos, len);
            mAxisCurve = pLink<IfcCurve>(str, ref pos, len, dictionary);
            mSameSense = ParserSTEP.StripBool(str, ref pos, len);
        }
    }
    /// <summary>IfcGrid: UAxes, VAxes, WAxes (and PredefinedType from IFC4).</summary>
    [Serializable]
    public class IfcGrid : IfcProduct
    {
        /// <summary>
        /// The three axis lists; an empty W list is written as "$" (unset) rather than as an empty
        /// list.
        /// </summary>
        internal LIST<IfcGridAxis> mUAxes = new LIST<IfcGridAxis>(), mVAxes = new LIST<IfcGridAxis>(), mWAxes = new LIST<IfcGridAxis>();
        internal IfcGrid() : base() { }
        /// <summary>A grid contained in host, placed at the host's placement; its id is appended to entities.</summary>
        public IfcGrid(IfcSpatialElement host, List<IfcGridAxis> uAxes, List<IfcGridAxis> vAxes, List<IfcGridAxis> wAxes, List<int> entities) : base(host.Database)
        {
            // The local placement sits at the origin of a placement relative to the host's own, so
            // the grid starts out aligned with its host.
            ObjectPlacement = new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(mDatabase, 0, 0, 0)));
            if (uAxes != null)
                mUAxes.AddRange(uAxes);
            if (vAxes != null)
                mVAxes.AddRange(vAxes);
            if (wAxes != null)
                mWAxes.AddRange(wAxes);
            // The host registers the grid before its id is recorded; entities must not be null.
            host.AddElement(this);
            entities.Add(StepId);
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // For IFC4 and later a fixed .NOTDEFINED. predefined type is appended, and earlier
            // releases get no extra attribute.
            return base.BuildStringSTEP(release) + "," + LL(mUAxes) + "," + LL(mVAxes) + "," + (mWAxes.Count == 0 ? "$" : LL(mWAxes)) + (release < ReleaseVersion.IFC4 ? "" : ",.NOTDEFINED.");
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mUAxes.AddRange(pList<IfcGridAxis>(str, ref pos, len, dictionary));
            mVAxes.AddRange(pList<IfcGridAxis>(str, ref pos, len, dictionary));
            mWAxes.AddRange(pList<IfcGridAxis>(str, ref pos, len, dictionary));
            // IFC4 files carry the extra PredefinedType value; it is skipped so pos ends past it,
            // and it is not kept.
            if (release >= ReleaseVersion.IFC4)
                pSkip(str, ref pos, len);
        }
    }
}
