// Brings a style database file to the current format before a connection is opened on it. The
// database is a SQLite file (see the SqlServerCe replacement in stubs/), which has one format, so
// there is nothing to convert; a file in any other format cannot be opened and is reported here.
using System.Data.SqlServerCe;
using System.IO;
using System.Text;

namespace IxvoTro
{
    public static class SqlCeUpgrade
    {
        public static void EnsureCurrentFormat(SqlCeEngine engine, string strFile)
        {
            // A missing or empty file is left to the connection (an empty file is an empty database).
            if (!File.Exists(strFile) || new FileInfo(strFile).Length == 0)
            {
                return;
            }

            byte[] arrHeader = new byte[16];
            using (FileStream fs = File.OpenRead(strFile))
            {
                fs.Read(arrHeader, 0, arrHeader.Length);
            }

            if (Encoding.ASCII.GetString(arrHeader) != "SQLite format 3\0")
            {
                throw new InvalidDataException(strFile + " is not a style database in the current format.");
            }
        }
    }
}
