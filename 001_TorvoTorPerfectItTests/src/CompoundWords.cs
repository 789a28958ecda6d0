namespace TorvoTor.PerfectIt.Tests
{
	public class CompoundWords
	{
		#region Events

		/// <summary>
		/// An event delegate this class will use when reporting on the progress of
		/// an individual test suite.
		/// </summary>
		public delegate void ProgressUpdateHandler(int count =0,
			int topValue =0, int proportionOfBar = 0, int countDirect = 0);

		/// <summary>
		/// The event that the host application should bind to. This will fire when
		/// the test suite is reporting on its progress. At this time the individual
		/// test suites do not report any output, so it is not art all bad practice
		/// to completely ignore this event, which means that there is no reference
		/// to the ProgressUpdateHandler in the example code.
		/// </summary>
		public event ProgressUpdateHandler OnProgressUpdated;

		#endregion

		#region Private Variables
		/// <summary>
		/// oStyle is public and never set here, so a caller must assign it before any code relies
		/// on it.
		/// </summary>
		public StyleResults oStyle;

		private string strToCheck = string.Empty;
		#endregion

		/// <summary>
		/// Initializes a new instance of the CompoundWords class.
		/// </summary>
		public CompoundWords(string strToSearch)
		{
			strToCheck = strToSearch;
		}
	}
}
