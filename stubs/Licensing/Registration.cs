// Stand-in for the licence component. It always refuses: no key is ever found or valid, so the
// licence stays NONE; no trial is installed, so trialExpires stays DateTime.MinValue and a caller
// treats the trial as expired. The fields a caller reads are read-only: nothing (setting, date,
// start option, test hook) lets anything past it.
using System;
using BitFactory.Logging;

namespace TorvoTor.Licensing
{
    public class Registration
    {
        public enum LicenseType { NONE, Standard }

        public MemoryLogger logger;
        public readonly LicenseType license = LicenseType.NONE;
        public readonly string strName = string.Empty;
        public readonly bool blnHitError = false;
        public readonly DateTime trialExpires = DateTime.MinValue;
        public readonly int daysLeft = 0;

        public bool IsKeyInFile()
        {
            return false;
        }

        public bool IsKeyInRegistry()
        {
            return false;
        }

        public bool IsTrialInstalled()
        {
            return false;
        }

        public bool VerifyLicense()
        {
            logger?.Log(LogSeverity.Status, "No valid licence key");
            return false;
        }

        public void InstallTrial(int days)
        {
            logger?.Log(LogSeverity.Status, "No trial is installed");
        }
    }
}
