namespace TorvoTor.PerfectIt.Tests
{
	public class CompoundsArray
	{
		/// <summary>
		/// Initializes a new instance of the CompoundsArray class.
		/// </summary>
		public CompoundsArray()
		{
		}

		/// <summary>
		/// All the compounds that this test will treat as compound words.
		/// This array provides the list of Items to be Found.
		/// </summary>
		/// <returns>An array of strings to check whether or not they are compounds.</returns>
		public string[] arrCompoundsChecked()
		{
			return new string[]
				{
					null,
					"Adam",
					"analogue",
					"anyone",
					"anywhere",
					"backache",
					"backup",
					"bandsaw",
					"bedside",
					"blackout",
					"blowpipe",
					"blueprint",
					"bluewater",
					"bungalow",
					"buttercup",
					"butterfly",
				};
		}
	}
}
