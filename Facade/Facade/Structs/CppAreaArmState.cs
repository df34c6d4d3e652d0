/*
 * Arm-state change for an area in sequential layout. Three values sit in private fields behind
 * properties; AutoMapper matches the property names, while the field order still fixes the
 * marshaled layout.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CppAreaArmState
    {
        public int          SessionId;
        public int          AreaNumber;
        private int         previousAreaArmState;
        private int         newAreaArmState;
        private byte        previousReadyToArm;
        public byte         NewReadyToArm;

        public int PreviousAreaArmState { get => previousAreaArmState; set => previousAreaArmState = value; }
        public int NewAreaArmState { get => newAreaArmState; set => newAreaArmState = value; }
        public byte PreviousReadyToArm { get => previousReadyToArm; set => previousReadyToArm = value; }
    }
}
