using System;
using Pellenex.Data;

namespace GsaAPI
{
    // The entity lists of the loads: the definition of the entities each load applies to, kept in
    // the native load's entity list.
    internal static class LoadEntityList
    {
        internal static unsafe string Get(CLoadBase* load)
        {
            return new string(Module1.GetStringBuffer(Module1.GetEntListDefinition(Module1.GetLoadEntities(load))));
        }

        internal static unsafe void Set(CLoadBase* load, string definition)
        {
            Module1.SetText(Module1.GetEntListDefinition(Module1.GetLoadEntities(load)), definition);
        }
    }

    public partial class BeamLoad
    {
        /// <summary>
        /// The entities that the load is applied to
        /// </summary>
        public unsafe string EntityList
        {
            get
            {
                string value = LoadEntityList.Get((CLoadBase*)Wrapped());
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                LoadEntityList.Set((CLoadBase*)Wrapped(), value);
                GC.KeepAlive(this);
            }
        }
    }

    public partial class BeamThermalLoad
    {
        /// <summary>
        /// The entities that the load is applied to
        /// </summary>
        public unsafe string EntityList
        {
            get
            {
                string value = LoadEntityList.Get((CLoadBase*)Wrapped());
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                LoadEntityList.Set((CLoadBase*)Wrapped(), value);
                GC.KeepAlive(this);
            }
        }
    }

    public partial class FaceLoad
    {
        /// <summary>
        /// The entities that the load is applied to
        /// </summary>
        public unsafe string EntityList
        {
            get
            {
                string value = LoadEntityList.Get((CLoadBase*)Wrapped());
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                LoadEntityList.Set((CLoadBase*)Wrapped(), value);
                GC.KeepAlive(this);
            }
        }
    }

    public partial class FaceThermalLoad
    {
        /// <summary>
        /// The entities that the load is applied to
        /// </summary>
        public unsafe string EntityList
        {
            get
            {
                string value = LoadEntityList.Get((CLoadBase*)Wrapped());
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                LoadEntityList.Set((CLoadBase*)Wrapped(), value);
                GC.KeepAlive(this);
            }
        }
    }
}
