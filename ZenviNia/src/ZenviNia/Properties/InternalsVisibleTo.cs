using System.Runtime.CompilerServices;

// The tests call the model's internal classes directly, as the jobs behind the licence gate do.
[assembly: InternalsVisibleTo("ZenviNia.Tests")]
