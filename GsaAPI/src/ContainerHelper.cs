namespace GsaAPI
{
	using System.Security.Permissions;

	internal class ContainerHelper
	{
		/// <summary>
		/// The constructor is private and the members are static, so no instance is ever made.
		/// </summary>
		private ContainerHelper()
		{
		}

		/// <summary>
		/// Copies native ints (node or case ids) into a read-only collection.
		/// </summary>
		internal static unsafe System.Collections.ObjectModel.ReadOnlyCollection<int> ToReadOnlyCollection(std.IntSpan items)
		{
			int[] values = new int[items.m_count];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = items.m_items[i];
			}
			return new System.Collections.ObjectModel.ReadOnlyCollection<int>(values);
		}

		/// <summary>
		/// Wraps each native line; the lines stay owned by owner.
		/// </summary>
		internal static unsafe System.Collections.ObjectModel.ReadOnlyCollection<Line> ConvertLineContainerToLineReadOnlyCollection(std.NativeBlock24Slot25* lines, object owner)
		{
			Line[] values = new Line[lines->m_count];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = new Line(lines->m_items + i, owner);
			}
			return new System.Collections.ObjectModel.ReadOnlyCollection<Line>(values);
		}
	}
}
