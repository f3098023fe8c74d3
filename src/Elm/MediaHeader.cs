/*
 * Defines a marshallable header: a GUID followed by a fixed-size table of named entries.
 */
using System;
using System.Runtime.InteropServices;

namespace Elm
{
	/// <summary>
	/// Summary description for MediaHeader.
	/// </summary>
	public struct MediaHeader
	{
		public Guid MagicNumber;
		/// <summary>
		/// Marshalled inline as exactly 100 entries.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
		public TableEntry[] Table;
	}

	public struct TableEntry
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
		public string name;
		private int offset;
	}
}
