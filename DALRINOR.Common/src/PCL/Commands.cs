using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// An action a view can bind a button to.
	/// </summary>
	public interface ICTTCommand
	{
		event EventHandler CanExecuteChanged;
		bool CanExecute(object parameter);
		void Execute(object parameter);
	}

	/// <summary>
	/// A command that runs a delegate (a plain or an async one); it can always run unless a
	/// condition is given.
	/// </summary>
	public class WinCommand : ICTTCommand
	{
		private readonly Action<object> _Execute;
		private readonly Func<object, bool> _CanExecute;

		public WinCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			_Execute = execute ?? throw new ArgumentNullException(nameof(execute));
			_CanExecute = canExecute;
		}

		public WinCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
			: this(o => { execute(o); }, canExecute) { }

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => _CanExecute?.Invoke(parameter) ?? true;

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
			{
				_Execute(parameter);
			}
		}

		public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// A list of models edited together, with the command that creates a new one.
	/// </summary>
	public interface IModelList<T>
	{
		ObservableCollection<T> Items { get; }
		ICTTCommand CreateItem { get; }
	}

	/// <summary>
	/// The platform's side of PortableUtils: the user interface hands it in with SetCreator.
	/// </summary>
	public interface IPortableUtilsCreator
	{
		/// <summary>Shows the exception over the owner window (null: the active one).</summary>
		void DisplayException(Exception ex, object owner);
	}

	/// <summary>
	/// An item of a list whose order and visibility the user sets (columns, report fields).
	/// </summary>
	public interface IRemodelable
	{
		string Name { get; }
		int Index { get; set; }
		bool Visible { get; set; }
		bool IsSelected { get; set; }
		IRemodelable Clone();
	}

	/// <summary>
	/// Helpers that work the same on every platform.
	/// </summary>
	public static class PortableUtils
	{
		private static IPortableUtilsCreator _Creator;

		/// <summary>Sets the platform that shows exceptions; until then exceptions are traced.</summary>
		public static void SetCreator(IPortableUtilsCreator creator)
		{
			_Creator = creator;
		}

		public static void DisplayException(Exception ex, object owner = null)
		{
			if (_Creator != null)
			{
				_Creator.DisplayException(ex, owner);
			}
			else
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>The [Description] of the enum value, else its name.</summary>
		public static string GetEnumDescription(this Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
			return description?.Description ?? value.ToString();
		}

		/// <summary>The [Description] of the enum value, else its name (the form callers name the enum type in).</summary>
		public static string GetEnumDescription<T>(this T value) where T : struct => GetEnumDescription((Enum)(object)value);

		/// <summary>The lines of the text file, read in the encoding and split at <paramref name="lineDelimiter"/> alone (other line breaks stay in the lines).</summary>
		public static System.Collections.Generic.List<string> ReadWeirdTextFile(string path, string lineDelimiter, System.Text.Encoding encoding) =>
			File.ReadAllText(path, encoding).Split(new[] { lineDelimiter }, StringSplitOptions.None).ToList();

		/// <summary>The value of the enum whose description (or name) is the text; null when none is.</summary>
		public static T? GetEnumValueFromDescription<T>(this string description) where T : struct
		{
			foreach (Enum value in Enum.GetValues(typeof(T)))
			{
				if (GetEnumDescription(value) == description || value.ToString() == description)
				{
					return (T)(object)value;
				}
			}

			return null;
		}

		/// <summary>Writes the settings object to the file as XML (the folder is created when missing).</summary>
		public static void SaveSettingsToXmlFile(object settings, string filePath)
		{
			var folder = Path.GetDirectoryName(filePath);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}

			using (var stream = File.Create(filePath))
			{
				new XmlSerializer(settings.GetType()).Serialize(stream, settings);
			}
		}

		/// <summary>The settings object of the type read from the XML file; null when the file does not exist.</summary>
		public static dynamic LoadSavedXmlSettings(string filePath, Type type)
		{
			if (!File.Exists(filePath))
			{
				return null;
			}

			using (var stream = File.OpenRead(filePath))
			{
				return new XmlSerializer(type).Deserialize(stream);
			}
		}

		/// <summary>The settings object kept in the file in the older binary form; null when the file does not exist.</summary>
		public static dynamic LoadSavedSettings(string filePath)
		{
			if (!File.Exists(filePath))
			{
				return null;
			}

			using (var stream = File.OpenRead(filePath))
			{
				return new BinaryFormatter().Deserialize(stream);
			}
		}

		/// <summary>The object in binary serialized form (for a database column).</summary>
		public static byte[] SerializeToByteArray(object value)
		{
			using (var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				return stream.ToArray();
			}
		}

		public static object DeserializeByteArray(this byte[] data)
		{
			using (var stream = new MemoryStream(data))
			{
				return new BinaryFormatter().Deserialize(stream);
			}
		}

		/// <summary>The text without the characters a file name may not hold.</summary>
		public static string RemoveInvalidFilePathCharacters(string path) =>
			new string(path.Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray());
	}

	/// <summary>
	/// Shows an enum's values by their [Description] (in a property grid or a list) and reads them
	/// back from that text.
	/// </summary>
	public class EnumDescriptionTypeConverter<T> : EnumConverter where T : struct
	{
		public EnumDescriptionTypeConverter() : base(typeof(T)) { }

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Enum)
			{
				return PortableUtils.GetEnumDescription((Enum)value);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var text = value as string;
			return (text != null ? PortableUtils.GetEnumValueFromDescription<T>(text) : null) ?? base.ConvertFrom(context, culture, value);
		}
	}
}
