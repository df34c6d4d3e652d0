/*
 * Carries one session's previous and new power state as ints.
 */
namespace Facade.Structs
{
	public struct CppPowerStateChanged 
	{
		public int SessionId;
		public int PreviousPowerState;
		public int NewPowerState;
	}
}
