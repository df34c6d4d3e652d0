/*
 * Holds an error message marshaled as a null-terminated ANSI string pointer.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
	public struct CppSdkError
	{
		[MarshalAs(UnmanagedType.LPStr)]
		public string Message;
	}
}
