using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DALRINOR.GPS;
using Xunit;

namespace Tests.Libs
{
	public class GpsTests
	{
		[Fact]
		public void EmulatorStreamGivesPositionAndSpeedAndDropsABadChecksum()
		{
			string file = Path.GetTempFileName();
			// The second RMC moves a degree north and slows down, but its checksum (6A, right is 64) is wrong.
			File.WriteAllText(file,
				"$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A\r\n" +
				"$GPRMC,123520,A,4907.038,N,01131.000,E,010.0,084.4,230394,003.1,W*6A\r\n$");
			using (var gps = new GPS())
			{
				gps.EmulateGPS = true;
				gps.EmulationFile = file;
				gps.Start();
				var watch = Stopwatch.StartNew();
				// Speed stays null until a sentence is read, so the wait is for the first fix,
				// with a ten-second limit.
				while (gps.Speed == null && watch.Elapsed < TimeSpan.FromSeconds(10))
					Thread.Sleep(50);
				// The extra pause lets the second, bad sentence be read, so the asserts show it
				// was dropped.
				Thread.Sleep(200);

				// 4807.038 N is 48° plus 7.038 minutes, which is 48.1173. 01131.000 E is 11 +
				// 31/60, which is 11.516667.
				Assert.Equal(48.1173, gps.Position.Latitude, 4);
				Assert.Equal(11.516667, gps.Position.Longitude, 4);
				Assert.Equal(22.4, gps.Speed.Knots, 6);
				Assert.Equal(84.4, gps.Course, 6);
				gps.Stop();
			}
			File.Delete(file);
		}
	}
}
