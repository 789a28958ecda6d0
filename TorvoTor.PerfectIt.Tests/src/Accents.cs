/*
 * Strips accents by splitting each character into its base letter and combining marks, dropping
 * the nonspacing marks, and recomposing what is left.
 */
using System.Text;
using System.Globalization;
using System;

namespace TorvoTor.PerfectIt.Tests
{
	public class Accents
	{
		/// <summary>
		/// Removes diacritics.
		/// </summary>
		public string RemoveDiacritics(string stIn)
		{
			string stFormD = stIn.Normalize(NormalizationForm.FormD);
			StringBuilder sb = new StringBuilder();

			for (int ich = 0; ich < stFormD.Length; ich++)
			{
				UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
				if (uc != UnicodeCategory.NonSpacingMark)
				{
					sb.Append(stFormD[ich]);
				}
			}
			// Recomposing to Form C turns "café" into "cafe".
			return sb.ToString().Normalize(NormalizationForm.FormC);
		}
	}
}
