using System.Collections.Generic;
using System.ComponentModel;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.BindingLists;
using Xunit;

namespace Tests.EntityView
{
	public class CommonTests
	{
		/// <summary>
		/// The converter is attached to the enum type itself, so TypeDescriptor.GetConverter finds
		/// it.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter<Lanes>))]
		public enum Lanes
		{
			[Description("One Lane")] One,
			Two
		}

		[Fact]
		public void EnumConverterShowsAndReadsTheDescription()
		{
			var converter = TypeDescriptor.GetConverter(typeof(Lanes));

			Assert.Equal("One Lane", converter.ConvertToString(Lanes.One));
			// A member without a Description is shown by its name.
			Assert.Equal("Two", converter.ConvertToString(Lanes.Two));
			Assert.Equal(Lanes.One, converter.ConvertFromString("One Lane"));
		}

		public class Activity
		{
			/// <summary>
			/// The attribute names the list of values that count as no selection. The default
			/// "None" is in that list, so a new Activity fails validation.
			/// </summary>
			[InvalidLookupSelection(nameof(Invalid), "Select an activity.")]
			public string Kind { get; set; } = "None";

			[Browsable(false)]
			public List<string> Invalid { get; } = new List<string> { "None" };
		}

		[Fact]
		public void ValidationRejectsALookupValueTheModelListsAsInvalid()
		{
			var activity = new Activity();
			var model = typeof(Activity).BuildModelForView();

			Assert.False(activity.ValidateProperties(model, out string message));
			Assert.Equal("Select an activity.", message);
			activity.Kind = "Sweep";
			Assert.True(activity.ValidateProperties(model, out message));
		}

		[Fact]
		public void TrimableListDropsTheOldestAndPopsTheNewest()
		{
			// Capacity 2: adding 3 drops 1, the oldest. Pop then takes the newest, 3, from the
			// end.
			var history = new TrimableBindingList<int>(2) { 1, 2, 3 };

			Assert.Equal(new[] { 2, 3 }, history);
			Assert.Equal(3, history.Pop());
			Assert.Equal(new[] { 2 }, history);
		}
	}
}
