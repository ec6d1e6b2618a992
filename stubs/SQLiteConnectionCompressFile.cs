// Stand-in for SQLiteConnection.CompressFile, which no System.Data.SQLite that NuGet serves has.
// It adds that one static member to the real SQLiteConnection and compacts the file for real.
namespace System.Data.SQLite
{
    internal static class SQLiteConnectionCompressFile
    {
        extension(SQLiteConnection)
        {
            /// <summary>
            /// Compacts the database file with SQLite's VACUUM.
            /// </summary>
            public static void CompressFile(string FileName)
            {
                using (SQLiteConnection conn = new SQLiteConnection("data source=" + FileName))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "VACUUM";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
