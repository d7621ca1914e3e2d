// Namespaces that files import and that hold none of the types those files use: each is declared
// here, empty, so that the imports resolve.
namespace ZenviNia.Structure.Analysis
{
}
namespace ZenviNia.Structure.NonStructClasses
{
}
namespace ZenviNia.Structure.StructDocument
{
}
