using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using DALRINOR.GPS;
using DALRINOR.GPS.Sentences;
using Xunit;

namespace Tests.Libs
{
	public class NmeaSentenceAndCoordinateTests
	{
		// A receiver's dot decimals read the same on a machine whose culture writes a decimal comma.
		[Fact]
		public void FixAndAccuracyReadTheSameUnderACommaCulture()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				var gga = new GPGGA("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47");
				var gsa = new GPGSA("$GPGSA,A,1,,,,,,,,,,,,,2.5,1.3,2.1*39");

				Assert.Equal(0.9, gga.HDOP, 6);
				Assert.Equal(48.1173, gga.Position.Latitude, 4);
				Assert.Equal(11.516667, gga.Position.Longitude, 4);
				Assert.Equal(GPGSA.GSAFixMode.FixNotAvailable, gsa.FixMode);
				Assert.Equal(new[] { 2.5, 1.3, 2.1 }, new[] { gsa.PDOP, gsa.HDOP, gsa.VDOP });
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// A satellite in view that is not tracked sends no SNR and still counts.
		[Fact]
		public void SatelliteWithoutSignalStaysInView()
		{
			var gsv = new GPGSV();

			Assert.True(gsv.AddSentence("$GPGSV,1,1,02,15,70,192,20,18,50,329,*70"));
			Assert.Equal(2, gsv.SatsInView);
			Assert.Equal(0, gsv.GetSatelliteByPRN(18).SignalToNoiseRatio);
		}

		// Half a degree south and west keeps its sign, and two equal positions are one key.
		[Fact]
		public void SmallSouthWestAnglesKeepTheirSign()
		{
			Assert.Equal(-0.5, (double)new DegreeMinutes(-0.5), 9);
			Assert.Equal(-0.25, (double)new DegreesMinutesSeconds(-0.25), 9);
			Assert.Equal("00°30.000'S 000°30.000'W", new Coordinate(-0.5, -0.5).ToString(OutputFormat.DegreeMinutes, CultureInfo.InvariantCulture));
			Assert.Single(new HashSet<Coordinate> { new Coordinate(11.5, 48.1), new Coordinate(11.5, 48.1) });
		}
	}
}
