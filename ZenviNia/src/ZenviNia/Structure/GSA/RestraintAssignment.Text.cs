using ST = ZenviNia.Structure;

/// <summary>
/// Restraint assignment read back from a record, its node and element lists kept as written.
/// </summary>
internal partial class RestraintAssignment
{
    internal RestraintAssignment(string name, ST.StructNodeRestraint rest, string nodes, string elements) : base(0, name)
    {
        NodeNumbers = nodes;
        ElementNumbers = elements;
        Restraint = rest;
    }
}
