/*
 * Runs the library end to end from the command line. It records one punch for the given finger id,
 * time and device in a GLog folder, then prints each .log file found there. It then prints sample
 * results of the timecode helpers and sends one status packet over UDP to a listener on loopback.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Downloader;

namespace Downloader.Example
{
    /// <summary>
    /// Usage: Example.exe glogFolder fingerId "yyyy-MM-dd HH:mm:ss" deviceId
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ClsGlobal.Glbl_GLogFolderPath = args[0];
            Directory.CreateDirectory(args[0]);
            // The two empty strings fill the middle parameters, which the tests also pass empty.
            ClsLogDataUpdate.LogDataUpdate(args[1], "", "", args[2], args[3]);

            foreach (string strGLogFile in Directory.GetFiles(args[0], "*.log"))
            {
                Console.WriteLine("GLog file: " + strGLogFile);
                foreach (string strLine in File.ReadAllLines(strGLogFile))
                {
                    Console.WriteLine("  " + strLine);
                }
            }

            Console.WriteLine("GetFrame(\"01:02:03:04\") = " + ClsGlobal.GetFrame("01:02:03:04"));
            Console.WriteLine("GetTime(93079) = " + ClsGlobal.GetTime(93079));
            Console.WriteLine("GetEndTime(\"23:59:59:24\", \"00:00:00:01\") = " + ClsGlobal.GetEndTime("23:59:59:24", "00:00:00:01"));
            Console.WriteLine("GetSecondaryEventTime(\"10:00:00:00\", \"00:00:05:00\") = " + ClsGlobal.GetSecondaryEventTime("10:00:00:00", "00:00:05:00"));
            Console.WriteLine("GetDuartion(\"10:00:00:00\", \"10:01:00:10\") = " + ClsGlobal.GetDuartion("10:00:00:00", "10:01:00:10"));

            // Port 0 lets the system pick a free port, which SendStatus reads back from
            // LocalEndPoint; the five-second ReceiveTimeout makes Receive throw instead of waiting
            // forever when no datagram arrives.
            using (UdpClient udpListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                udpListener.Client.ReceiveTimeout = 5000;
                ClsGlobal.SendStatus("10:00:00:00", "127.0.0.1", ((IPEndPoint)udpListener.Client.LocalEndPoint).Port);
                IPEndPoint ipFrom = null;
                Console.WriteLine("Status packet received: " + Encoding.ASCII.GetString(udpListener.Receive(ref ipFrom)));
            }
        }
    }
}
