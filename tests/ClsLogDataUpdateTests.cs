/*
 * Checks ClsLogDataUpdate.LogDataUpdate, which appends one punch line per call to a daily file per
 * device in Glbl_GLogFolderPath and logs progress or errors under POSTAPI. Each test points that
 * folder at a new temporary directory, so the file and line counts reflect that test alone.
 */
using System;
using System.IO;
using Xunit;

namespace Downloader.Tests
{
    public class ClsLogDataUpdateTests
    {
        private static string NewGLogFolder()
        {
            ClsGlobal.Glbl_GLogFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(ClsGlobal.Glbl_GLogFolderPath);
            return ClsGlobal.Glbl_GLogFolderPath;
        }

        [Fact]
        public void PunchesAppendLinesToDailyDeviceFile()
        {
            string strFolder = NewGLogFolder();
            string strEvents = ClsGlobalTests.ReadLog("POSTAPI", "MainEvents");

            ClsLogDataUpdate.LogDataUpdate("42", "", "", "2026-12-13 10:58:00", "7");
            ClsLogDataUpdate.LogDataUpdate("0043", "", "", "2026-12-13 11:05:00", "7");

            // The file name is the date as ddMMyy and then the device padded to four digits
            // (131226 + 0007). Each line is ddMMHHmmss followed by the PIN padded to ten digits,
            // and "0043" pads the same as "43".
            Assert.Equal(new[] { "13121058000000000042", "13121105000000000043" }, File.ReadAllLines(Path.Combine(strFolder, "1312260007.log")));
            string strNewEvents = ClsGlobalTests.ReadLog("POSTAPI", "MainEvents").Substring(strEvents.Length);
            Assert.Contains("PostData >> Now Going to insert", strNewEvents);
            Assert.Contains("PostData Response >> 1", strNewEvents);
        }

        [Fact]
        public void NonNumericPinWritesNoLineAndLogsItsError()
        {
            string strFolder = NewGLogFolder();
            string strErrors = ClsGlobalTests.ReadLog("POSTAPI", "MainError");

            ClsLogDataUpdate.LogDataUpdate("A42", "", "", "2026-12-13 10:58:00", "7");

            // A PIN that is not a number raises a FormatException inside the call, which is
            // logged, and no file is created.
            Assert.Empty(Directory.GetFiles(strFolder));
            Assert.Contains("FormatException", ClsGlobalTests.ReadLog("POSTAPI", "MainError").Substring(strErrors.Length));
        }

        [Fact]
        public void ShortDateTimeLogsItsError()
        {
            string strFolder = NewGLogFolder();
            string strErrors = ClsGlobalTests.ReadLog("POSTAPI", "MainError");

            // A date shorter than the expected layout fails inside LogDataUpdate_GLog, whose name
            // the error log records, and no file is created.
            ClsLogDataUpdate.LogDataUpdate("42", "", "", "2026-12", "7");

            Assert.Empty(Directory.GetFiles(strFolder));
            Assert.Contains("LogDataUpdate_GLog", ClsGlobalTests.ReadLog("POSTAPI", "MainError").Substring(strErrors.Length));
        }

        [Fact]
        public void DisabledLogWriteStopsLogsButNotPunches()
        {
            string strFolder = NewGLogFolder();
            string strEvents = ClsGlobalTests.ReadLog("POSTAPI", "MainEvents");
            // The flag is static and shared with every other test, so the finally block restores
            // "Y" even if the call throws.
            ClsGlobal.Glbl_EnabledLogWrite = "N";
            try
            {
                ClsLogDataUpdate.LogDataUpdate("42", "", "", "2026-12-13 10:58:00", "7");
            }
            finally
            {
                ClsGlobal.Glbl_EnabledLogWrite = "Y";
            }

            // The punch is still written because AddLogsInqueue_Glog, unlike AddLogsInqueue, does
            // not check Glbl_EnabledLogWrite.
            Assert.Single(File.ReadAllLines(Path.Combine(strFolder, "1312260007.log")));
            Assert.Equal(strEvents, ClsGlobalTests.ReadLog("POSTAPI", "MainEvents"));
        }
    }
}
