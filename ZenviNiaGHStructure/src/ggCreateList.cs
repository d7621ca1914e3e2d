/*
 * Gathers the incoming structure objects into numbered structure lists, one list for each kind of
 * object. Nodes, members and elements are sorted into sets by their IDs, and each non-empty group
 * becomes its own list. Beams, finite elements and property sections all go into the element list.
 * The ID of each list created is kept in mExistData, and ClearData releases those lists. The
 * suffix counter lives in a field, so later solves keep counting upward until ClearData resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Forms = System.Windows.Forms;


using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class ggCreateList : valroLixCompStructureElement
    {
        /// <summary>
        /// Holds -1 until a non-negative suffix is read from input 3. After that it keeps its value
        /// across solves and is not read from the input again until ClearData puts it back to -1.
        /// </summary>
        protected int mSuffix = -1;
        public ggCreateList(String sName, String sAbbreviation, String sDescription) : base(sName, sAbbreviation, sDescription) { }
        public ggCreateList() : base(valroLix.mPref + "CreateList", "ggList", "Create Lists") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.list); }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);
            // Flatten brings every object from the whole input tree into a single SolveInstance
            // call, so all of them end up in one set of lists.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("List ID", "I", "List lowest acceptable ID", GH_ParamAccess.item);
            pManager[2].Optional = true;
            // The default of -1 turns suffixing off when nothing is connected.
            pManager.AddIntegerParameter("Increment Suffix Start", "S", "Append list incremental number to list name, ignored if negative", GH_ParamAccess.item, -1);
            pManager[3].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Collects the IDs of the nodes read so far, so the error report shows how far the
            // loop got before an exception.
            String sMessage = "";
            try
            {
                GH_String sName = new GH_String("");
                List<IGH_Goo> goos = new List<IGH_Goo>();
                DA.GetDataList(0, goos);
                DA.GetData(1, ref sName);
                HashSet<int> hsNodes = new HashSet<int>();
                HashSet<int> hsBeams = new HashSet<int>();
                HashSet<int> hsMembers = new HashSet<int>();
                HashSet<int> hsFaces = new HashSet<int>();
                HashSet<int> hsFragments = new HashSet<int>();
                List<String> colPropSecs = new List<String>();
                // Each object is tested against the types in order, and the first cast that
                // succeeds decides where it goes. Objects of any other type are skipped without a
                // message. The HashSets drop repeated IDs, so an object given twice appears only
                // once.
                for (int i = 0; i < goos.Count; i++)
                {
                    IGH_Goo goo = goos[i];
                    GH_Node nd = goo as GH_Node;
                    if (nd != null) { hsNodes.Add(nd.Value.ID);  sMessage += nd.Value.ID.ToString() + " "; }
                    else
                    {
                        GH_Beam bm = goo as GH_Beam;
                        if (bm != null)
                        {
                            // A beam whose IsValid is false is left out.
                            if(bm.IsValid)
                                hsBeams.Add(bm.Value.ID);
                        }
                        else
                        {
                            GH_Member mem = goo as GH_Member;
                            if (mem != null)
                                hsMembers.Add(mem.Value.ID);
                            else
                            {
                                GH_FiniteElem elem = goo as GH_FiniteElem;
                                // Finite elements share the beam set, so they end up in the same
                                // ELEMENT list as beams.
                                if (elem != null)
                                    hsBeams.Add(elem.Value.ID);
                                else
                                {
                                    GH_StructPropSec pb = goo as GH_StructPropSec;
                                    // Property sections are stored as text: "PB" plus the ID for
                                    // sections and "PA" plus the ID for 2D properties, for example
                                    // "PB3" or "PA2".
                                    if (pb != null)
                                        colPropSecs.Add("PB" + pb.Value.ID.ToString());
                                    else
                                    {
                                        GH_Struct2dProp pa = goo as GH_Struct2dProp;
                                        if (pa != null)
                                            colPropSecs.Add("PA" + pa.Value.ID.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                // Stays 1 when the optional input 2 is not connected.
                int iLowestID = 1;
                DA.GetData(2, ref iLowestID);
                // An empty colour is given to every list created below.
                GH_Colour gClr = new GH_Colour(Color.Empty);
                bool bSuffix = true;
                // Input 3 is read only while mSuffix is negative. If it is missing or negative,
                // bSuffix becomes false and every list uses the plain name. Once mSuffix holds a
                // value, bSuffix stays true without the input being read.
                if(mSuffix < 0)
                {
                    int suffix = -1;
                    if(DA.GetData(3, ref suffix) && suffix >= 0)
                        mSuffix = suffix;
                    else
                        bSuffix = false;
                }
                List<GH_List> lstLists = new List<GH_List>();
                // Starts as the plain name. With suffixing on, each list takes the next number.
                // For example, name "Deck" with suffix 0, given nodes and beams, gives "Deck 0"
                // for the nodes and "Deck 1" for the elements, and the next solve starts at "Deck
                // 2".
                String sName2 = sName.Value;
                if(hsNodes.Count > 0)
                {
                    sMessage += "\r\n";
                    GH_List glNodes = new GH_List(StructListType.NODE);
                    if (bSuffix)
                    {
                        sName2 = sName.Value + " " + mSuffix.ToString();
                        mSuffix++;
                    }
                    // Node IDs are sorted in ascending order and then turned into the text entries
                    // that setList takes.
                    List<int> nds = hsNodes.OrderBy(x => x).ToList();
                    glNodes.setList(sName2, iLowestID, nds.ConvertAll(x=>x.ToString()), gClr.Value);
                    lstLists.Add(glNodes);
                    // The new list's ID is recorded so that ClearData can release it later.
                    mExistData.Add(glNodes.Value.ID);
                }
                if (colPropSecs.Count > 0 || hsBeams.Count > 0)
                {
                    GH_List glBeams = new GH_List(StructListType.ELEMENT);
                    if (bSuffix)
                    {
                        sName2 = sName.Value + " " + mSuffix.ToString();
                        mSuffix++;
                    }
                    List<int> bm = hsBeams.OrderBy(x => x).ToList();
                    // The property-section entries come first, followed by the sorted beam and
                    // element IDs, for example ["PB3", "4", "7"].
                    colPropSecs.AddRange(bm.ConvertAll(x => x.ToString()));
                    glBeams.setList(sName2, iLowestID, colPropSecs, gClr.Value);
                    mExistData.Add(glBeams.Value.ID);
                    lstLists.Add(glBeams);
                }
                if(hsMembers.Count > 0)
                {
                    GH_List glMembers = new GH_List(StructListType.MEMBER);
                    if (bSuffix)
                    {
                        sName2 = sName.Value + " " + mSuffix.ToString();
                        mSuffix++;
                    }
                    List<int> mem = hsMembers.OrderBy(x => x).ToList();
                    glMembers.setList(sName2, iLowestID, mem.ConvertAll(x => x.ToString()), gClr.Value);
                    mExistData.Add(glMembers.Value.ID);
                    lstLists.Add(glMembers);
                }
                if(hsFaces.Count > 0)
                {
                    GH_List glFaces = new GH_List(StructListType.AREA);
                    if (bSuffix)
                    {
                        sName2 = sName.Value + " " + mSuffix.ToString();
                        mSuffix++;
                    }
                    // These IDs are passed in the set's own enumeration order, without sorting.
                    glFaces.setList(sName2, iLowestID, hsFaces.Select(x => x.ToString()).ToList(), gClr.Value);
                    mExistData.Add(glFaces.Value.ID);
                    lstLists.Add(glFaces);
                }
                if (hsFragments.Count > 0)
                {
                    GH_List glFrags = new GH_List(StructListType.LINE);
                    if (bSuffix)
                    {
                        sName2 = sName.Value + " " + mSuffix.ToString();
                        mSuffix++;
                    }
                    glFrags.setList(sName2, iLowestID, hsFragments.Select(x => x.ToString()).ToList(), gClr.Value);
                    mExistData.Add(glFrags.Value.ID);
                    lstLists.Add(glFrags);
                }
                // If no recognised objects came in, the output is left without data.
                if(lstLists.Count > 0)
                    DA.SetDataList(0, lstLists);
            }
            catch (Exception e)
            {
                // The error report shows the node IDs collected so far, then the exception
                // message, then the stack trace.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sMessage);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.StackTrace);
            }
        }
        /// <summary>
        /// Releases every list created since the last clear, then sets mSuffix back to -1 so the
        /// next solve reads input 3 again.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseList(mExistData[i]);
            mExistData.Clear();
            mSuffix = -1;
            base.ClearData();
        }
        /// <summary>
        /// Only the base state is written, so mSuffix is not saved with the file.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{cc777d8b-9241-47e7-995e-9f79926ef1c9}"); } }
        protected override Bitmap Icon { get { return valroLix.mCreateList; } }
    }
}
