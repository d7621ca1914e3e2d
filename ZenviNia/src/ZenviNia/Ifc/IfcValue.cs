using System;
using System.Collections.Generic;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>A value that can be shown as text.</summary>
    public interface IValue
    {
        string ValueString { get; }
    }
    /// <summary>A typed IFC value, written as KEYWORD(value), for example IFCLENGTHMEASURE(2.5).</summary>
    [Serializable]
    public abstract class IfcValue : IValue
    {
        public abstract string ValueString { get; }
        internal virtual string StepKeyword { get { return GetType().Name.ToUpperInvariant(); } }
        internal abstract string StepValue { get; }
        public override string ToString() { return StepKeyword + "(" + StepValue + ")"; }
        /// <summary>The value a typed field holds (a text for IFCLABEL, IFCTEXT, IFCIDENTIFIER; a measure otherwise); null for $.</summary>
        internal static IfcValue Parse(string field)
        {
            string keyword = ParserSTEP.TypeOfValue(field);
            if (keyword.Length == 0)
                return null;
            if (keyword == "IFCLABEL" || keyword == "IFCTEXT" || keyword == "IFCIDENTIFIER")
                return new IfcText(ParserSTEP.ParseString(field), keyword);
            return new IfcMeasureValue(ParserSTEP.ParseDouble(field), keyword);
        }
    }
    /// <summary>A text value (IFCLABEL, IFCTEXT, IFCIDENTIFIER).</summary>
    [Serializable]
    public class IfcText : IfcValue
    {
        internal string mValue = "";
        internal string mKeyword = "IFCTEXT";
        public IfcText(string value) { mValue = value ?? ""; }
        internal IfcText(string value, string keyword) : this(value) { mKeyword = keyword; }
        public override string ValueString { get { return mValue; } }
        internal override string StepKeyword { get { return mKeyword; } }
        internal override string StepValue { get { return mValue.Length == 0 ? "''" : ParserSTEP.StrToString(mValue); } }
    }
    /// <summary>IfcLabel: a short text value.</summary>
    [Serializable]
    public class IfcLabel : IfcText
    {
        /// <summary>The name given to an entity that was created without one.</summary>
        public const string sDefault = "Default";
        public IfcLabel(string value) : base(value, "IFCLABEL") { }
    }
    /// <summary>A measure (IFCLENGTHMEASURE, IFCAREAMEASURE, IFCREAL...): a number and its measure type.</summary>
    [Serializable]
    public class IfcMeasureValue : IfcValue
    {
        internal double mMeasure;
        internal string mKeyword = "IFCREAL";
        public double Measure { get { return mMeasure; } }
        public IfcMeasureValue(double measure, string keyword)
        {
            mMeasure = measure;
            mKeyword = keyword;
        }
        public override string ValueString { get { return mMeasure.ToString(ParserSTEP.Invariant); } }
        internal override string StepKeyword { get { return mKeyword; } }
        internal override string StepValue { get { return ParserSTEP.DoubleToString(mMeasure); } }
    }
}
