using System;

namespace CalriNo.LECDefinitions
{
	/// <summary>
	/// The feature bits of the licence code the engine reports (LECLibrary.License); a feature is
	/// licensed when its bit is set. The product's own type, missing from the tree: written from its
	/// callers. LECLibrary reads it as LicenseFlags and JobContainer reads the 3D bit as
	/// LecLicenseKey.feature3D. The bits the code also tests by number have those numbers: 0x4 the
	/// device file views, 0x8 the 3D model viewer, 0x80 lens (deflection system) files, 0x8000
	/// laser files, 0x200000 layers, 0x2000000 motion files. The other features take free bits
	/// below 0x20000 (LECJob casts some to uint).
	/// A refused or unknown licence gives 0, so no feature is licensed.
	/// </summary>
	[Flags]
	public enum LECLicense : ulong
	{
		Translators = 0x1,
		CanLoadFile = 0x2,
		Feature3D = 0x8,
		CanSaveFile = 0x10,
		CanImport = 0x20,
		CanExport = 0x40,
		CanInstallLens = 0x80,
		CanMark = 0x100,
		CanAddVector = 0x200,
		CanAutomate = 0x400,
		CanEditVectorNodes = 0x800,
		CanGroupObjects = 0x1000,
		CanPlayXMLScripts = 0x2000,
		CanRasterDither = 0x4000,
		CanInstallLaser = 0x8000,
		CanContourEngraveBitmap = 0x10000,
		MultiLayer = 0x200000,
		CanInstallMotion = 0x2000000,
		// the names LECJob reads the same bits under
		MARKENGINE = CanMark, EXPORT = CanExport
	}
}

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The licence bits as JobContainer tests them against LECLibrary.License.
	/// </summary>
	internal static class LecLicenseKey
	{
		public const ulong feature3D = (ulong)CalriNo.LECDefinitions.LECLicense.Feature3D;
	}
}
