namespace TorvoTor.PerfectIt.Tests
{
	public class ContractionsAndReplacements
	{
		/// <summary>
		/// An event delegate this class will use when reporting on the progress of
		/// an individual test suite.
		/// </summary>
		public delegate void ProgressUpdateHandler(int count = 0,
			int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

		public event ProgressUpdateHandler OnProgressUpdated;

		#region Private Variables

		/// <summary>
		/// The string to check for the presence of contractions
		/// </summary>
		private string strToCheck = string.Empty;

		/// <summary>
		/// Whether this function is checking contractions (1) or prohibited str (2)
		/// </summary>
		private int iFun = 0;

		#endregion

		#region Public Data
		public StyleResults oStyle;
		#endregion
	
		/// <summary>
		/// Initializes a new instance of the ContractionsAndReplacements class.
		/// </summary>
		public ContractionsAndReplacements(string strToSearch, int ChooseFunction)
		{
			strToCheck = strToSearch;
			iFun = ChooseFunction;
		}
	}
}
