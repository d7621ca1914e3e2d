/*
 * Holds a 2D element property and converts it to and from comma-separated records. The property
 * has a thickness, a profile type, an axis choice, added mass, and bending, in-plane, shear and
 * volume modifiers, each of which may be a percentage. FromFieldList first checks the record
 * keyword, then chooses a field layout from the index that ParseIndexedName returns through paren.
 * If that index leads to no object, it chooses from the field count and from the position of a
 * type name. The result is either a Struct2DProp or a Struct2dPropLoad. ToString writes one of two
 * layouts depending on the version, and Struct2dPropLoad overrides it for load records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenviNia.Structure.Props
{
    public class Struct2DProp : StructProp
    {
        /// <summary>
        /// The member names are the text written by ToString and read back by Enum.TryParse, so
        /// renaming a member changes the record format.
        /// </summary>
        public enum PROP2DTYPE { FABRIC, PLATE, SHELL, CURVED, WALL, STRESS, STRAIN, AXI, LOAD};
        /// <summary>
        /// Written as the thickness field, filled from the parsed records, and used as the IFC
        /// material layer thickness.
        /// </summary>
        public double mThickness;
        public class Struct2DPropModifiers
        {
        }
        /// <summary>
        /// Optional settings that the Struct2DProp(id, name, thick, material, prms) constructor
        /// copies one by one. The defaults are shell type, global axis, and all four modifiers at
        /// 100 as percentages.
        /// </summary>
        public class Parameters
        {
            internal int LoadId = 1;
            internal System.Drawing.Color Color = System.Drawing.Color.Empty;
            internal PROP2DTYPE ProfileType = PROP2DTYPE.SHELL;
            internal bool GlobalAxis = true, BendPercent = true, InPlanePercent = true, ShearPercent = true, VolumePercent = true;
            internal double AddMass;
            internal double Bending = 100, InPlane = 100, Shear = 100, Volume = 100;
            public GSA.GSA2DPROPOFFSET mSurfaceReference;
            public double mOffsetReference;
            public Parameters() { }
            public Parameters(int loid, PROP2DTYPE type, bool globalAxis, double addMass, double bending, bool bendPercent, double inplane, bool inPlnPercent, double shear, bool shearPercent, double volume, bool volumePercent, Color col)
            {
                this.LoadId = loid;   this.ProfileType = type;
                this.GlobalAxis = globalAxis;   this.AddMass = addMass;
                this.Bending = bending; this.BendPercent = bendPercent;
                this.InPlane = inplane; this.InPlanePercent = inPlnPercent;
                this.Shear = shear; this.ShearPercent = shearPercent;
                this.Volume = volume;   this.VolumePercent = volumePercent;
                this.Color = col;
            }
        }
        
        /// <summary>
        /// These field defaults differ from Parameters. Bending and InPlane start at 0 with their
        /// percent flags off, while Shear and Volume start at 100 as percentages. Any constructor
        /// that does not set a field leaves these values in place.
        /// </summary>
        internal PROP2DTYPE ProfileType = PROP2DTYPE.SHELL;
        internal double AddMass;
        internal double Bending;
        internal double InPlane;
        internal double Shear = 100;
        internal double Volume = 100;
        internal bool BendPercent;
        internal bool InPlanePercent;
        internal bool ShearPercent = true;
        internal bool VolumePercent = true;
        internal bool GlobalAxis = true;
        public GSA.GSA2DPROPOFFSET mSurfaceReference;
        public double mOffsetReference;
        public GSA.GSA2DProfileDefinition m2DProfileDefinition;


        /// <summary>
        /// Written after MaterialId in the newer layout. The parser reads it from field 9 when the
        /// keyword index is greater than 2.
        /// </summary>
        public int mDesignProp = 0;

        public Struct2DProp() { }
        internal Struct2DProp(int loid) : base(loid) { }
        internal Struct2DProp(int loid, string str) : base(loid, str) { }
        /// <summary>
        /// Sets only the analysis material name and the thickness; every modifier keeps its field
        /// default.
        /// </summary>
        public Struct2DProp(int id, string name, string material, double thick) : base(id, name)
        {
            mStrMaterialAnalysis = material;
            mThickness = thick;
        }
        /// <summary>
        /// With a null prms, only the thickness and the base-class values are set. MaterialType is
        /// copied only when a material is given.
        /// </summary>
        public Struct2DProp(int id, string name, double thick, StructMaterial material, Parameters prms) : base(id, name, material)
        {
            mThickness = thick;
            if (prms != null)
            {
                objectColor = prms.Color;
                GlobalAxis = prms.GlobalAxis;
                ProfileType = prms.ProfileType;
                AddMass = prms.AddMass;
                Bending = prms.Bending;
                BendPercent = prms.BendPercent;
                InPlane = prms.InPlane;
                InPlanePercent = prms.InPlanePercent;
                Shear = prms.Shear;
                ShearPercent = prms.ShearPercent;
                Volume = prms.Volume;
                VolumePercent = prms.VolumePercent;
                if (material != null)
                    MaterialType = material.MaterialType;
                mOffsetReference = prms.mOffsetReference;
                mSurfaceReference = prms.mSurfaceReference;
            }
        }
        /// <summary>
        /// Shear and Volume are not parameters here, so they stay at 100 as percentages.
        /// </summary>
        public Struct2DProp(int id, string name, Color col, bool global, StructMaterial material, PROP2DTYPE type, double thick, double mass, double bending, bool bendPercent, double inplane, bool inplanePercent) : base(id, name, material)
        {
            this.objectColor = col;
            GlobalAxis = global;
            ProfileType = type;
            mThickness = thick;
            AddMass = mass;
            Bending = bending;
            BendPercent = bendPercent;
            InPlane = inplane;
            InPlanePercent = inplanePercent;
        }
        /// <summary>
        /// Splits the text with getFields and hands the fields to FromFieldList.
        /// </summary>
        internal static Struct2DProp Parse(StructureAnalysisModel m, string str)
        {
            return FromFieldList(getFields(str));
        }
        /// <summary>
        /// Returns null for a null list or a keyword mismatch. Fields are indexed without length
        /// checks, so a short record throws. int.Parse on field 1 throws if the id is not numeric.
        /// </summary>
        internal static Struct2DProp FromFieldList(List<string> arrStr)
        {
            Struct2DProp prop = null;
            if (arrStr == null)
                return null;
            int paren = 0;
            // The keyword is compared ignoring case, and ParseIndexedName sets paren as a side
            // effect.
            if (String.Compare(TextParsing.ParseIndexedName(arrStr[0], ref paren), EncodedStringTable.GetString(29877), true) != 0)
                return null;
            PROP2DTYPE type = PROP2DTYPE.SHELL;
            int id = int.Parse(arrStr[1]);
            string name = arrStr[2];
            // With an index of 1 or less, only a LOAD type in field 5 builds an object here. Any
            // other type leaves prop null for the fallback below.
            if (paren <= 1)
            {
                Enum.TryParse<PROP2DTYPE>(arrStr[5], out type);
                if (type == PROP2DTYPE.LOAD)
                    prop = new Struct2dPropLoad(id, name, Color.Empty, Struct2dPropLoad.SUPPORTPATTERN.SUP_ALL, 0);
            }
            else
            {
                Color c = GwaColorParser.Parse(arrStr[3]);
                // An index of exactly 2 builds nothing in this block and also falls through to the
                // fallback.
                if (paren > 2)
                {
                    Enum.TryParse<PROP2DTYPE>(arrStr[4], out type);
                    if (type == PROP2DTYPE.LOAD)
                    {
                        Struct2dPropLoad.SUPPORTPATTERN sup = Struct2dPropLoad.SUPPORTPATTERN.SUP_ALL;
                        // Below index 5 the pattern is stored without its prefix, so "SUP_" is
                        // added first. For example, "THREE" becomes "SUP_THREE". If parsing fails,
                        // TryParse leaves the enum default, SUP_ALL.
                        Enum.TryParse<Struct2dPropLoad.SUPPORTPATTERN>((paren < 5 ? "SUP_" : "") + arrStr[5], out sup);
                        int lid = int.Parse(arrStr[6]);
                        prop = new Struct2dPropLoad(id, name, c, sup, lid);
                    }
                    else
                    {
                        // The axis is global only when field 5 matches the table string exactly;
                        // the comparison is case-sensitive.
                        bool glob = (String.Compare(EncodedStringTable.GetString(32262), arrStr[5]) == 0 ? true : false);
                        // Starts with no material and zeroed values; the fields that follow fill
                        // them in.
                        prop = new Struct2DProp(id, name, c, glob, null, type, 0, 0, 0, true, 0, true);
                        int matType = 0;
                        if (Int32.TryParse(arrStr[6], out matType))
                        {
                            if (matType == 0)
                                StructMaterial.CreateStandardMaterial(arrStr[4]);
                        }
                        // Material type, material id and design property are read from fields 7, 8
                        // and 9. count advances even when a parse fails, so every later position
                        // stays fixed.
                        int count = 7;
                        StructMaterial.MaterialTypes mt;
                        if (Enum.TryParse<StructMaterial.MaterialTypes>(arrStr[count++], true, out mt))
                            prop.MaterialType = mt;
                        int des;
                        if (Int32.TryParse(arrStr[count++], out des))
                            prop.MaterialId = des;
                        int sectype;
                        if (Int32.TryParse(arrStr[count++], out sectype))
                            prop.mDesignProp = sectype;

                        // From index 5 on, field 10 holds the thickness. Text from the first "("
                        // onward is dropped, so "0.2(m)" becomes "0.2". If parsing fails, the
                        // thickness stays 0.
                        if (paren >= 5)
                        {
                            string thickStr = arrStr[count++];
                            int indParen = thickStr.IndexOf("(");
                            if (indParen > 0)
                                thickStr = thickStr.Substring(0, indParen);
                            double thick;
                            if (Double.TryParse(thickStr, System.Globalization.NumberStyles.Any, ggBasic.ni, out thick))
                                prop.mThickness = thick;
                        }
                    }
                }
            }
            // Reached for index 2, or for index 1 or less with a non-load type. The layout is
            // chosen from count, the last field index, and from where a type name parses.
            if (prop == null)
            {
                int count = arrStr.Count - 1;
                int des;
                bool mBendPercent = false, mInPlanePercent = false;
                double mBending = 0;
                double mInplane;
                // Eight fields means a load record: pattern in field 5 and edge in field 6.
                if (count == 7)
                {
                    string fabricType = arrStr[5];
                    if (!fabricType.StartsWith("SUP_"))
                        fabricType = "SUP_" + fabricType;    // add SUP if it was not present in the string
                    Struct2dPropLoad.SUPPORTPATTERN sup = Struct2dPropLoad.SUPPORTPATTERN.SUP_ALL;
                    Enum.TryParse<Struct2dPropLoad.SUPPORTPATTERN>(fabricType, out sup);
                    prop = new Struct2dPropLoad(id, name, GwaColorParser.Parse(arrStr[3]), sup, int.Parse(arrStr[6]) );
                }
                else if (count == 9 && String.Compare(arrStr[6], "2Dprop2Dload", true) == 0)
                {
                    prop = new Struct2dPropLoad(id, name, GwaColorParser.Parse(arrStr[3]), (Struct2dPropLoad.SUPPORTPATTERN)Enum.Parse(typeof(Struct2dPropLoad.SUPPORTPATTERN), arrStr[7]), int.Parse(arrStr[8]));
                }                
                else if (Enum.TryParse<PROP2DTYPE>(arrStr[4], out type))
                {
                    if (arrStr[16].EndsWith("%"))
                    {
                        mInPlanePercent = true;
                        mInplane = Double.Parse(arrStr[16].Substring(0, arrStr[16].Length - 1), ggBasic.ni);
                    }
                    else
                        mInplane = Double.Parse(arrStr[16], ggBasic.ni);
                    bool global = (String.Compare(EncodedStringTable.GetString(32262), arrStr[5]) == 0 ? true : false);
                    StructMaterial sm = StructMaterial.CreateStandardMaterial(arrStr[6]);
                    prop = new Struct2DProp(id, name, GwaColorParser.Parse(arrStr[3]), global, sm, type, Double.Parse(arrStr[10], ggBasic.ni),
                        Double.Parse(arrStr[13], ggBasic.ni), mBending, mBendPercent, mInplane, mInPlanePercent);

                    StructMaterial.MaterialTypes mt = StructMaterial.MaterialTypes.UNDEF;
                    // The material type name is matched ignoring case; on failure the value from
                    // the constructor stays.
                    if (Enum.TryParse<StructMaterial.MaterialTypes>(arrStr[7], true, out mt))
                        prop.MaterialType = mt;
                }
                else if (Enum.TryParse<PROP2DTYPE>(arrStr[5], out type) && !Int32.TryParse(arrStr[5], out des))
                {
                    if (arrStr[8].EndsWith("%"))
                    {
                        mBendPercent = true;
                        mBending = Double.Parse(arrStr[8].Substring(0, arrStr[8].Length - 1), ggBasic.ni);
                    }
                    else
                        mBending = Double.Parse(arrStr[8], ggBasic.ni);
                    prop = new Struct2DProp(id, name, Color.Empty, (String.Compare(EncodedStringTable.GetString(32262), arrStr[3]) == 0 ? true : false),
                            StructMaterial.CreateStandardMaterial(arrStr[4]), type, Double.Parse(arrStr[6], ggBasic.ni), Double.Parse(arrStr[7], ggBasic.ni), mBending, mBendPercent, 100, true);
                }
                else if (Enum.TryParse<PROP2DTYPE>(arrStr[6], out type))
                {
                    if (arrStr[9].EndsWith("%"))
                    {
                        mBendPercent = true;
                        mBending = Double.Parse(arrStr[9].Substring(0, arrStr[9].Length - 1), ggBasic.ni);
                    }
                    else
                        mBending = Double.Parse(arrStr[9], ggBasic.ni);
                        if (count == 9)
                        {
                            prop = new Struct2DProp(id, name, GwaColorParser.Parse(arrStr[3]), (String.Compare(EncodedStringTable.GetString(32262), arrStr[4]) == 0 ? true : false), StructMaterial.CreateStandardMaterial(arrStr[5]), type, 
                                Double.Parse(arrStr[7], ggBasic.ni), Double.Parse(arrStr[7], ggBasic.ni), mBending, 
                                mBendPercent, 100, true);
                        }
                        else
                        {
                            if (arrStr[10].EndsWith("%"))
                            {
                                mInPlanePercent = true;
                                mInplane = Double.Parse(arrStr[10].Substring(0, arrStr[10].Length - 1), ggBasic.ni);
                            }
                            else
                                mInplane = Double.Parse(arrStr[10], ggBasic.ni);
                            type = (PROP2DTYPE)Enum.Parse(typeof(PROP2DTYPE), arrStr[6]);
                            prop = new Struct2DProp(id, name, GwaColorParser.Parse(arrStr[3]), (String.Compare(EncodedStringTable.GetString(32262), arrStr[4]) == 0 ? true : false), 
                                StructMaterial.CreateStandardMaterial(arrStr[5]), type, Double.Parse(arrStr[7], ggBasic.ni), Double.Parse(arrStr[7], ggBasic.ni), 
                                mBending, mBendPercent, mInplane, mInPlanePercent);
                        }
                }
            }
            // Still null when no layout matched the fields.
            return prop;
        }
        /// <summary>
        /// Below v9, writes the older layout: material from getMaterial, no shear or volume, and a
        /// trailing NONE. From v9, writes the material index, type, id and design property. Above
        /// v10, the keyword changes and the profile definition is added. Each percent flag appends
        /// "%", matching how the parser strips it, so Bending 80 with BendPercent gives "80%".
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            if (version < GSAVersion.v9)
            {
                return EncodedStringTable.GetString(25187) + objectId.ToString() + "," + objectName + "," + ggBasic.colorString(objectColor) + (GlobalAxis ? EncodedStringTable.GetString(25241) : EncodedStringTable.GetString(25200)) + getMaterial() + "," + ProfileType.ToString() + "," + mThickness.ToString(ggBasic.ni) + "," + AddMass.ToString(ggBasic.ni) + "," + Bending.ToString(ggBasic.ni) +
                   (BendPercent ? "%" : "") + "," + InPlane.ToString(ggBasic.ni) + (InPlanePercent ? "%" : "") + "," + "NONE" + ",";
            }
            string s = "";
            s += (version > GSAVersion.v10 ? EncodedStringTable.GetString(25266) : EncodedStringTable.GetString(25295));
            s += objectId.ToString() + "," + objectName + "," + ggBasic.colorString(objectColor) + "," + ProfileType.ToString() + (GlobalAxis ? EncodedStringTable.GetString(25241) : EncodedStringTable.GetString(25200)) + mMatIndex.ToString() + ",";
            s += MaterialType.ToString() + "," + MaterialId.ToString() + "," + mDesignProp.ToString() + "," + mThickness.ToString(ggBasic.ni);
            // The profile definition text follows the thickness with no comma in between; nothing
            // is added when the definition is null.
            if (version > GSAVersion.v10)
                s += (m2DProfileDefinition == null ? "" : m2DProfileDefinition.ToString());

            s += "," + mSurfaceReference.ToString() + "," + mOffsetReference.ToString(ggBasic.ni) + "," + AddMass.ToString(ggBasic.ni) + "," + Bending.ToString(ggBasic.ni);
            s += (BendPercent ? "%" : "") + "," + Shear.ToString(ggBasic.ni) + (ShearPercent ? "%" : "") + "," + InPlane.ToString(ggBasic.ni) + (InPlanePercent ? "%" : "") + "," + Volume.ToString(ggBasic.ni) + (VolumePercent ? "%" : "") + EncodedStringTable.GetString(25297);
            
            return s;

        }
        /// <summary>
        /// For example, ID 12 gives "2DProperty.12".
        /// </summary>
        public override string ListToken()
        {
            return "2DProperty." + ID.ToString();
        }
        #region User/IFC Model
        /// <summary>
        /// Looks up the layer only while mInd3DLayer is negative, then returns the cached index.
        /// digit is floor(log10(max(Last, 1))); for example, Last 250 gives 2 and Last 0 gives 0.
        /// That digit is passed to genName.
        /// </summary>
        public int get3DLayer(Rhino.RhinoDoc doc)
        {
            if (mInd3DLayer < 0)
            {
                int digit = (int)System.Math.Floor(Math.Log10(Math.Max(analysisModel.Analysis.Properties2D.Last, 1)));
                mInd3DLayer = ZenviNia.SolviFen.SolviFen.findLayer(doc, this.genName(digit), StructureModel.LayerManager.layerRoot, true, this.objectColor).LayerIndex;
            }
            return mInd3DLayer;
        }
        /// <summary>
        /// Returns null when no IFC material is found; otherwise returns an unnamed layer as thick
        /// as mThickness.
        /// </summary>
        internal ZenviNia.Ifc.IfcMaterialLayer ToIfcMaterialLayer(ZenviNia.Ifc.DatabaseIfc db, StructureModel.MaterialCache cache)
        {
            ZenviNia.Ifc.IfcMaterial material = GetIfcMaterial(db, analysisModel, cache);
            if (material == null)
                return null;
            return new ZenviNia.Ifc.IfcMaterialLayer(material, mThickness, "");
        }

        #endregion
    }
    /// <summary>
    /// Fabric type with zero thickness, no colour, and bending and in-plane of 1 as percentages.
    /// </summary>
    public class Struct2dPropFabric : Struct2DProp
    {
        public Struct2dPropFabric(int id, string name, bool global, StructMaterial material, double addMass) : base(id, name, Color.Empty, global, material, PROP2DTYPE.FABRIC, 0.0, addMass, 1.0, true, 1.0, true) { }
    }
    /// <summary>
    /// A load-type property: global axis, no material, zero thickness, plus a support pattern and
    /// an edge number.
    /// </summary>
    public class Struct2dPropLoad : Struct2DProp
    {
        public enum SUPPORTPATTERN { SUP_ALL, SUP_THREE, SUP_TWO, SUP_TWO_ADJ, SUP_ONE, SUP_ONE_MOM, SUP_AUTO, GRID };
        internal SUPPORTPATTERN SupportPattern = SUPPORTPATTERN.SUP_ALL;
        /// <summary>
        /// Written as the last field; the parser reads it from field 6 or field 8 depending on the
        /// layout.
        /// </summary>
        internal int Edge = 1;
        public Struct2dPropLoad(int id, string name, Color col, SUPPORTPATTERN pattern, int edge) : base(id, name, col, true, null, PROP2DTYPE.LOAD, 0, 0, 1, true, 1, true)
        {
            SupportPattern = pattern;
            this.Edge = edge;
        }
        /// <summary>
        /// Below v9, the pattern is written in full. From v9, Substring(4) removes the first four
        /// characters, so SUP_TWO_ADJ is written as "TWO_ADJ". The parser adds "SUP_" back when it
        /// reads this form.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            if (version < GSAVersion.v9)
                return EncodedStringTable.GetString(29347) + objectId.ToString() + "," + objectName + "," + ggBasic.colorString(objectColor) + "," + "NONE" + "," + "NONE" + "," + SupportPattern.ToString() + "," + Edge.ToString();
            return EncodedStringTable.GetString(29389) + objectId.ToString() + "," + objectName + "," + ggBasic.colorString(objectColor) + "," + "NONE" + "," + "NONE" + "," + SupportPattern.ToString().Substring(4) + "," + Edge.ToString();
        }
    }
}
