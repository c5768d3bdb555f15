/*
 * Checks that DBAO.Connect opens the database file named by Glbl_ApiUrl and that DisConnect closes
 * it, plus the exceptions for a missing file and for DisConnect without Connect.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace Downloader.Tests
{
    public class DBAOTests
    {
        [Fact]
        public void ConnectOpensAccessFileAndDisConnectClosesIt()
        {
            // GetTempFileName creates the file, so opening an existing file succeeds.
            ClsGlobal.Glbl_ApiUrl = Path.GetTempFileName();
            DBAO dbao = new DBAO();

            dbao.Connect();
            Assert.Equal(ConnectionState.Open, dbao.asconn.State);
            dbao.DisConnect();
            Assert.Equal(ConnectionState.Closed, dbao.asconn.State);
        }

        [Fact]
        public void MissingFileAndDisConnectWithoutConnectThrow()
        {
            ClsGlobal.Glbl_ApiUrl = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");
            Assert.Throws<FileNotFoundException>(() => new DBAO().Connect());
            Assert.Throws<NullReferenceException>(() => new DBAO().DisConnect());
        }
    }
}
