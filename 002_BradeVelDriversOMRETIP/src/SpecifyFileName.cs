/*
 * Declares managed copies of Win32 structures and a hook callback for the common file dialog and
 * its notification messages, so they can be passed through platform invoke. POINT, RECT and
 * OpenFileName use the default sequential layout, so their field order must match the native
 * order. NMHDR and OfNotify fix every field at an explicit byte offset instead.
 */
using System;
using System.Runtime.InteropServices;

namespace BradeVel.Drivers.OMR_ETIP
{
	internal struct POINT
	{
		public int X;
		public int Y;
	}

	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	};

	/// <summary>
	/// Fields follow the native OPENFILENAME order. Under the Win32 rule, lStructSize must hold the
	/// marshaled size of this struct before the struct is passed to the dialog.
	/// </summary>
	internal struct OpenFileName
	{
		public int lStructSize;
		public IntPtr hwndOwner;
		public IntPtr hInstance;
		public IntPtr lpstrFilter;
		public IntPtr lpstrCustomFilter;
		public int nMaxCustFilter;
		public int nFilterIndex;
		public IntPtr lpstrFile;

		public int nMaxFile;
		public IntPtr lpstrFileTitle;
		public int nMaxFileTitle;

		public IntPtr lpstrInitialDir;
		public IntPtr lpstrTitle;

		public int Flags;
		public short nFileOffset;
		public short nFileExtension;
		public IntPtr lpstrDefExt;

		public int lCustData;

		public OfnHookProc lpfnHook;
		public IntPtr lpTemplateName;
		public IntPtr pvReserved;
		public int dwReserved;
		public int FlagsEx;
	}

	/// <param name="hWnd"></param>
	/// <param name="msg"></param>
	/// <param name="wParam"></param>
	/// <param name="lParam"></param>
	internal delegate IntPtr OfnHookProc(IntPtr hWnd, ushort msg, Int32 wParam, Int32 lParam);


	[StructLayout(LayoutKind.Explicit)]
	internal struct NMHDR
	{
		[FieldOffset(0)]
		public IntPtr hWndFrom;
		[FieldOffset(4)]
		public ushort idFrom;
		[FieldOffset(8)]
		public ushort code;
	}

	[StructLayout(LayoutKind.Explicit)]
	internal struct OfNotify
	{
		[FieldOffset(0)]
		public NMHDR hdr;
		/// <summary>
		/// NMHDR's last field, code, starts at offset 8 and is two bytes wide, yet ipOfn starts at
		/// 12. That gives the header a 12-byte slot, the size it has when pointers are 4 bytes
		/// wide.
		/// </summary>
		[FieldOffset(12)]
		public IntPtr ipOfn;
		[FieldOffset(16)]
		public IntPtr ipFile;
	}
}
