namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// Settings of the extension file: its size and tag limits and the functions it enables.
	/// </summary>
	public class EXTSetting
	{
		/// <summary>Largest extension file [Byte] (at most the 33946106 bytes a slot can hold).</summary>
		public uint MaxEXTFileSize			{ get { return 1024 * 1024; } }
		/// <summary>Most tags of one tag data.</summary>
		public uint MaxTagCount				{ get { return 10000; } }
		public bool EnableEIPVer			{ get { return true; } }
		public bool EnableFlexibleAddrCheck	{ get { return false; } }
	}
}
