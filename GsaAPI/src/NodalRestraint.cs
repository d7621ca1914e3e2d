using Pellenex;

namespace GsaAPI
{
    /// <summary>
    /// The restraint of a node: a view of the node's native flags. The node is held as owner, so
    /// it stays alive while the restraint is in use.
    /// </summary>
    public class NodalRestraint
    {
        private object m_owner;
        private unsafe Vbool6* m_pWrapped;

        internal unsafe NodalRestraint(Vbool6* wrapped, object owner)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }
    }
}
