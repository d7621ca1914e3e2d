namespace ZenviNia.Structure
{
	/// <summary>Settings for performing an analysis</summary>
	public class SolveOptions
	{
		/// <summary>Constructor</summary>
		public SolveOptions() {}
	} //class
}
