using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.Length;
using VELVATEC.Roadsoft.Shared.PCL;
using Xunit;
using SharedTsqlDAL = DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL;

namespace Tests.SharedModels
{
	/// <summary>
	/// The shared models' lengths, filter fields, images and linear references on plain input.
	/// </summary>
	public class SharedPclModelTests
	{
		/// <summary>
		/// A Foot whose unit is set to Meters already holds a metric value, so ToMeters keeps the
		/// magnitude (10 stays 10) rather than converting it again.
		/// </summary>
		[Fact]
		public void FootSetToMetersConvertsToMeters()
		{
			var length = new Foot(10);
			length.Unit = GlobalLengthUnit.Meters;

			Meter meters = length.ToMeters();

			Assert.Equal(GlobalLengthUnit.Meters, meters.Unit);
			Assert.Equal(length.Magnitude, meters.Magnitude);
		}

		[Fact]
		public void LengthComparedWithNull()
		{
			// Comparing a Length with null, whether it is null itself or not, must give a plain
			// answer through both == and !=.
			Length none = null;
			Length some = new Foot(3);

			Assert.True(none == null);
			Assert.False(some == null);
			Assert.True(some != null);
		}

		[Fact]
		public void FilterFieldsWithTheSameIDMeetInAHashSet()
		{
			// Two fields are built apart from identical arguments; the hash set must find the
			// second, so equality and hash code go by value and not by instance.
			var first = new FilterField(7, "PRNo", "ROAD_Segment", "PR Number", FilterFieldType.Range, FilterFieldFormat.Integer, 1, false, false, "=,<>", "Location", "", false);
			var second = new FilterField(7, "PRNo", "ROAD_Segment", "PR Number", FilterFieldType.Range, FilterFieldFormat.Integer, 1, false, false, "=,<>", "Location", "", false);

			Assert.Contains(second, new HashSet<FilterField> { first });
		}

		[Fact]
		public void RangeLookupWithZeroIncrementEnds()
		{
			// A range with a zero step of "1,5,0" must still end: the two-second wait catches a
			// hang, and the lookup holds a single row.
			var field = new FilterField(8, "Lanes", "ROAD_Segment", "Lanes", FilterFieldType.Value, FilterFieldFormat.Integer, 1, true, false, "=", "Road", "range:1,5,0", false);

			var lookup = Task.Run(() => field.GetLookupData());

			Assert.True(lookup.Wait(TimeSpan.FromSeconds(2)));
			Assert.Equal(1, lookup.Result.Rows.Count);
		}

		[Fact]
		public void LongIntegerFilterIsARange()
		{
			byte columns;

			// A long with the Integer format maps to a range filter; the columns count is not
			// checked.
			Assert.Equal(FilterFieldType.Range, typeof(long).GetFilterFieldType(FilterFieldFormat.Integer, out columns));
		}

		/// <summary>
		/// A minimal subclass so the test can build a provider from its own image list and default.
		/// </summary>
		private sealed class Images : ImageProvider
		{
			public Images(IEnumerable<ImageItem> images, ImageItem defaultImage) : base(images, defaultImage) { }
		}

		[Fact]
		public void ImageWithNoMatchingTagIsTheDefault()
		{
			var module = new ImageItem(() => new byte[0], new[] { ImageTag.Tags.Module, ImageTag.Tags.Size16x16 });
			var fallback = new ImageItem(() => new byte[0], new ImageTag[0]);
			var provider = new Images(new[] { module }, fallback);

			// No item carries the 48x48 tag, so the very default instance comes back.
			Assert.Same(fallback, provider.GetImageItem(new ImageTagStack(ImageTag.Tags.Size48x48)));
		}

		[Fact]
		public void CopyingAReferenceAgainKeepsItsRoad()
		{
			var db = new ScriptedProvider();
			// Global storage and the shared DAL are set up before any reference is built.
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new SharedTsqlDAL(db, TsqlLanguageService.Current);
			var point = new PointReference((RoadsoftNetwork)null);
			var pointCopy = new PointReference((RoadsoftNetwork)null);
			var polygon = new PolygonReference();
			var polygonCopy = new PolygonReference();

			// Each copy runs twice into the same target, and the source's Road must still not be
			// disposed afterwards.
			point.CopyTo(pointCopy);
			point.CopyTo(pointCopy);
			polygon.CopyTo(polygonCopy);
			polygon.CopyTo(polygonCopy);

			Assert.False(point.Road.IsDisposed);
			Assert.False(polygon.Road.IsDisposed);
		}
	}
}
