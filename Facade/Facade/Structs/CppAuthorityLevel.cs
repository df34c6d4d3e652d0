/*
 * Authority level passed across the marshaling boundary: a level number, a name pointer and one
 * byte per permission flag, in a fixed order. The mapper fills it from AuthorityLevel by member
 * name, so renaming a field here stops it from receiving its value. Each flag takes a whole byte,
 * so reordering or removing any field moves every later offset.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAuthorityLevel
    {
        public int LevelNumber;
        /// <summary>
        /// LPStr overrides the struct's Unicode CharSet, so Name marshals as a pointer to a
        /// null-terminated ANSI string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string Name;
        /// <summary>
        /// The flags from here to the end total 80 bytes: 12 in this first run, eight groups of
        /// eight, then four. With the int and the name pointer, Marshal.SizeOf gives 96 bytes on
        /// 64-bit (int, 4 padding, 8-byte pointer, 80) and 88 on 32-bit.
        /// </summary>
        public byte PasscodeArmAllAreas;
        public byte ForceArm;
        public byte PasscodeDisarmAllAreas;
        public byte GoToArea;
        public byte DisarmArea;
        public byte KeyfobDisarmPerimeterPartial;
        public byte AllOnInstant;
        public byte AllOnDelay;
        public byte PartOnInstant;
        public byte PartOnDelay;
        public byte WatchMode;
        public byte FirmwareUpdate;
        // Eight bit flags
        public byte ViewPointStatus;
        public byte ViewEventMemory;
        public byte ViewAreaStatus;
        public byte KeyfobArm;
        public byte BypassAPoint;
        public byte UnbypassAPoint;
        public byte SilenceBell;
        public byte ResetSensors;
        // Eight bit flags
        public byte ChangeOutputs;
        public byte SilenceFunctions;
        public byte IntrusionWalkTest;
        public byte BellTest;
        public byte SendReport;
        public byte ChangeKeypadDisplay;
        public byte ChangeDateandTime;
        public byte ChangePasscodes;
        // Eight bit flags
        public byte AddUser;
        public byte DeleteUser;
        public byte ChangeSkeds;
        public byte ExtendClose;
        public byte ManualFire;
        public byte ManualPanic;
        public byte RemoteProgram;
        public byte DisplayRevisions;
        // Eight bit flags
        public byte KeypadProgramming;
        public byte ViewEventLog;
        public byte FireWalkTest;
        public byte InvisibleWalkTest;
        public byte ServiceWalkTest;
        public byte SendAreaOpeningClosings;
        public byte SendPerimeterOpenClose;
        public byte SendRestrictedOpen;
        // Eight bit flags
        public byte SendRestrictedClose;
        public byte SendDuress;
        public byte CustomFunction1;
        public byte CustomFunction2;
        public byte CustomFunction3;
        public byte CustomFunction4;
        public byte CustomFunction5;
        public byte CustomFunction6;
        // Eight bit flags
        public byte CustomFunction7;
        public byte CustomFunction8;
        public byte CustomFunction9;
        public byte CustomFunction10;
        public byte CustomFunction11;
        public byte CustomFunction12;
        public byte CustomFunction13;
        public byte CustomFunction14;
        // Eight bit flags
        public byte CustomFunction15;
        public byte CustomFunction16;
        public byte CycleDoor;
        public byte UnlockDoor;
        public byte SecureDoor;
        public byte Unused;
        public byte GrantAccessWhileAllOn;
        public byte GrantAccessWhilePartOn;
        // Eight bit flags
        public byte GrantAccessWhileDisarmed;
        public byte DisarmAreaWithtoken;
        public byte DisarmOnlyTheinterior;
        public byte RunCustomFunctionArmed;
        public byte RunCustomFunctionDisarmed;
        public byte DoorControll;
        public byte ServiceMenu;
        public byte Stay1Arm;
        // Eight bit flags
        public byte Stay2Arm;
        public byte AwayArm;
        public byte Isolate;
        public byte Unisolate;
    }
}
