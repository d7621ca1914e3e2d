/*
 * Wraps a StructList for Grasshopper and can swap it in place through setList. setList hands the
 * current list's ID to pelnoVan.releaseList and then takes a new list from pelnoVan.allocateList,
 * built with the stored mType.
 */
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class GH_List : GH_StructObj
    {
        /// <summary>
        /// The list type setList passes on; only the StructListType constructor sets it, and the
        /// other constructors leave the enum default.
        /// </summary>
        internal StructListType mType;
        public GH_List() 
        { }
        public GH_List(StructListType type) 
        { mType = type; }
        internal GH_List(StructList list) : base(list) { }
        /// <summary>
        /// Releasing first makes each call replace the list rather than add another one; when there
        /// is no current Value the release step is skipped.
        /// </summary>
        internal void setList(string name, int loID, List<string> ids, Color col)
        {
            if (Value != null)
                pelnoVan.releaseList(Value.ID);
            Value = pelnoVan.allocateList(mType, loID, name, ids, col);
        }
        public override string ToString()
        {            
            if(Value != null)
                return Value.ToString() ;
            return "";
        }
        /// <summary>
        /// Returns this same instance, so whoever holds the duplicate also sees later setList
        /// changes.
        /// </summary>
        public override IGH_Goo Duplicate() { return this; }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural List"; } }
        public override string TypeName { get { return "StrList"; } }        
    }
}
