using System;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the search pattern for the international-spelling check; its event accessors do no
    /// locking, unlike the ones in Hyphenation.
    /// </summary>
    public class IntlSpelling
    {
        public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0,
                                                   int proportionOfBar = 0, int countDirect = 0);

        public StyleResults oStyle;
        private string _spattern = string.Empty;

        public IntlSpelling(string strToSearch)
        {
            _spattern = strToSearch;
        }

        #region OnProgressUpdated

        private ProgressUpdateHandler pUpdateHandler;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            add
            {
                pUpdateHandler = (ProgressUpdateHandler)Delegate.Combine(pUpdateHandler, value);
            }
            remove
            {
                pUpdateHandler = (ProgressUpdateHandler)Delegate.Remove(pUpdateHandler, value);
            }
        }

        #endregion

        /// <summary>
        /// Returns the newline-separated word list for check 1 to 14; jMap and strMakeLookface
        /// choose the variant. Any other check number returns an empty string.
        /// </summary>
        private string routePath(int lCheckForWhichSpecific, int jMap, string strMakeLookface)
        {
            string strFunctionResult;
            strFunctionResult = string.Empty;

            switch (lCheckForWhichSpecific)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    // Both jMap branches return the same list, so jMap has no effect for checks 1
                    // to 4.
                    if (jMap == 0)
                    {
                        strFunctionResult = "cannot \n vice versa \n vis a vis \n reconsider \n Indydiary \n reactivate";
                    }
                    else
                    {
                        strFunctionResult = "cannot \n vice versa \n vis a vis \n reconsider \n Indydiary \n reactivate";
                    }

                    break;
                case 5:
                case 6:
                    if (jMap == 0)
                    {
                        strFunctionResult = "over-ride \n over-rode \n over-rides \n over-riding \n";
                    }
                    else
                    {
                        strFunctionResult = "over-ride \n over-rode \n over-rides \n over-riding \n";
                    }

                    break;
                // Only jMap 1 or 2 give a list for check 7; any other value returns an empty
                // string.
                case 7:
                    if (jMap == 1)
                    {
                        strFunctionResult = "web  site \n internet  site";
                    }
                    else if (jMap == 2)
                    {
                        strFunctionResult = "LR Data profile vs LR Data profile \n Application properties vs Application properties";
                    }

                    break;
                case 8:
                    if (jMap == 0)
                    {
                        strFunctionResult = "non-party";
                    }
                    else
                    {
                        // An empty strMakeLookface gives the unhyphenated form; any other value
                        // takes the resource string.
                        switch (strMakeLookface)
                        {
                            case "":
                                strFunctionResult = "nonparty";
                                break;
                            default:
                                strFunctionResult = ResourceLoader.ResolveString(1376158243);
                                break;
                        }
                    }

                    break;
                case 9:
                    if (jMap == 0)
                    {
                        strFunctionResult = "reoccur vs re-occur";
                    }
                    else
                    {
                        strFunctionResult = ResourceLoader.ResolveString(1376158626);
                    }

                    break;
                case 10:
                    strFunctionResult = "10th \n 10 th";
                    break;
                // jMap values other than 0, 1 or 2 return an empty string for check 11.
                case 11:
                    if (jMap == 0)
                    {
                        strFunctionResult = "co-ordination vs coordination \n co-ordinates \n co-ordinate \n co-ordinated";
                    }
                    else if (jMap == 2)
                    {
                        strFunctionResult = "co-conspirators \n co-conspirator";
                    }
                    else if (jMap == 1)
                    {
                        strFunctionResult = "coordination \n \n coordinate \n coordinated";
                    }

                    break;
                case 12:
                    if (jMap == 0)
                    {
                        strFunctionResult = ResourceLoader.ResolveString(1376160716);
                    }
                    else
                    {
                        // "!hyphenate_only" returns only the hyphenated form, "hyphenate_only"
                        // only the spaced form, and anything else returns both, separated by a
                        // newline.
                        switch (strMakeLookface)
                        {
                            case "!hyphenate_only":
                                strFunctionResult = "cost-effective";
                                break;
                            case "hyphenate_only":
                                strFunctionResult = "cost effective";
                                break;
                            default:
                                strFunctionResult = "cost-effective \n cost effective";
                                break;
                        }
                    }

                    break;
                case 13:
                    if (jMap == 0)
                    {
                        strFunctionResult = "PKI";
                    }
                    else
                    {
                        switch (strMakeLookface)
                        {
                            // Matches only the exact spellings "PKI" and "pki", so mixed case such
                            // as "Pki" falls to the default.
                            case "PKI":
                            case "pki":
                                strFunctionResult = "public key infrastructure";
                                break;
                            default:
                                strFunctionResult = "PKI";
                                break;
                        }
                    }

                    break;
                case 14:
                    if (jMap == 0)
                    {
                        strFunctionResult = "public key infrastructure";
                    }
                    else
                    {
                        strFunctionResult = "public key infrastructure";
                    }

                    break;
            }

            return strFunctionResult;
        }
    }
}
