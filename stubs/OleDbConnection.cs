// Stand-in for the Jet 4.0 OLE DB provider behind System.Data.OleDb.OleDbConnection, which is
// Windows-only and which Mono does not implement. It holds only what src/DBAO.cs calls: Open opens
// the file named by the connection string's Data Source and holds it until Close; a missing file
// throws, as the provider does. src/Downloader.csproj compiles it in where the build is not on Windows.
using System.Data.Common;
using System.IO;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private readonly string strDataSource;
        private FileStream fsDatabase;

        public OleDbConnection(string connectionString)
        {
            strDataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public ConnectionState State
        {
            get { return fsDatabase == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            fsDatabase = new FileStream(strDataSource, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
        }

        public void Close()
        {
            if (fsDatabase != null) fsDatabase.Dispose();
            fsDatabase = null;
        }
    }
}
