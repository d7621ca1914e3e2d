/*
 * Internal enum with three values: BLOB, BLOB_SHIFT and CONT.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	enum Blob {BLOB, BLOB_SHIFT, CONT};
}
