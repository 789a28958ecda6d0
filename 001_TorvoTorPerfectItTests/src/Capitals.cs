using System;

namespace TorvoTor.PerfectIt.Tests
{
	public class Capitals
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
		public StyleResults oStyle;

		private string strToCheck = string.Empty;
		#endregion

		#region Public Data
		public string strThingsInCaps;
		public string[,] arrCapsWithinCappedPhrases;
		#endregion

		/// <summary>
		/// Initializes a new instance of the Capitals class.
		/// </summary>
		public Capitals(string strToSearch)
		{
			strToCheck = strToSearch;
		}

		/// <summary>
		/// Checks whether a full stop has recently been seen.
		/// </summary>
		public bool BlnTestNoFullStop(string strToCheck, int iPointWhereStart)
		{
			// Returns true when no sentence break is found within the four characters before
			// iPointWhereStart, or when a letter or comma comes first.
			bool fnOutValue = true;
			// Looks back at most four characters, stopping at the first letter, foreign letter or
			// control character.
			int intThisPoint = 1; // just checks back 4 characters
			while (intThisPoint <= 4)
			{
				if ((iPointWhereStart - intThisPoint) >= 0)
				{
					string intCheckCharacter = strToCheck.Substring(iPointWhereStart - intThisPoint, 1);
					intCheckCharacter = intCheckCharacter.ToUpper();
					TextAdjuster xCheckCharacter = new TextAdjuster(intCheckCharacter);

					if (xCheckCharacter.IsCharacterLowercase())
					{
						break;
					}
					if (xCheckCharacter.IsCharacterUppercase())
					{
						break;
					}
					if (xCheckCharacter.IsCharacterForeignLetter())
					{
						break;
					}
					int iThisCharNumeral = System.Convert.ToInt32(System.Convert.ToChar(intCheckCharacter));
					// A control character such as a line or paragraph break counts as a sentence
					// break.
					if (iThisCharNumeral < 32)
					{
						fnOutValue = false;
						break;
					}
					else
					{
						switch (iThisCharNumeral)
						{
							case 32:
								break;
							case 33: // "!"
								return false;
							// A closing bracket counts as a break after a digit or a single
							// letter. After two letters it counts as a break only if the pair are
							// Roman letters; otherwise a capital is treated as unexpected.
							case 41:
								// Needs at least one character before the bracket; with three or
								// fewer characters before the start, the bracket is treated as a
								// break.
								if (iPointWhereStart > 3)
								{
									intCheckCharacter = strToCheck.Substring(iPointWhereStart - intThisPoint - 1, 1);
									intCheckCharacter = intCheckCharacter.ToUpper();
									xCheckCharacter = new TextAdjuster(intCheckCharacter);
									if (xCheckCharacter.IsCharacterNumeric())
									{
										return false;
									}
									else
									{
										if (xCheckCharacter.IsCharacterLowercase() | xCheckCharacter.IsCharacterUppercase())
										{
											if (iPointWhereStart - intThisPoint - 2 >= 0)
											{
												string strNext = strToCheck.Substring(iPointWhereStart - intThisPoint - 2, 1).ToUpper();
												xCheckCharacter = new TextAdjuster(strNext);
												if (xCheckCharacter.IsCharacterLowercase() | xCheckCharacter.IsCharacterUppercase())
												{

													strNext += intCheckCharacter;

													xCheckCharacter = new TextAdjuster(strNext);
													if (xCheckCharacter.LettersAllRoman())
													{
														return false;
													}
													else
													{
														return true;
													}
												}
												else
												{
													return false;
												}
											} // If PointWhereStart - intThisPoint - 2 >= 0 Then ... Else it's too soon, and is probably fine
										} // If xChecker.IsCharacterLowercase | xChecker.IsCharacterUppercase Then
									}
								} // iPointWhereStart > 3
								else
								{
									return false;
								}
								break;
							case 44:
								return true;
							case 45:
								break;
							case 46:
								return false;
							case 58:
								return false;
							case 63:
								return false;
							// 8230 is the single-character ellipsis, which counts as a sentence
							// end like the full stop, colon and question mark.
							case 8230:
								return false;
						}
					}

				} // If PointWhereStart - intThisPoint >= 0 Then
				intThisPoint += 1;
			}

			return fnOutValue;
		}
	}
}
