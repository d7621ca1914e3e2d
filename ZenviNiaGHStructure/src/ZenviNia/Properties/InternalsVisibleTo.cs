using System.Runtime.CompilerServices;

// The tests hand the components their internal goo types (nodes, polylines, section properties).
[assembly: InternalsVisibleTo("ZenviNia.Tests")]
