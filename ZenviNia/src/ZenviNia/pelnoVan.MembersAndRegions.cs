/*
 * Creates and removes structural model objects in the shared AnalysisModel.Analysis stores:
 * members, member ends, elements such as springs, masses, links, dampers and cables, lists, areas
 * and regions. Each allocator asks its target store for NextIndex from a low id, builds the
 * object, copies names, groups, colours or attributes onto it, then calls Add on that store and
 * returns the object. Area and region creation catch exceptions, print the message and return
 * null. PolylineTieBuilder collects node ids lying near a polyline into groups, and element ids
 * into groups with matching indices. It then turns those groups into a node tied-interface
 * ExtraRecord stored in Extras.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rhino.Geometry;
using Rhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Rhino.Collections;
using System.Runtime.InteropServices;
using Eto.Forms;
using Rhino.Geometry.Intersect;
using System.Linq;
using System.Drawing;
using Rhino.DocObjects;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Draws the member id from Members.NextIndex(loid) and takes the member type from
        /// memberAtts.mType. It applies the analytical attributes with setAtts and then calls
        /// ApplyAttributes with memberAtts and analyticalAtts.mType. Only after that is the member
        /// added to the store.
        /// </summary>
        public static StructMember1d allocateMember1d(int loid, int section, int nodeA, int nodeB, Structure.Elements.StructElem.StructCurveElemAtts analyticalAtts, Structure.Elements.StructMember1d.StructMember1dAtts memberAtts)
        {
            ValidateLicense();
            StructMember1d mbr = new StructMember1d(AnalysisModel.Analysis.Members.NextIndex(loid), memberAtts.mType, section, nodeA, nodeB); 
            mbr.setAtts(analyticalAtts);
            mbr.ApplyAttributes(memberAtts, analyticalAtts.mType);
            AnalysisModel.Analysis.Members.Add(mbr);
            return mbr;
        }

        /// <summary>
        /// The id search starts at atts.mLowID, not at the loid argument. The topology goes to the
        /// constructor and everything else comes from ApplyAttributes.
        /// </summary>
        public static Structure.Elements.StructMember2d allocateMember2d(int loid, int section, Structure.Elements.StructMember2d.Topology2dMember topo, Structure.Elements.StructMember2d.StructMember2dAtts atts)
        {
            ValidateLicense();
            Structure.Elements.StructMember2d mbr = new Structure.Elements.StructMember2d(AnalysisModel.Analysis.Members.NextIndex(atts.mLowID), section, topo);
            mbr.ApplyAttributes(atts);
            AnalysisModel.Analysis.Members.Add(mbr);
            return mbr;
        }
        /// <summary>
        /// Function used to create new beam/column objects
        /// </summary>
        /// <returns>new <c>StructMember</c> object</returns>
        public static StructMember allocateMember_Obsolete(int loid, int section,  int design, int restraint, int nodeA, int nodeB, bool beam)
        {
            ValidateLicense();
            // The beam flag picks BEAM or COLUMN. Design and restraint are kept in Option1 and
            // Option2, and the material is always set to STEEL, whatever the arguments.
            StructMember1d mbr = new StructMember1d(AnalysisModel.Analysis.Members.NextIndex(loid), beam ? StructMember.MemberType.BEAM : StructMember.MemberType.COLUMN, section, nodeA, nodeB);
            mbr.Option1 = design;
            mbr.Option2 = restraint;
            mbr.Material = StructMember1d.MembMaterial.STEEL;
            AnalysisModel.Analysis.Members.Add(mbr);
            return mbr;
        }
        /// <summary>
        /// Removes from Members with false as the second argument, while releaseRegion passes true
        /// to Entries.
        /// </summary>
        public static void releaseMember(int id)
        {
            AnalysisModel.Analysis.Members.RemoveById(id,false);
        }

        /// <summary>
        /// The member end id comes from the MemberEnds store, which is separate from the Members id
        /// sequence.
        /// </summary>
        public static StructMemberEnd allocateMemberEnd(int loid, string name, StructMemberEnd.Restraint restraint, StructMemberEnd.Release translation, StructMemberEnd.Release rotation)
        {
            ValidateLicense();
            StructMemberEnd recd = new StructMemberEnd(AnalysisModel.Analysis.MemberEnds.NextIndex(loid), name, restraint, translation, rotation);
            AnalysisModel.Analysis.MemberEnds.Add(recd);
            return recd;
        }
        public static void releaseMemberEnd(int id)
        {
            AnalysisModel.Analysis.MemberEnds.RemoveById(id,false);
        }

        /// <summary>
        /// Unlike the other allocators, this method does not call ValidateLicense itself. Each
        /// vertex goes to allocateNode with the same tolerance and false as the last argument.
        /// </summary>
        public static StructMember2d.NodeList allocateNodeList(Polyline outline, StructNodeAttributes atts, int loID, double tol)
        {
            List<StructNode> nodes = new List<StructNode>();
            // Every polyline vertex becomes a node. For a closed polyline the repeated end point
            // goes through allocateNode a second time, with the given atts and loID.
            foreach (Point3d pt in outline)
                nodes.Add(allocateNode(pt, atts, loID, tol, false));

            return new StructMember2d.NodeList( nodes );
        }

        public static StructObj allocateGroundSpring(IStructNode node, string name, int loid, int prop, int group, Color col)
        {
            ValidateLicense();
            // Math.Max(loid, 1) floors the search start at 1, so a loid of 0 or -5 both call
            // NextIndex(1). The spring is attached to the single node through node.ID.
            GroundSpringElem ss = new GroundSpringElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(loid, 1)), prop, node.ID);
            ss.objectName = name;
            ss.groupId = group;
            ss.objectColor = col;
            AnalysisModel.Analysis.Elements.Add(ss);
            return ss;
        }

        public static StructObj allocateMass(IStructNode node, string name, int loid, int prop, int group, Color col)
        {
            ValidateLicense();
            // Uses the same pattern as allocateGroundSpring and shares the Elements id sequence
            // with springs, links, dampers and cables.
            MassElem ma = new MassElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(loid, 1)), prop, node.ID);
            ma.objectName = name;
            ma.groupId = group;
            ma.objectColor = col;
            AnalysisModel.Analysis.Elements.Add(ma);
            return ma;
        }
        public static IStructBeam allocateLink(IStructNode A, IStructNode B, string name, int loid, int prop, int group, Color col)
        {
            ValidateLicense();
            // The link's end nodes are passed in A then B order, so A.ID is the first node.
            LinkLineElem li = new LinkLineElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(loid, 1)), prop, A.ID, B.ID);
            li.objectName = name;
            li.groupId = group;
            li.objectColor = col;
            AnalysisModel.Analysis.Elements.Add(li);

            return li;
        }
        public static IStructBeam allocateDamper(IStructNode A, IStructNode B, string name, int loid, int prop, int group, Color col)
        {
            ValidateLicense();
            // Built exactly like allocateLink, but produces a DamperLineElem.
            DamperLineElem da = new DamperLineElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(loid, 1)), prop, A.ID, B.ID);
            da.objectName = name;
            da.groupId = group;
            da.objectColor = col;
            AnalysisModel.Analysis.Elements.Add(da);

            return da;
        }
        public static IStructBeam allocateCable(IStructNode A, IStructNode B, string name, int loid, int prop, int group, Color col)
        {
            ValidateLicense();
            // Built like allocateLink, but produces a GSACable in the shared Elements store.
            Structure.GSA.GSACable ca = new Structure.GSA.GSACable(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(loid, 1)), prop, A.ID, B.ID);
            ca.objectName = name;
            ca.groupId = group;
            ca.objectColor = col;
            AnalysisModel.Analysis.Elements.Add(ca);

            return ca;
        }
        public static Structure.StructLists.StructList allocateList(Structure.StructLists.StructListType type, int loiD, string name, string listDef, System.Drawing.Color col)
        {
            ValidateLicense();
            // The id is reserved before the name is chosen, because a default name is built from
            // it.
            int listId = AnalysisModel.Analysis.ListStore.NextIndex(Math.Max(1, loiD));
            // For a null or empty name, the default is a fixed table string followed by the id.
            // For an id of 7, the name is that prefix with "7" appended.
            if (string.IsNullOrEmpty(name))
                name = EncodedStringTable.GetString(28996) + listId;
            Structure.StructLists.StructList list = new Structure.StructLists.StructList(listId, name, type, listDef) { objectColor = col };
            AnalysisModel.Analysis.ListStore.Add(list);
            return list;
        }

        public static IStructArea allocateArea(StructArea.StructAreaAtts atts, Structure.GSA.AREATYPE type, int prop, List<int> lines)
        {
            ValidateLicense();
            try
            {
                // Thickness and offset come from atts. The lines list holds the ids of the
                // bounding lines, and the id comes from the Items store floored at 1.
                GsaArea a = new GsaArea(AnalysisModel.Analysis.Items.NextIndex(Math.Max(1, atts.mLowID)), type, atts.mfThickness, prop, lines, atts.mfOffset);
                a.objectName = atts.Name;
                a.groupId = atts.mGroup;
                a.objectColor = atts.objectColor;
                AnalysisModel.Analysis.Items.Add(a);
                return a;
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(ex.Message);
            }
            return null;
        }
        public static IStructRegion allocateRegion(Brep face, Structure.GSA.RegionAttributes atts, StructArea.StructAreaAtts areaatts, Structure.GSA.AREATYPE type, int prop, double nodeTol, List<int> generatedAreas)
        {
            ValidateLicense();
            try
            {
                // All of the work is delegated to GsaRegion.FromBrep with ACTIVE status and the
                // shared model. generatedAreas is passed through for that method to use.
                return GsaRegion.FromBrep(face, atts, areaatts, type, prop, StructObj.STATUS.ACTIVE, AnalysisModel, nodeTol, generatedAreas);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(ex.Message);
            }
            return null;
        }
        public static IStructRegion allocateRegion(List<int> nodes, List<int> lines, List<int> areas, Structure.GSA.RegionAttributes atts)
        {
            ValidateLicense();
            try
            {
                // The id search starts at atts.mLoID floored at 1. The name and colour are taken
                // from atts, and the nodes, lines and areas are passed in as id lists.
                GsaRegion r = new GsaRegion(AnalysisModel.Analysis.Entries.NextIndex(Math.Max(1, atts.mLoID)), atts.mName, atts.mCol, nodes, lines, areas, atts);
                AnalysisModel.Analysis.Entries.Add(r);
                return r;
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(ex.Message);
            }
            return null;
        }
        public static Guid bakeRegion(IStructRegion reg, Rhino.RhinoDoc doc)
        {
            // The event watcher is off while baking and on again afterwards; its previous state
            // decides whether the views are redrawn. An exception in between would leave it off.
            bool wasEnabled = SolviFenUtil.Instance.EventWatcher.Disable();
            // Looks the region up by reg.ID. If nothing is stored there, a GsaRegion copy of reg
            // is created and added, so the returned Guid always belongs to a region in Entries.
            GsaRegion r = AnalysisModel.Analysis.Entries[reg.ID];
            if (r == null)
            {
                r = new GsaRegion(reg);
                AnalysisModel.Analysis.Entries.Add(r);
            }
            // Layers are created only when the layer manager reports none, so repeated bakes do
            // not rebuild them.
            if (!Structure.StructureModel.LayerManager.hasLayers)
                Structure.StructureModel.LayerManager.createLayers(doc, AnalysisModel, true, false);
            SolviFenUtil.Instance.EventWatcher.Enable(wasEnabled);
            return r.Guid;
        }
        public static void releaseRegion(int id)
        {
            AnalysisModel.Analysis.Entries.RemoveById(id, true);
        }

        /// <summary>
        /// NodeGroups[i] and ElementGroups[i] describe the same group i. AddPoint opens groups and
        /// fills in node ids, while AddToGroup fills in element ids for the group that is currently
        /// open.
        /// </summary>
        internal class PolylineTieBuilder
        {
            internal System.Collections.Generic.List<System.Collections.Generic.List<int>> NodeGroups = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
            internal System.Collections.Generic.List<System.Collections.Generic.List<int>> ElementGroups = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
            internal Rhino.Geometry.PolylineCurve Curve;
            /// <summary>
            /// A value of -1 means no group is open, so the next point accepted by AddPoint starts
            /// a new pair of lists.
            /// </summary>
            private int CurrentGroup = -1;
            private double Tolerance;
            internal PolylineTieBuilder(Rhino.Geometry.PolylineCurve c, double t)
            {
                Tolerance = t;
                Curve = c;
            }
            /// <summary>
            /// Closes the current group so that the next accepted point begins a fresh one. It
            /// always returns true.
            /// </summary>
            internal bool ResetGroup()
            {
                CurrentGroup = -1;
                return true;
            }
            /// <summary>
            /// ClosestPoint is called with Tolerance as the maximum distance. A point farther from
            /// Curve is rejected, returns false and opens no group.
            /// </summary>
            internal bool AddPoint(int id, Rhino.Geometry.Point3d pt)
            {
                double param;
                if (Curve.ClosestPoint(pt, out param, Tolerance))
                {
                    if (CurrentGroup == -1)
                    {
                        ElementGroups.Add(new System.Collections.Generic.List<int>());
                        CurrentGroup = ElementGroups.Count - 1;
                        NodeGroups.Add(new System.Collections.Generic.List<int>());
                    }
                    NodeGroups[CurrentGroup].Add(id);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Needs a group opened by AddPoint since the last ResetGroup. Otherwise CurrentGroup
            /// is -1 and the list index throws.
            /// </summary>
            internal bool AddToGroup(int i)
            {
                ElementGroups[CurrentGroup].Add(i);
                return true;
            }

            /// <summary>
            /// Needs at least two groups. The group with the fewest elements supplies the element
            /// side of the tie, and the node ids of all the other groups supply the node side.
            /// </summary>
            internal ExtraRecord BuildTie()
            {
                int N = ElementGroups.Count;
                int min = 2;
                // This loop returns on its first pass, so it acts as a check that yields null when
                // there are fewer than two groups.
                while (N < min)
                    return null;
                int index = 0;
                int least = ElementGroups[0].Count;
                NodeGroups[0].Sort();
                for (int ind = 1; ind < NodeGroups.Count; ind++)
                {
                    NodeGroups[ind].Sort();
                    int n = ElementGroups[ind].Count;
                    // The strict comparison keeps the earliest group on ties. With element counts
                    // [3, 1, 2], index becomes 1, and groups 0 and 2 supply the nodes.
                    if (n < least)
                    {
                        least = n;
                        index = ind;
                    }
                }
                string str = "";
                string str2 = "";
                List<int> proxyList = ElementGroups[index];
                int x;
                for (x = 0; x < proxyList.Count; x++)
                {
                    // Every id, including the last, is followed by the same table separator.
                    str = str + proxyList[x].ToString() + EncodedStringTable.GetString(12745);
                }
                List<int> total = new List<int>();
                for (int l = 0; l < NodeGroups.Count; l++)
                {
                    if (l != index)
                    {
                        List<int> templist = NodeGroups[l];
                        for (int y = 0; y < templist.Count; y++)
                        {
                            // Removes duplicate node ids shared between groups and keeps the order
                            // in which each id is first seen.
                            if (!total.Contains(templist[y]))
                            {
                                total.Add(templist[y]);
                            }
                        }
                    }
                }
                x = 0;
                while (x < total.Count)
                {
                    str2 = str2 + total[x].ToString() + EncodedStringTable.GetString(12745);
                    x++;
                }
                // Node ids come first, then element ids, then the builder's tolerance and 0. The
                // objectId is assigned afterwards from Extras.NextIndex(1).
                ExtraRecord tie = new ExtraRecord(ExtraRecord.TiedIntefaceType.NODE, str2, str, Tolerance, 0);
                tie.objectId = pelnoVan.AnalysisModel.Analysis.Extras.NextIndex(1);
                pelnoVan.AnalysisModel.Analysis.Extras.Add(tie);
                return tie;
            }

            /// <summary>
            /// Writes one message for zero groups and another for exactly one. Otherwise it writes
            /// a header with the group count, then one line per group: its index, its node ids and
            /// its element ids, each followed by a separator string. It always returns true.
            /// </summary>
            internal bool PrintGroups()
            {
                int N = ElementGroups.Count;
                int min = 1;
                if (N < min)
                {
                    Rhino.RhinoApp.Write(EncodedStringTable.GetString(12798));
                    return true;
                }
                if (N == min)
                {
                    Rhino.RhinoApp.Write(EncodedStringTable.GetString(12819));
                    return true;
                }
                Rhino.RhinoApp.Write(EncodedStringTable.GetString(12834) + ElementGroups.Count + EncodedStringTable.GetString(12853));
                N = 0;
                while (N < ElementGroups.Count)
                {
                    string toOut = "";
                    string toOut2 = "";
                    List<int> list1 = ElementGroups[N];
                    for (int l = 0; l < list1.Count; l++)
                    {
                        toOut2 = toOut2 + list1[l].ToString() + EncodedStringTable.GetString(12866);
                    }
                    list1 = NodeGroups[N];
                    for (int m = 0; m < list1.Count; m++)
                    {
                        toOut = toOut + list1[m].ToString() + EncodedStringTable.GetString(12866);
                    }
                    Rhino.RhinoApp.Write(N + EncodedStringTable.GetString(13624) + toOut + EncodedStringTable.GetString(13624) + toOut2 + EncodedStringTable.GetString(13624));
                    N++;
                }
                return true;
            }
        }
    }
}
