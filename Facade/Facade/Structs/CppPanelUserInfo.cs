namespace Facade.Structs
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Strings marshal as ANSI; the pointer and count travel together and are ignored by
    /// AutoMapper, so callers must fill them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct CppPanelUserInfo
    {
        public int SessionId;
        public int UserNumber;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPStr)]
        public string PinCode;
        public int UserGroup;
        public int Languages;       // bit-mapped list of user's supported languages. Language enum can be used to determine support
        public byte RfidSupervised;
        public UInt32 Rfid;
        public int IdCardType;
        public byte UserBasedRemoteAccess;
        public UInt32 SiteCode;
        public UInt32 CardData;
        /// <summary>
        /// Points at NumAuthorityLevels consecutive entries; managed code must keep the memory
        /// alive while native code reads it.
        /// </summary>
        public CppAreaAuthorityLevel* AreaAuthorityLevelsArray;
        public UInt32 NumAuthorityLevels;       // Number of areas, there will be this number entries at AreaAuthorityLevelsArray
    }
}
