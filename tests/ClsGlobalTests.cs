/*
 * Checks ClsGlobal's timecode helpers against worked values. It also checks that SendStatus
 * delivers its text as one UDP datagram and records the send, or the failure, in the StatusPacket
 * logs. Log checks read today's file before and after a call and search only the appended part, so
 * lines from earlier runs never match.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

// The tests share ClsGlobal's static settings and the log files, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Downloader.Tests
{
    public class ClsGlobalTests
    {
        /// <summary>
        /// Today's log of the folder and file that LogWrite writes, or "" before the first line.
        /// </summary>
        internal static string ReadLog(string strFolder, string strFile)
        {
            // Built the same way as the path in LogWrite.AddLogsInqueue, so a change there must be
            // copied here.
            string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", strFolder, DateTime.Now.ToString("yyyy-MM-dd"), strFile + ".log");
            // An empty result lets a caller use its Length as the offset where new text will
            // start.
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "";
        }

        [Fact]
        public void TimecodeConvertsToFramesAndBack()
        {
            // At 25 frames a second, 01:02:03:04 is (3600 + 120 + 3) × 25 + 4 = 93079 frames.
            Assert.Equal(93079, ClsGlobal.GetFrame("01:02:03:04"));
            Assert.Equal("01:02:03:04", ClsGlobal.GetTime(93079));
            // 2160000 frames is exactly 24 hours at 25 fps, so the time wraps to midnight; below,
            // 79 ms holds one whole 40 ms frame and the rest is dropped.
            Assert.Equal("00:00:00:00", ClsGlobal.GetTime(2160000));
            Assert.Equal(1000, ClsGlobal.GetMilliseconds(25));
            Assert.Equal(1, ClsGlobal.GetFrame(79L));
            Assert.Equal(0, ClsGlobal.GetFrame("01:0x:03:04"));
            Assert.Equal(0, ClsGlobal.GetFrame("01:02:03"));
        }

        [Fact]
        public void EndTimeWrapsAtMidnightAndKeepsStartWithoutDuration()
        {
            Assert.Equal("00:00:00:00", ClsGlobal.GetEndTime("23:59:59:24", "00:00:00:01"));
            Assert.Equal("10:00:00:00", ClsGlobal.GetEndTime("10:00:00:00", "00:00:00:00"));
        }

        [Fact]
        public void SecondaryEventTimeShiftsOnlyByPositiveOffset()
        {
            Assert.Equal("10:00:05:00", ClsGlobal.GetSecondaryEventTime("10:00:00:00", "00:00:05:00"));
            // An offset that cannot be parsed returns the start text unchanged, even when that
            // text is not a full timecode.
            Assert.Equal("10:00", ClsGlobal.GetSecondaryEventTime("10:00", "bad"));
        }

        [Fact]
        public void DurationIsEndLessStartOrZero()
        {
            Assert.Equal("00:01:00:10", ClsGlobal.GetDuartion("10:00:00:00", "10:01:00:10"));
            Assert.Equal("00:00:00:00", ClsGlobal.GetDuartion("10:00:00:00", "10:00:00:00"));
        }

        [Fact]
        public void SendStatusSendsOneDatagramAndLogsIt()
        {
            using (UdpClient udpListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                udpListener.Client.ReceiveTimeout = 5000;
                // The GUID makes the text unique, so the Contains check matches only the line
                // written by this run.
                string strText = "10:00:00:00 " + Guid.NewGuid();
                ClsGlobal.SendStatus(strText, "127.0.0.1", ((IPEndPoint)udpListener.Client.LocalEndPoint).Port);

                IPEndPoint ipFrom = null;
                Assert.Equal(strText, Encoding.ASCII.GetString(udpListener.Receive(ref ipFrom)));
                Assert.Contains("########### UDP Packet Sent (Status Packet) :" + strText, ReadLog("StatusPacket", "MainEvents"));
            }
        }

        [Fact]
        public void SendStatusLogsUnparseableIpWithoutThrowing()
        {
            string strErrors = ReadLog("StatusPacket", "MainError");
            ClsGlobal.SendStatus("status", "not-an-ip", 9);
            // The error log is expected to name IPAddress.Parse, while SendStatus itself returns
            // without throwing.
            Assert.Contains("IPAddress.Parse", ReadLog("StatusPacket", "MainError").Substring(strErrors.Length));
        }
    }
}
