using CalriNo.LECDefinitions;
using System;
using System.Drawing;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Bitmap file filter. Uses GDI+
	/// </summary>
	public sealed class BitmapFilter
	{
		#region Singleton
		/// <summary>
		/// Created once by the static constructor; the public constructor still allows separate
		/// instances with their own LastError.
		/// </summary>
		private static readonly BitmapFilter instance;

		static BitmapFilter()
		{
			instance = new BitmapFilter();
		}
		#endregion

		#region Construction
		private string lastError = string.Empty;

		/// <summary>
		/// Default constructor
		/// </summary>
		public BitmapFilter() { }
		#endregion

		#region Properties
		/// <summary>
		/// Retrieves the single instance of this class
		/// </summary>
		public static BitmapFilter Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Get/set the last error that occurred
		/// </summary>
		public string LastError
		{
			get { return lastError; }
			set { lastError = value; }
		}
		#endregion

		#region Interface
		// this file version is a generic guess used to sort file types.
		public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
		{
			// Every file is reported as Bmp with undefined units, whatever its name or contents.
			fileVersion = GraphicFileFormat.Bmp;
			measurementUnits = FileMeasurementUnits.Undefined;
			return LECResponse.Ok;
		}

		public LECResponse ReadFile(string fileName, ref Bitmap b)
		{
			// Missing files are reported with a localized message rather than letting the Bitmap
			// constructor throw.
			if (!File.Exists(fileName))
			{
				LastError = LocalizedStrings.LocStr.GetLocStr(3450);
				return LECResponse.CannotOpenFile;
			}

			// An unreadable or unsupported image makes the Bitmap constructor throw; that is
			// reported as a file data type that is not supported.
			try
			{
				b = new Bitmap(fileName);
			}
			catch (ArgumentException)
			{
				return LECResponse.FileDataTypeNotSupported;
			}
			if (b == null)
				return LECResponse.FileDataTypeNotSupported;

			// libgdiplus (Mono) reads every BMP at 0 dpi, which no resolution can be set from; the
			// resolution Windows reads is the header's pixels per metre, or 96 dpi where it has none.
			if (b.HorizontalResolution == 0 && b.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
				using (BinaryReader header = new BinaryReader(File.OpenRead(fileName)))
				{
					header.BaseStream.Position = 38;
					int x = header.ReadInt32(), y = header.ReadInt32();
					b.SetResolution(x > 0 ? x * 0.0254f : 96, y > 0 ? y * 0.0254f : 96);
				}

			return LECResponse.Ok;
		}

		#endregion
	}
}
