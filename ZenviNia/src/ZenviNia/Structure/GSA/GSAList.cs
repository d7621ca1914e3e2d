/*
 * Wraps the shared list type for the GSA namespace. Parse splits a line into fields and
 * StructList.FromFields builds the list. A non-null result goes to the GSAList(StructList)
 * constructor; a null one gives null.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA
{
  public class GSAList : StructLists.StructList
  {
    #region Constructors
    public GSAList() : base() { }
    internal GSAList(StructLists.StructList list) : base(list) { }
    internal GSAList(int id, string name, StructLists.StructListType type, string definition) : base(id, name, type, definition) { }
    #endregion
    internal static GSAList Parse(string str)
    {
      return CreateListFromFields(getFields(str));
    }
    internal static GSAList CreateListFromFields(List<string> sl)
    {
      StructLists.StructList list = StructLists.StructList.FromFields(sl);
      if (list != null)
      {
        return new GSAList(list);
      }
      return null;
    }
  }
}
