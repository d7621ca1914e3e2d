// Stand-in for the Grasshopper host: components, their input and output parameter managers, and the
// solve. ComputeData collects the inputs and calls SolveInstance once per iteration, matching item
// inputs by longest list (per branch, then per item) as the host does; an exception thrown by the
// component becomes an error message on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// A component builds its parameter lists in its constructor by calling its own abstract
    /// registration methods with an input and an output manager, which add to the shared
    /// GH_ComponentParamServer lists, so a subclass's registration code runs before the subclass's
    /// own constructor body. ComputeData clears any earlier result, collects the inputs, checks the
    /// required ones and then loops SolveInstance over an InputIterator, while m_solving keeps
    /// ExpireSolution and nested ComputeData calls from breaking into that loop. ExpireSolution
    /// clears this component and walks the recipients of its outputs, expiring their owning
    /// components or clearing free parameters and following them on.
    /// </summary>
    public interface IGH_Component : IGH_ActiveObject, IGH_PreviewObject
    {
        GH_ComponentParamServer Params { get; }
        string Message { get; set; }
    }

    /// <summary>The input and output parameters of a component.</summary>
    public class GH_ComponentParamServer
    {
        internal GH_ComponentParamServer(GH_Component owner)
        {
            Owner = owner;
            Input = new List<IGH_Param>();
            Output = new List<IGH_Param>();
        }
        public GH_Component Owner { get; }
        public List<IGH_Param> Input { get; }
        public List<IGH_Param> Output { get; }

        public bool RegisterInputParam(IGH_Param param)
        {
            return Register(Input, param, GH_ParamKind.input);
        }
        public bool RegisterOutputParam(IGH_Param param)
        {
            return Register(Output, param, GH_ParamKind.output);
        }
        private bool Register(List<IGH_Param> list, IGH_Param param, GH_ParamKind kind)
        {
            if (param == null || list.Contains(param))
                return false;
            list.Add(param);
            IGH_OwnedParam owned = param as IGH_OwnedParam;
            if (owned != null)
                owned.SetOwner(Owner, kind);
            return true;
        }
        public int IndexOfInputParam(string name)
        {
            int i = Input.FindIndex(p => p.Name == name);
            return i >= 0 ? i : Input.FindIndex(p => p.NickName == name);
        }
        public int IndexOfOutputParam(string name)
        {
            int i = Output.FindIndex(p => p.Name == name);
            return i >= 0 ? i : Output.FindIndex(p => p.NickName == name);
        }
    }

    /// <summary>Base of all components.</summary>
    public abstract class GH_Component : GH_ActiveObject, IGH_Component
    {
        private bool m_solving;

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            Params = new GH_ComponentParamServer(this);
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; }
        public string Message { get; set; }
        public bool Hidden { get; set; }
        public virtual bool IsPreviewCapable { get { return Params.Output.Any(p => p is IGH_PreviewObject); } }
        public virtual bool IsBakeCapable { get { return IsPreviewCapable; } }
        public BoundingBox ClippingBox
        {
            get
            {
                BoundingBox box = BoundingBox.Empty;
                foreach (IGH_Param p in Params.Output)
                    foreach (IGH_Goo goo in p.VolatileData.AllData(true))
                    {
                        if (goo is IGH_PreviewData)
                            box.Union(((IGH_PreviewData)goo).ClippingBox);
                        else if (goo is IGH_GeometricGoo)
                            box.Union(((IGH_GeometricGoo)goo).Boundingbox);
                    }
                return box;
            }
        }

        /// <summary>True once ComputeData has run and until the data is cleared.</summary>
        public bool SolutionComputed { get; private set; }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual void BeforeSolveInstance() { }
        protected virtual void AfterSolveInstance() { }

        protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu) { AppendAdditionalComponentMenuItems(menu); }

        public override void CreateAttributes() { m_attributes = new GH_ComponentAttributes(this); }

        /// <summary>Clears the runtime messages and the data of all parameters.</summary>
        public override void ClearData()
        {
            base.ClearData();
            foreach (IGH_Param p in Params.Input)
                p.ClearData();
            foreach (IGH_Param p in Params.Output)
                p.ClearData();
            SolutionComputed = false;
        }

        /// <summary>
        /// Clears the data here and downstream; with recompute, solves again at once (every expired
        /// component of the document, or this one alone when it is in no document). While this
        /// component is solving the call is ignored.
        /// </summary>
        public override void ExpireSolution(bool recompute)
        {
            if (m_solving)
                return;
            ClearData();
            foreach (IGH_Param p in Params.Output)
                ExpireRecipients(p);
            if (!recompute)
                return;
            GH_Document doc = OnPingDocument();
            if (doc != null)
                doc.NewSolution(false);
            else
                ComputeData();
        }

        internal static void ExpireRecipients(IGH_Param param)
        {
            foreach (IGH_Param r in param.Recipients.ToArray())
            {
                IGH_OwnedParam owned = r as IGH_OwnedParam;
                if (owned != null && owned.OwnerComponent != null)
                {
                    owned.OwnerComponent.ExpireSolution(false);
                }
                else
                {
                    r.ClearData();
                    ExpireRecipients(r);
                }
            }
        }

        /// <summary>Collects the data of every input parameter.</summary>
        public void CollectData()
        {
            foreach (IGH_Param p in Params.Input)
                p.CollectData();
        }

        /// <summary>
        /// Solves the component: clears an earlier solution, collects the inputs and calls
        /// SolveInstance once per iteration. An input takes its sources' data, else its persistent
        /// data, else keeps what was handed in (AddVolatileData) since the last clear. A required
        /// input without data stops the solve with a warning; an exception from the component stops
        /// it with an error message. The outputs' VolatileData then hold the results.
        /// </summary>
        public void ComputeData()
        {
            if (m_solving)
                return;
            if (SolutionComputed)
                ClearData();
            CollectData();
            foreach (IGH_Param p in Params.Output)
                p.ClearData();
            m_solving = true;
            try
            {
                bool missing = false;
                foreach (IGH_Param p in Params.Input)
                {
                    if (!p.Optional && p.VolatileDataCount == 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, string.Format("Input {0} has no data", p.NickName));
                        missing = true;
                    }
                }
                if (!missing && !Locked)
                {
                    BeforeSolveInstance();
                    InputIterator da = new InputIterator(this);
                    while (da.Next())
                        SolveInstance(da);
                    AfterSolveInstance();
                }
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solve failed: " + e.Message);
            }
            finally
            {
                m_solving = false;
                SolutionComputed = true;
            }
        }

        /// <summary>Writes the component and the persistent data of its inputs.</summary>
        public override bool Write(GH_IWriter writer)
        {
            // Only the inputs are written here, while the Grasshopper host also writes each output
            // parameter under a param_output chunk, so files saved by this stub lack those chunks.
            base.Write(writer);
            for (int i = 0; i < Params.Input.Count; i++)
                Params.Input[i].Write(writer.CreateChunk("param_input", i));
            return true;
        }
        public override bool Read(GH_IReader reader)
        {
            base.Read(reader);
            // Likewise only param_input chunks are read, and an input whose chunk is missing keeps
            // whatever data it already had.
            for (int i = 0; i < Params.Input.Count; i++)
            {
                GH_IReader chunk = reader.FindChunk("param_input", i);
                if (chunk != null)
                    Params.Input[i].Read(chunk);
            }
            return true;
        }

        /// <summary>Registers parameters on one side of a component; each Add returns the new parameter's index.</summary>
        public abstract class GH_ParamManager
        {
            protected readonly GH_Component m_owner;

            internal GH_ParamManager(GH_Component owner) { m_owner = owner; }

            /// <summary>The parameters of this side.</summary>
            protected abstract List<IGH_Param> Side { get; }
            protected abstract void Register(IGH_Param parameter);

            public IGH_Param this[int index] { get { return Side[index]; } }
            public IGH_Param Param(int index) { return Side[index]; }
            public int ParamCount { get { return Side.Count; } }

            public int AddParameter(IGH_Param parameter)
            {
                Register(parameter);
                return Side.IndexOf(parameter);
            }
            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                parameter.Name = name;
                parameter.NickName = nickname;
                parameter.Description = description;
                parameter.Access = access;
                return AddParameter(parameter);
            }

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_GenericObject(), name, nickname, description, access); }
            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Geometry(), name, nickname, description, access); }
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Number(), name, nickname, description, access); }
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Integer(), name, nickname, description, access); }
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Boolean(), name, nickname, description, access); }
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_String(), name, nickname, description, access); }
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Colour(), name, nickname, description, access); }
            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Vector(), name, nickname, description, access); }
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Point(), name, nickname, description, access); }
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Plane(), name, nickname, description, access); }
            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Curve(), name, nickname, description, access); }
            public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Mesh(), name, nickname, description, access); }
            public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Brep(), name, nickname, description, access); }
            public int AddTransformParameter(string name, string nickname, string description, GH_ParamAccess access)
            { return AddParameter(new Param_Transform(), name, nickname, description, access); }
        }

        /// <summary>Registers the input parameters, some with a default value.</summary>
        public class GH_InputParamManager : GH_ParamManager
        {
            internal GH_InputParamManager(GH_Component owner) : base(owner) { }

            protected override List<IGH_Param> Side { get { return m_owner.Params.Input; } }
            protected override void Register(IGH_Param parameter) { m_owner.Params.RegisterInputParam(parameter); }

            private int Add(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access, object @default)
            {
                ((IGH_PersistentDataSetter)param).SetDefault(@default);
                return AddParameter(param, name, nickname, description, access);
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default)
            { return Add(new Param_Number(), name, nickname, description, access, @default); }
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default)
            { return Add(new Param_Integer(), name, nickname, description, access, @default); }
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default)
            { return Add(new Param_Boolean(), name, nickname, description, access, @default); }
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default)
            { return Add(new Param_String(), name, nickname, description, access, @default); }
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access, Color @default)
            { return Add(new Param_Colour(), name, nickname, description, access, @default); }
            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access, Vector3d @default)
            { return Add(new Param_Vector(), name, nickname, description, access, @default); }
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d @default)
            { return Add(new Param_Point(), name, nickname, description, access, @default); }
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane @default)
            { return Add(new Param_Plane(), name, nickname, description, access, @default); }

            /// <summary>Turns off the preview of a geometry parameter.</summary>
            public void HideParameter(int index)
            {
                IGH_PreviewObject p = m_owner.Params.Input[index] as IGH_PreviewObject;
                if (p != null)
                    p.Hidden = true;
            }
        }

        /// <summary>Registers the output parameters.</summary>
        public class GH_OutputParamManager : GH_ParamManager
        {
            internal GH_OutputParamManager(GH_Component owner) : base(owner) { }

            protected override List<IGH_Param> Side { get { return m_owner.Params.Output; } }
            protected override void Register(IGH_Param parameter) { m_owner.Params.RegisterOutputParam(parameter); }

            // The older registration calls: item access unless given, no index returned.
            public void Register_PointParam(string name, string nickname, string description)
            { AddPointParameter(name, nickname, description, GH_ParamAccess.item); }
            public void Register_PointParam(string name, string nickname, string description, GH_ParamAccess access)
            { AddPointParameter(name, nickname, description, access); }
            public void Register_CurveParam(string name, string nickname, string description)
            { AddCurveParameter(name, nickname, description, GH_ParamAccess.item); }
            public void Register_CurveParam(string name, string nickname, string description, GH_ParamAccess access)
            { AddCurveParameter(name, nickname, description, access); }
            public void Register_MeshParam(string name, string nickname, string description)
            { AddMeshParameter(name, nickname, description, GH_ParamAccess.item); }
            public void Register_PlaneParam(string name, string nickname, string description)
            { AddPlaneParameter(name, nickname, description, GH_ParamAccess.item); }
        }
    }
}
