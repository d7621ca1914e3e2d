namespace GsaAPI
{
	using System.Security.Permissions;

	internal class ContainerHelper
	{
		/// <summary>
		/// The constructor is private and there are no other members, so no instance is ever made.
		/// </summary>
		private ContainerHelper()
		{
		}
	}
}
