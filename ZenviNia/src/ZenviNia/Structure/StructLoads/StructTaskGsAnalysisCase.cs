/*
 * Defines the result flag set carried by analysis tasks, and an analysis case that links a named
 * case to a task id; each can render itself as text. Result.ToString turns each set flag into its
 * keyword in a fixed order. StructAnalysisCase.ToString writes a delimited record of id, name,
 * task id and description, optionally preceded by extra text.
 */
using ZenviNia.Ifc;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// The parameterless constructor keeps the field defaults, under which velocities,
    /// accelerations, mass and the B3D and H3D stresses are off and the rest are on.
    /// </summary>
    public class Result
    {
        internal bool Displacements = true;
        internal bool Velocities = false;
        internal bool Accelerations = false;
        internal bool Reactions = true;
        internal bool Constraints = true;
        internal bool Mass = false;
        internal bool ElementDisplacements = true;
        internal bool ForcesAndMoments = true;
        internal bool NDForcesNQAndMoments = true;
        internal bool S2DStresses = true;
        internal bool Q2DStressesGlobal = true;
        internal bool B3DStresses = false;
        internal bool H3DStressesGlobal = false;
        internal bool UStrainEnergy = true;
        public Result()
        {
        }
        /// <summary>
        /// Parameters follow the field order, and most share a field's name, which is why the
        /// assignments need this.
        /// </summary>
        public Result(bool displacements, bool Velocities, bool Accelerations, bool Reactions, bool Constraints, bool Mass, bool ElementDisplacements, bool ForcesAndMoments,
            bool NDforcesNQAndMoments, bool S2DStresses, bool Q2DStressesGlobal, bool B3DStresses, bool H3DStressesGlobal, bool UStrainEnergy)
        {
            Displacements = displacements;
            this.Velocities = Velocities;
            this.Accelerations = Accelerations;
            this.Reactions = Reactions;
            this.Constraints = Constraints;
            this.Mass = Mass;
            this.ElementDisplacements = ElementDisplacements;
            this.ForcesAndMoments = ForcesAndMoments;
            NDForcesNQAndMoments = NDforcesNQAndMoments;
            this.S2DStresses = S2DStresses;
            this.Q2DStressesGlobal = Q2DStressesGlobal;
            this.B3DStresses = B3DStresses;
            this.H3DStressesGlobal = H3DStressesGlobal;
            this.UStrainEnergy = UStrainEnergy;
        }
        public override string ToString()
        {
            // Concatenates one keyword per true flag in field order, with no separator; all flags
            // false gives the empty string, and only Displacements and Reactions true gives their
            // two keywords back to back.
            return (Displacements ? EncodedStringTable.GetString(32379) : StructulRes.STRING_EMPTY) + (Velocities ? EncodedStringTable.GetString(32373) : StructulRes.STRING_EMPTY)
            + (Accelerations ? EncodedStringTable.GetString(32393) : StructulRes.STRING_EMPTY) + (Reactions ? EncodedStringTable.GetString(32399) : StructulRes.STRING_EMPTY)
            + (Constraints ? EncodedStringTable.GetString(25054) : StructulRes.STRING_EMPTY) + (Mass ? EncodedStringTable.GetString(25052) : StructulRes.STRING_EMPTY)
            + (ElementDisplacements ? EncodedStringTable.GetString(25042) : StructulRes.STRING_EMPTY) + (ForcesAndMoments ? EncodedStringTable.GetString(25040) : StructulRes.STRING_EMPTY)
            + (NDForcesNQAndMoments ? EncodedStringTable.GetString(25070) : StructulRes.STRING_EMPTY) + (S2DStresses ? EncodedStringTable.GetString(25068) : StructulRes.STRING_EMPTY)
            + (Q2DStressesGlobal ? EncodedStringTable.GetString(25087) : StructulRes.STRING_EMPTY) + (B3DStresses ? EncodedStringTable.GetString(25102) : StructulRes.STRING_EMPTY)
            + (H3DStressesGlobal ? EncodedStringTable.GetString(25100) : StructulRes.STRING_EMPTY)
            + (UStrainEnergy ? EncodedStringTable.GetString(25109) : StructulRes.STRING_EMPTY);
        }
    }

    /// <summary>
    /// An analysis case that records the id of its task rather than the task object.
    /// </summary>
    public class StructAnalysisCase : StructLoadAggregate
    {
        internal string Description = StructulRes.STRING_EMPTY;
        internal int TaskId;
        public StructAnalysisCase() {/* required for IFC de serialisation*/}
        /// <summary>
        /// Copies the base data, then the description and task id.
        /// </summary>
        public StructAnalysisCase(StructAnalysisCase c) : base(c) { Description = c.Description; TaskId = c.TaskId; }
        public StructAnalysisCase(int id, string name, int taskID, string desc) : base(id, name) { TaskId = taskID; Description = desc; }
        public override string ToString(GSAVersion version)
        {
            string v = EncodedStringTable.GetString(25194);
            if (extraText != StructulRes.STRING_EMPTY || analysisModel.IncludeHidden)
            {
                // IncludeHidden rewrites extraText in place, so the field keeps the replaced
                // tokens after this call.
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25210), EncodedStringTable.GetString(25741));

                v += EncodedStringTable.GetString(26117) + extraText;
            }
            // Description is appended last and unchanged; a null description adds nothing after
            // the final separator.
            return v + EncodedStringTable.GetString(26139) + objectId.ToString() + EncodedStringTable.GetString(26139) + objectName + EncodedStringTable.GetString(26139) + TaskId.ToString() + EncodedStringTable.GetString(26139) + Description;
        }
    }
}
