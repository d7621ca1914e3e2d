namespace GsaAPI
{
    /// <summary>
    /// The model that owns the engine's data. Results hold it as their owner so that the data they
    /// read outlive them; nothing in the library creates one yet.
    /// </summary>
    internal class Model
    {
    }
}
