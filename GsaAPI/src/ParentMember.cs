namespace GsaAPI
{
    /// <category>Objects</category>   
    public class ParentMember
    {
        /// <summary>
        /// Both IDs are 0 when the element is not a replica.
        /// </summary>
        private int member;
        private int replica;

        internal ParentMember()
        {
            // The default 0 and 0 means the element has no parent member.
            member = 0;
            replica = 0;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="member"></param>
        /// <param name="replica"></param>
        public ParentMember(int member, int replica)
        {
            this.member = member;
            this.replica = replica;
        }
        /// <summary>
        /// The ID of the member this element is a replica of (0 if this is not a replica)
        /// </summary>
        public int Member { get { return member; } }
        /// <summary>
        /// The ID of the element within the member defined of which this element is a perfect copy (0 if this is not a member)
        /// </summary>
        public int Replica { get { return replica; } }
    }
}
