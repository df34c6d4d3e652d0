/*
 * Holds only a session id, the sole payload of this command.
 */
namespace Facade.Structs
{
	public struct CppRefreshAuthorityLevelsCommand
	{
		public int SessionId;
	}
}
