/*
 * Groups panel and cloud connection settings for native interop, with every string marshaled as an
 * ANSI string pointer.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
	/// <summary>
	/// Structs default to sequential layout, so the field order must match the native struct.
	/// </summary>
	public struct CppSdkProfile {
		[MarshalAs(UnmanagedType.LPStr)]
		public string PanelName;
		public int ProductId;
		[MarshalAs(UnmanagedType.LPStr)]
		public string PanelIpAddress;
		public int PanelPort;
		[MarshalAs(UnmanagedType.LPStr)]
		public string CloudPanelId;
		[MarshalAs(UnmanagedType.LPStr)]
		public string CloudToken;
		[MarshalAs(UnmanagedType.LPStr)]
		public string CloudOverrideUri;
		[MarshalAs(UnmanagedType.LPStr)]
		public string ConnectionPasscode;
	}
}
