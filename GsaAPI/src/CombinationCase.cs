/*
 * Read-only pair of a combination case's name and definition. The internal constructor starts both
 * as empty strings, while the public one stores its arguments as given.
 */
namespace GsaAPI
{
    public class CombinationCase
    {
        internal CombinationCase()
        {
            _name = "";
            _definition = "";
        }
        public CombinationCase(string name, string definition)
        {
            _name = name;
            _definition = definition;
        }
        internal string _name, _definition;

        public string Name { get { return _name; } }
        public string Definition { get { return _definition; } }
        
    }
}
