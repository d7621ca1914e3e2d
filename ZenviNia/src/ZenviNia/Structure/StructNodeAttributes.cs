using System.Drawing;

using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Attributes applied to structural nodes
    /// </summary>
    public class StructNodeAttributes
    {
        /// <summary>
        /// Color of the model
        /// </summary>
        public Color mCol;
        /// <summary>
        /// The restraint to be set
        /// </summary>
        public StructNodeRestraint mRestraint;
        /// <summary>
        /// spring stiffness if restraint type is SPRING
        /// </summary>
        public StructNodeSupport mSpringStiff;
        public int mPointSpringProp;
        /// <summary>
        /// The name of the model
        /// </summary>
        public string mName = "";
        public int mAxis;
        public int mLowID = 1;
        public double mDetectionTol;
        public int mMassProperty;
        public double mLocalElementSize;

        public StructNodeAttributes() { }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="atts">The object to copy</param>
        public StructNodeAttributes(StructNodeAttributes atts)
        {
            // Color and Name are read through their properties, which return mCol and mName
            // directly.
            mCol = atts.Color;
            // Restraint and spring stiffness are reference types, so the copy shares those objects
            // with atts; call Duplicate on them for an independent copy.
            mRestraint = atts.mRestraint;
            mSpringStiff = atts.mSpringStiff;
            mPointSpringProp = atts.mPointSpringProp;
            mName = atts.Name;
            mAxis = atts.mAxis;
            mLowID = atts.mLowID;
            mDetectionTol = atts.mDetectionTol;
            mMassProperty = atts.mMassProperty;
            mLocalElementSize = atts.mLocalElementSize;
        }

        /// <summary>
        /// Constructor from component inputs
        /// </summary>
        /// <param name="col">Color of the model</param>
        /// <param name="restraint">The restraint to be set</param>
        /// <param name="stiff">spring stiffness if restraint type is SPRING</param>
        /// <param name="name">The name of the model</param>
        internal StructNodeAttributes(Color col, StructNodeRestraint restraint, StructNodeSupport stiff, string name,
            int axis, int lowID)
        {
            mCol = col;
            mRestraint = restraint;
            mSpringStiff = stiff;
            mName = name;
            mAxis = axis;
            mLowID = lowID;
        }
        /// <summary>
        /// Same as the constructor above but also sets the detection tolerance; mPointSpringProp,
        /// mMassProperty and mLocalElementSize keep their default of zero.
        /// </summary>
        internal StructNodeAttributes(Color col, StructNodeRestraint restraint, StructNodeSupport stiff, string name,
            int axis, int lowID, double tol)
        {
            mCol = col;
            mRestraint = restraint;
            mSpringStiff = stiff;
            mName = name;
            mAxis = axis;
            mLowID = lowID;
            mDetectionTol = tol;
        }

        /// <summary>
        /// Color of the model
        /// </summary>
        public Color Color { get { return mCol; } set { mCol = value; } }
        /// <summary>
        /// The axis about which a line constraint rotates
        /// </summary>
        public int ConstraintAxis { get { return mAxis; } set { mAxis = value; } }
        /// <summary>
        /// Structural model name
        /// </summary>
        public string Name { get { return mName; } set { mName = value; } }
        /// <summary>
        /// The restraint 
        /// </summary>
        public StructNodeRestraint Restraint { get { return mRestraint; } set { mRestraint = value; } }
        /// <summary>
        /// Support stiffnesses
        /// </summary>
        public StructNodeSupport SupportStiffness { get { return mSpringStiff; } set { mSpringStiff = value; } }
        /// <summary>
        /// Spring property associated with the node
        /// </summary>
        public int SpringProp { get { return mPointSpringProp; } set { mPointSpringProp = value; } }

        public double LocalElementSize { get { return mLocalElementSize; } set { mLocalElementSize = value; } }
    }
}
