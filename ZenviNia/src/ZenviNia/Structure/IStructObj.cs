using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// An object of a structural model: its id, name, document id and dummy flag.
    /// </summary>
    public interface IStructObj
    {
        int ID { get; set; }
        string Name { get; set; }
        Guid Guid { get; set; }
        bool Dummy { get; set; }
    }
}
