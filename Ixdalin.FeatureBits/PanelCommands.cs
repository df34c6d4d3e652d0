/*
 * Builds a fixed catalogue of panel commands as static instances, each pairing a CommandCodes
 * value with a display description, a CommandGroups category and the list of formats the command
 * can be sent in. Every field goes through the internal constructor, which hands the command
 * code's integer value and enum member name to the Enumeration base and then stores the four
 * arguments on public properties. Each CommandFormat places one format of a command at a byte
 * number and a bit number, so a command takes one byte/bit position per format, and the positions
 * of all commands together fill a map that runs from byte 1 to byte 30. The instances are created
 * once, when the type is first used, and are shared by every reader, while their properties stay
 * settable and their format lists stay mutable.
 */
using System.Collections.Generic;

namespace Ixdalin.FeatureBits
{
    /// <summary>
    /// Enumeration-style type: the base is given the command code as both an integer and a name, so
    /// two instances built from the same CommandCodes member would carry the same value and name.
    /// Each field below passes a different CommandCodes member. No field refers to another, so the
    /// order of the declarations does not affect their values.
    /// </summary>
    public class PanelCommands : Enumerations.Enumeration
    {
        /// <summary>
        /// Seven formats whose FormatNumber runs 1 to 7 in list order while ByteNumber jumps from 1
        /// to 27 and then 30. The list order and FormatNumber, not the position, rank the variants:
        /// format 4 sits at byte 27 bit 3 right after format 3 at byte 1 bit 3. The command
        /// Description differs from both the field name and the code name, so display text should
        /// come from Description and lookups should use CommandCode.
        /// </summary>
        public static readonly PanelCommands WhatAreYouCommand = new PanelCommands(CommandCodes.UnauthenticatedCommands, "Unauthenticated commands", CommandGroups.Settings, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 1,  Description = "What are you"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 1,  BitNumber = 2,  Description = "What are you(1) + panel time" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 1,  BitNumber = 3,  Description = "What are you(2) + Alink version + feature bits" },
            new CommandFormat() { FormatNumber = 4, ByteNumber = 27, BitNumber = 3,  Description = "Enabled protocols" },
            new CommandFormat() { FormatNumber = 5, ByteNumber = 27, BitNumber = 4,  Description = "Enabled features" },
            new CommandFormat() { FormatNumber = 6, ByteNumber = 27, BitNumber = 5,  Description = "Enabled PIEs" },
            new CommandFormat() { FormatNumber = 7, ByteNumber = 30, BitNumber = 4,  Description = "Panel Info + Commands, Features, Protocols. PIEs" }
            });

        /// <summary>
        /// Byte 1 is shared by six commands: WhatAreYou takes bits 1 to 3, and this entry and the
        /// next four take bits 4 to 8, one bit each. A single-format command like this one occupies
        /// exactly one position, because a command takes one bit per entry in its list.
        /// </summary>
        public static readonly PanelCommands SetupEncryptionCommand = new PanelCommands(CommandCodes.SetupEncryption, "Setup encryption", CommandGroups.Unauthenticated, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 4, Description = "Setup encryption" }
            });

        /// <summary>
        /// The group is passed separately from the code, so filtering by
        /// CommandGroups.Unauthenticated depends only on this argument and not on the CommandCodes
        /// value.
        /// </summary>
        public static readonly PanelCommands PublicKeyCommand = new PanelCommands(CommandCodes.PublicKey, "Public Key", CommandGroups.Unauthenticated, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 5,  Description = "Public Key" }
            });

        /// <summary>
        /// The format Description is its own string and is set independently of the command
        /// Description, so the two levels must be compared separately; a case-sensitive match
        /// between them can fail even when they name the same thing.
        /// </summary>
        public static readonly PanelCommands CheckEncryptionCommand = new PanelCommands(CommandCodes.CheckEncryption, "Check encryption", CommandGroups.Unauthenticated, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 6,  Description = "CHeck encryption" }
            });

        /// <summary>
        /// Takes byte 1 bit 7, leaving bit 8 as the last position of byte 1, which goes to the
        /// login command below.
        /// </summary>
        public static readonly PanelCommands TerminateSessionCommand = new PanelCommands(CommandCodes.TerminateSession, "Terminate session", CommandGroups.Unauthenticated, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 7,  Description = "Terminate session" }
            });

        /// <summary>
        /// The base name comes from commandCode.ToString(), so this instance is named
        /// "PasscodeAndUserTypeCheck" and not "Mode 2 login" or the field name; a search by name
        /// must use the enum member. Format 2 sits at byte 26 bit 6. Counting both from 1, as every
        /// entry here does, a zero-based flat offset would be (26 - 1) * 8 + (6 - 1) = 205.
        /// </summary>
        public static readonly PanelCommands Mode2LoginCommand = new PanelCommands(CommandCodes.PasscodeAndUserTypeCheck, "Mode 2 login", CommandGroups.Unauthenticated, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 1,  BitNumber = 8,  Description = "Mode 2 login" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 26, BitNumber = 6,  Description = "Mode 2 login with charset" }
            });

        /// <summary>
        /// Byte 2 is split between four commands with two formats each: this one takes bits 1 and
        /// 2, alarm memory summary bits 3 and 4, allowed areas bits 5 and 6 and allowed doors bits
        /// 7 and 8.
        /// </summary>
        public static readonly PanelCommands RequestPermissionForPanelActionCommand = new PanelCommands(CommandCodes.RequestPermissionForPanelAction, "Request Permission For Panel Action", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 2,  BitNumber = 1,  Description = "Request single permission" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 2,  BitNumber = 2,  Description = "Request multiple permissions" }
            });

        /// <summary>
        /// Several descriptions here keep a trailing space, such as "Request Alarm Memory Summary
        /// ", so exact comparisons or dictionary keys built from Description must include that
        /// space to match.
        /// </summary>
        public static readonly PanelCommands RequestAlarmMemorySummaryCommand = new PanelCommands(CommandCodes.RequestAlarmMemorySummary, "Request Alarm Memory Summary ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 2, BitNumber = 3,   Description = "Request Alarm Memory Summary " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 2, BitNumber = 4,   Description = "Request Alarm Memory Summary with Tamper" }
            });

        /// <summary>
        /// Its format descriptions "Request single action" and "Request multiple actions" are the
        /// same strings used by the door and point commands, so a format Description identifies a
        /// format only together with its parent command.
        /// </summary>
        public static readonly PanelCommands RequestAllowedAreasForAreaActionCommand = new PanelCommands(CommandCodes.RequestAllowedAreasForAreaAction, "Request Allowed Areas for Area Action ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 2,  BitNumber = 5,   Description = "Request single action" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 2,  BitNumber = 6,   Description = "Request multiple actions" }
            });

        /// <summary>
        /// Completes byte 2 with bits 7 and 8. Format 1 is the single-action variant and format 2
        /// the multiple-action one, in the same order as the area and point versions.
        /// </summary>
        public static readonly PanelCommands RequestAllowedDoorsForDoorActionCommand = new PanelCommands(CommandCodes.RequestAllowedDoorsForDoorAction, "Request Allowed Doors for Door Action ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 2,  BitNumber = 7,   Description = "Request single action" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 2,  BitNumber = 8,   Description = "Request multiple actions" }
            });

        /// <summary>
        /// Single format at byte 3 bit 1; the rest of byte 3 goes to the allowed-points pair and
        /// five single-format commands.
        /// </summary>
        public static readonly PanelCommands RequestPermissionForOutputActionCommand = new PanelCommands(CommandCodes.RequestPermissionForOutputAction, "Request Permission For Output Action", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 1,   Description = "Request Permission For Output Action" }
            });

        /// <summary>
        /// Shares the single/multiple format descriptions with the area and door commands. Its
        /// positions, byte 3 bits 2 and 3, sit next to each other like the area and door pairs.
        /// </summary>
        public static readonly PanelCommands RequestAllowedPointsForPointActionCommand = new PanelCommands(CommandCodes.RequestAllowedPointsForPointAction, "Request Allowed Points For Point Action ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 2,   Description = "Request single action" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 3,  BitNumber = 3,   Description = "Request multiple actions" }
            });

        /// <summary>
        /// Grouped under Settings like the date and time commands that follow, even though the four
        /// entries are separate commands with separate codes.
        /// </summary>
        public static readonly PanelCommands RequestProtocolVersionCommand = new PanelCommands(CommandCodes.RequestProtocolVersion, "Request Protocol Version ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 4,   Description = "Request Protocol Version " }
            });

        /// <summary>
        /// Local date and time are set by this command, while the UTC variant is a separate command
        /// at byte 15 bit 4 with its own code, so supporting one says nothing about the other.
        /// </summary>
        public static readonly PanelCommands SetPanelDateTimeCommand = new PanelCommands(CommandCodes.SetPanelDateTime, "Set Panel Date Time ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 5,   Description = "Set Panel Date Time " }
            });

        /// <summary>
        /// The UTC request counterpart sits at byte 15 bit 3; both date requests have one format
        /// each, so FormatNumber 1 is the only value a caller can pick.
        /// </summary>
        public static readonly PanelCommands RequestPanelDateTimeCommand = new PanelCommands(CommandCodes.RequestPanelDateTime, "Request Panel Date Time ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 6,   Description = "Request Panel Date Time " }
            });

        /// <summary>
        /// Deprecated is set on this command's only format, and entries that do not set it keep the
        /// property's default. A caller that drops deprecated formats is therefore left with no
        /// usable format for this command.
        /// </summary>
        public static readonly PanelCommands RequestWalkTestStatusCommand = new PanelCommands(CommandCodes.RequestWalkTestStatus, "Request Walk Test Status ", CommandGroups.AdminAccess , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3,  BitNumber = 7,   Description = "Request Walk Test Status ", Deprecated = true }
            });

        /// <summary>
        /// Deprecated like the walk test status entry. The extended raw history command is a
        /// separate instance with its own code at byte 16 bit 7 and is not flagged, so the flag
        /// does not carry over between the two.
        /// </summary>
        public static readonly PanelCommands RequestRawHistoryEventsCommand = new PanelCommands(CommandCodes.RequestRawHistoryEvents, "Request Raw History Events ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 3, BitNumber = 8,   Description = "Request Raw History Events ", Deprecated = true }
            });

        /// <summary>
        /// Formats 1 and 2 carry identical Description strings, so only FormatNumber or position
        /// tells them apart. The descriptions of formats 4 and 5 name formats 2 and 3 by number;
        /// those numbers refer to FormatNumber values within this same list. Format 6 jumps to byte
        /// 28 bit 7, after formats 4 and 5 at byte 25.
        /// </summary>
        public static readonly PanelCommands RequestTextHistoryEventsCommand = new PanelCommands(CommandCodes.RequestHistoryTextEvents, "Request Text History Events ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 1,   Description = "Single response, text only, no event id, Protocols 1 & 4" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 4,  BitNumber = 2,   Description = "Single response, text only, no event id, Protocols 1 & 4" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 4,  BitNumber = 3,   Description = "Single responses, text details, Protocols 1 & 4" },
            new CommandFormat() { FormatNumber = 4, ByteNumber = 25, BitNumber = 1,   Description = "Format 2 with multiple responses" },
            new CommandFormat() { FormatNumber = 5, ByteNumber = 25, BitNumber = 2,   Description = "Format 3 with multiple responses" },
            new CommandFormat() { FormatNumber = 6, ByteNumber = 28, BitNumber = 7,   Description = "Single response, text and event id, Protocols 1 & 4" }
            });

        /// <summary>
        /// Single format at byte 4 bit 4; byte 4 starts with the first three text history formats
        /// at bits 1 to 3.
        /// </summary>
        public static readonly PanelCommands SetWatchModeCommand = new PanelCommands(CommandCodes.SetWatchMode, "Set Watch Mode ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 4,   Description = "Set Watch Mode " }
            });

        /// <summary>
        /// Grouped under Panel with the history and alarm memory commands, not with the point
        /// commands, so a Point-group filter does not return it.
        /// </summary>
        public static readonly PanelCommands ResetSensorsCommand = new PanelCommands(CommandCodes.ResetSensors, "Reset Sensors ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 5,   Description = "Reset Sensors " }
            });

        /// <summary>
        /// Silencing only; the separate silence-and-clear command at byte 26 bit 5 is grouped under
        /// Diagnostics, so the two land in different groups.
        /// </summary>
        public static readonly PanelCommands SilenceBellsCommand = new PanelCommands(CommandCodes.SilenceBells, "Silence Bells ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 6,   Description = "Silence Bells " }
            });

        /// <summary>
        /// Grouped under AdminAccess, like the report and walk test status entries, so it appears
        /// only where that group is listed.
        /// </summary>
        public static readonly PanelCommands ActivateBellTestCommand = new PanelCommands(CommandCodes.ActivateBellTest, "Activate Bell Test ", CommandGroups.AdminAccess , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 7,   Description = "Activate Bell Test " }
            });

        /// <summary>
        /// Takes byte 4 bit 8, the last bit of byte 4; the next command starts byte 5 at bit 1.
        /// </summary>
        public static readonly PanelCommands SendReportCommand = new PanelCommands(CommandCodes.SendReport, "Send Report ", CommandGroups.AdminAccess , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 4,  BitNumber = 8,   Description = "Send Report " }
            });

        /// <summary>
        /// Grouped under Diagnostics although it shows text rather than reading diagnostics; the
        /// group is whatever is passed here and has no tie to the code.
        /// </summary>
        public static readonly PanelCommands DisplayTextAtKeypadCommand = new PanelCommands(CommandCodes.DisplayTextAtKeypad, "Display Text At Keypad ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 1,   Description = "Display Text At Keypad " }
            });

        /// <summary>
        /// One of two schedule-timing commands grouped under AdminDiagnostics; the later sked info
        /// pair at bytes 15 and 16 uses the same group.
        /// </summary>
        public static readonly PanelCommands SetSkedTimeCommand = new PanelCommands(CommandCodes.SetSkedTime, "Set Sked Time ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 2,   Description = "Set Sked Time " }
            });

        /// <summary>
        /// Single format at byte 5 bit 3; entries in byte 5 run in field order from bit 1 to bit 8.
        /// </summary>
        public static readonly PanelCommands SetLateToCloseWindowCommand = new PanelCommands(CommandCodes.SetLateToCloseWindow, "Set Late To Close Window ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 3,   Description = "Set Late To Close Window " }
            });

        /// <summary>
        /// Single-format Settings request at byte 5 bit 4.
        /// </summary>
        public static readonly PanelCommands RequestPanelCapacitiesCommand = new PanelCommands(CommandCodes.RequestPanelCapacities, "Request Panel Capacities ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 4,   Description = "Request Panel Capacities " }
            });

        /// <summary>
        /// Single-format Settings request at byte 5 bit 5, next to the capacities request.
        /// </summary>
        public static readonly PanelCommands RequestPanelSystemStatusCommand = new PanelCommands(CommandCodes.RequestPanelSystemStatus, "Request Panel System Status ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 5,   Description = "Request Panel System Status " }
            });

        /// <summary>
        /// The plain and with-tamper variants sit at adjacent bits, byte 5 bits 6 and 7, and the
        /// tamper variant is always format 2.
        /// </summary>
        public static readonly PanelCommands RequestAlarmMemoryPrioritiesCommand = new PanelCommands(CommandCodes.RequestAlarmMemoryPriorities, "Request Alarm Memory Priorities ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 6,   Description = "Request Alarm Memory Priorities " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 5,  BitNumber = 7,   Description = "Request Alarm Memory Priorities with Tamper"}
            });

        /// <summary>
        /// The formats cross a byte boundary, byte 5 bit 8 then byte 6 bit 1, so the formats of one
        /// command need not share a byte and code reading them must not assume they do.
        /// </summary>
        public static readonly PanelCommands RequestAlarmAreasByPriorityCommand = new PanelCommands(CommandCodes.RequestAlarmAreasByPriority, "Request Alarm Areas By Priority ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 5,  BitNumber = 8,   Description = "Request Alarm Areas By Priority " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 6,  BitNumber = 1,   Description = "Request Alarm Areas By Priority with Tamper"}
            });
        /// <summary>
        /// Same plain/with-tamper pattern as the two alarm memory commands above, at byte 6 bits 2
        /// and 3.
        /// </summary>
        public static readonly PanelCommands RequestAlarmMemoryDetailCommand = new PanelCommands(CommandCodes.RequestAlarmMemoryDetail, "Request Alarm Memory Detail ", CommandGroups.Panel , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 6,  BitNumber = 2,   Description = "Request Alarm Memory Detail " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 6,  BitNumber = 3,   Description = "Request Alarm Memory Detail with Tamper"}
            });

        /// <summary>
        /// Single format at byte 6 bit 4; the area commands take the rest of byte 6 and all of byte
        /// 7.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredAreasCommand = new PanelCommands(CommandCodes.RequestConfiguredAreas, "Request Configured Areas ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 6,  BitNumber = 4,   Description = "Request Configured Areas " }
            });

        /// <summary>
        /// Format 1 queries by one authority and format 2 by several, at byte 6 bits 5 and 6.
        /// </summary>
        public static readonly PanelCommands RequestAreaAuthoritiesCommand = new PanelCommands(CommandCodes.RequestAreaAuthorities, "Request Area Authorities ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 6,  BitNumber = 5,   Description = "Query by single authority"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 6,  BitNumber = 6,   Description = "Query by multiple authorities"}
            });

        /// <summary>
        /// Formats 1 and 2 fill byte 6 bits 7 and 8, and format 3 is placed at byte 23 bit 7, so
        /// the list order, not the byte, marks it as the newest variant.
        /// </summary>
        public static readonly PanelCommands RequestAreaStatusCommand = new PanelCommands(CommandCodes.RequestAreaStatus, "Request Area Status ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 6,  BitNumber = 7,   Description = "Returns status only"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 6,  BitNumber = 8,   Description = "Status and alarms"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 23, BitNumber = 7,   Description = "Status and alarms extended"}
            });

        /// <summary>
        /// Single format at byte 7 bit 1, starting the block of area commands that fills byte 7.
        /// </summary>
        public static readonly PanelCommands ArmPanelAreasCommand = new PanelCommands(CommandCodes.ArmPanelAreas, "Arm Panel Areas ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 7,  BitNumber = 1,   Description = "Arm Panel Areas " }
            });

        /// <summary>
        /// Single format at byte 7 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestAreasNotReadyToArmCommand = new PanelCommands(CommandCodes.RequestAreasNotReadyToArm, "Request Areas Not Ready To Arm ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 7,  BitNumber = 2,   Description = "Request Areas Not Ready To Arm " }
            });

        /// <summary>
        /// Five formats on consecutive bits, byte 7 bits 3 to 7. Format 1's description ends in a
        /// space and format 2's does not, so the two strings differ by one character although they
        /// read alike. Formats 4 and 5 are the CRC variants.
        /// </summary>
        public static readonly PanelCommands RequestAreaTextCommand = new PanelCommands(CommandCodes.RequestAreaText, "Request Area Text ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 7,  BitNumber = 3,   Description = "Returns single area text "},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 7,  BitNumber = 4,   Description = "Returns single area text"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 7,  BitNumber = 5,   Description = "Returns multiple area text"},
            new CommandFormat() { FormatNumber = 4, ByteNumber = 7,  BitNumber = 6,   Description = "Returns area text CRCs"},
            new CommandFormat() { FormatNumber = 5, ByteNumber = 7,  BitNumber = 7,   Description = "Returns area text CRCs with granularity"}
            });

        /// <summary>
        /// Byte 7 bit 8 completes byte 7, which holds only area commands.
        /// </summary>
        public static readonly PanelCommands SetAreaTextCommand = new PanelCommands(CommandCodes.SetAreaText, "Set Area Text ", CommandGroups.Area , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 7,  BitNumber = 8,   Description = "Set Area Text " }
            });

        /// <summary>
        /// Starts the door block at byte 8 bit 1; byte 8 holds five door commands and then three
        /// output commands.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredDoorsCommand = new PanelCommands(CommandCodes.RequestConfiguredDoors, "Request Configured Doors ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 1,   Description = "Request Configured Doors " }
            });

        /// <summary>
        /// Single format at byte 8 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestDoorStatusCommand = new PanelCommands(CommandCodes.RequestDoorStatus, "Request Door Status ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 2,   Description = "Request Door Status " }
            });

        /// <summary>
        /// Single format at byte 8 bit 3.
        /// </summary>
        public static readonly PanelCommands SetDoorStateCommand = new PanelCommands(CommandCodes.SetDoorState, "Set Door State ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 3,   Description = "Set Door State " }
            });

        /// <summary>
        /// Format 1 is at byte 8 bit 4, while the CRC formats 2 and 3 sit at byte 28 bit 8 and byte
        /// 29 bit 2, which crosses a byte boundary within the same command.
        /// </summary>
        public static readonly PanelCommands RequestDoorTextCommand = new PanelCommands(CommandCodes.RequestDoorText, "Request Door Text ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 4,   Description = "Request Door Text " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 28, BitNumber = 8,   Description = "Request Overall Door Text CRCs" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 29, BitNumber = 2,   Description = "Request Door Text CRCs with Granularity"}
            });

        /// <summary>
        /// Single format at byte 8 bit 5, right after the first door text format.
        /// </summary>
        public static readonly PanelCommands SetDoorTextCommand = new PanelCommands(CommandCodes.SetDoorText, "Set Door Text ", CommandGroups.Door , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 5,   Description = "Set Door Text " }
            });

        /// <summary>
        /// Starts the output entries at byte 8 bit 6; the output commands continue through byte 9.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredOutputsCommand = new PanelCommands(CommandCodes.RequestConfiguredOutputs, "Request Configured Outputs ", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 6,   Description = "Request Configured Outputs " }
            });

        /// <summary>
        /// Single format at byte 8 bit 7.
        /// </summary>
        public static readonly PanelCommands RequestOutputStatusCommand = new PanelCommands(CommandCodes.RequestOutputStatus, "Request Output Status ", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 7,   Description = "Request Output Status " }
            });

        /// <summary>
        /// The formats cross from byte 8 bit 8 to byte 9 bit 1, so the single and multiple variants
        /// live in different bytes.
        /// </summary>
        public static readonly PanelCommands SetOutputStateCommand = new PanelCommands(CommandCodes.SetOutputState, "Set Output State ", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 8,  BitNumber = 8,   Description = "Set single output state"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 9,  BitNumber = 1,   Description = "Set multiple output's state"}
            });

        /// <summary>
        /// Same five-format text pattern as the area and point text commands, with formats 1 and 2
        /// sharing one Description string, so FormatNumber is the only distinction between them.
        /// </summary>
        public static readonly PanelCommands RequestOutputTextCommand = new PanelCommands(CommandCodes.RequestOutputText, "Request Output Text ", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 9,  BitNumber = 2,   Description = "Returns single output text"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 9,  BitNumber = 3,   Description = "Returns single output text"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 9,  BitNumber = 4,   Description = "Returns multiple output's text"},
            new CommandFormat() { FormatNumber = 4, ByteNumber = 9,  BitNumber = 5,   Description = "Returns output text CRCs"},
            new CommandFormat() { FormatNumber = 5, ByteNumber = 9,  BitNumber = 6,   Description = "Returns output text CRCs with granularity"}
            });

        /// <summary>
        /// Format 1 covers single-byte outputs and format 2 double-byte outputs, at byte 9 bits 7
        /// and 8; these two complete byte 9.
        /// </summary>
        public static readonly PanelCommands SetOutputTextCommand = new PanelCommands(CommandCodes.SetOutputText, "Set Output Text ", CommandGroups.Output , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 9,  BitNumber = 7,   Description = "Single byte outputs"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 9,  BitNumber = 8,   Description = "Double byte outputs"}
            });

        /// <summary>
        /// Starts the point block at byte 10 bit 1; byte 10 holds point commands only.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredPointsCommand = new PanelCommands(CommandCodes.RequestConfiguredPoints, "Request Configured Points ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 1,   Description = "Request Configured Points " }
            });

        /// <summary>
        /// Single format at byte 10 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestPointsInAreaCommand = new PanelCommands(CommandCodes.RequestPointsInArea, "Request Points In Area ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 2,   Description = "Request Points In Area " }
            });

        /// <summary>
        /// Single format at byte 10 bit 3.
        /// </summary>
        public static readonly PanelCommands RequestFaultedPointsCommand = new PanelCommands(CommandCodes.RequestFaultedPoints, "Request Faulted Points ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 3,   Description = "Request Faulted Points " }
            });

        /// <summary>
        /// The extended points status command is a separate instance at byte 15 bit 5 with its own
        /// code and three formats; this one has one format.
        /// </summary>
        public static readonly PanelCommands RequestPointsStatusCommand = new PanelCommands(CommandCodes.RequestPointsStatus, "Request Points Status ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 4,   Description = "Request Points Status " }
            });

        /// <summary>
        /// The counts of 99 and 98 live only in the Description text; nothing in this class checks
        /// or enforces them. Formats 3 and 4 cross from byte 23 bit 8 to byte 24 bit 1. The extra
        /// leading space before some entries affects only layout.
        /// </summary>
        public static readonly PanelCommands RequestBypassedPointsCommand = new PanelCommands(CommandCodes.RequestBypassedPoints, "Request Bypassed Points ", CommandGroups.Point , new List<CommandFormat>() {
             new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 5,  Description = "Return up to the first 99" },
             new CommandFormat() { FormatNumber = 2, ByteNumber = 10,  BitNumber = 6,  Description = "Return up to 99 from any starting point" },
             new CommandFormat() { FormatNumber = 3, ByteNumber = 23,  BitNumber = 8,  Description = "Return up to 98 from any starting point" },
            new CommandFormat() { FormatNumber = 4, ByteNumber = 24,  BitNumber = 1,  Description = "Return up to 98 from any starting point by Bypass Action" }
            });

        /// <summary>
        /// Single format at byte 10 bit 7; service bypass is a separate command at byte 17 bit 2
        /// with its own code.
        /// </summary>
        public static readonly PanelCommands BypassPointsCommand = new PanelCommands(CommandCodes.BypassPoints, "Bypass Points ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 7,   Description = "Bypass Points " }
            });

        /// <summary>
        /// Single format at byte 10 bit 8, which completes byte 10.
        /// </summary>
        public static readonly PanelCommands UnbypassPointsCommand = new PanelCommands(CommandCodes.UnbypassPoints, "Unbypass Points ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 10,  BitNumber = 8,   Description = "Unbypass Points " }
            });

        /// <summary>
        /// Five formats on byte 11 bits 1 to 5, matching the area and output text pattern: two
        /// single-text formats with identical descriptions, one multiple-text format and two CRC
        /// formats.
        /// </summary>
        public static readonly PanelCommands RequestPointTextCommand = new PanelCommands(CommandCodes.RequestPointText, "Request Point Text ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 11,  BitNumber = 1,   Description = "Returns single point text"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 11,  BitNumber = 2,   Description = "Returns single point text"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 11,  BitNumber = 3,   Description = "Returns multiple point text"},
            new CommandFormat() { FormatNumber = 4, ByteNumber = 11,  BitNumber = 4,   Description = "Returns point text CRCs"},
            new CommandFormat() { FormatNumber = 5, ByteNumber = 11,  BitNumber = 5,   Description = "Returns point text CRCs with granularity"}
            });

        /// <summary>
        /// Single format at byte 11 bit 6; unlike the output text setter it has no second variant.
        /// </summary>
        public static readonly PanelCommands SetPointTextCommand = new PanelCommands(CommandCodes.SetPointText, "Set Point Text ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 11,  BitNumber = 6,   Description = "Set Point Text " }
            });

        /// <summary>
        /// Format 2 adds language to format 1's user id, at byte 11 bits 7 and 8.
        /// </summary>
        public static readonly PanelCommands LoginRemoteUserCommand = new PanelCommands(CommandCodes.LoginRemoteUser, "Login Remote User ", CommandGroups.RemoteAccess , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 11,  BitNumber = 7,   Description = "Returns user id"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 11,  BitNumber = 8,   Description = "Returns user id and language"}
            });

        /// <summary>
        /// Single format at byte 12 bit 1 in the RemoteAccess group, together with the remote login
        /// command.
        /// </summary>
        public static readonly PanelCommands ChangeRemoteAccessUserPasscodeCommand = new PanelCommands(CommandCodes.ChangeRemoteAccessUserPasscode, "Change Remote Access User Passcode ", CommandGroups.RemoteAccess , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 1,   Description = "Change Remote Access User Passcode " }
            });

        /// <summary>
        /// The braces here sit on their own lines; this is only layout and builds the same kind of
        /// list as the other fields.
        /// </summary>
        public static readonly PanelCommands RequestUserCommand = new PanelCommands(CommandCodes.RequestUser, "Request User ", CommandGroups.Users, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 2,   Description = "Request User " }
        });

        /// <summary>
        /// Add, delete and edit user take byte 12 bits 3, 4 and 5 in that order, all in the Users
        /// group.
        /// </summary>
        public static readonly PanelCommands AddUserCommand = new PanelCommands(CommandCodes.AddUser, "Add User ", CommandGroups.Users , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 3,   Description = "Add User " }
            });

        /// <summary>
        /// Single format at byte 12 bit 4.
        /// </summary>
        public static readonly PanelCommands DeleteUserCommand = new PanelCommands(CommandCodes.DeleteUser, "Delete User ", CommandGroups.Users , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 4,   Description = "Delete User " }
            });

        /// <summary>
        /// Single format at byte 12 bit 5.
        /// </summary>
        public static readonly PanelCommands EditUserCommand = new PanelCommands(CommandCodes.EditUser, "Edit User ", CommandGroups.Users , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 5,   Description = "Edit User " }
            });

        /// <summary>
        /// Grouped under AdminDiagnostics, not Users, so it is not returned with the user commands.
        /// </summary>
        public static readonly PanelCommands RequestAuthorityLevelMapCommand = new PanelCommands(CommandCodes.RequestAuthorityLevelMap, "Request Authority Level Map ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 6,   Description = "Request Authority Level Map " }
            });

        /// <summary>
        /// Deprecated on its only format. The extended bus module diagnostics command at byte 16
        /// bit 8 has its own code and is not flagged.
        /// </summary>
        public static readonly PanelCommands RequestBusModuleDiagnosticsCommand = new PanelCommands(CommandCodes.RequestBusModuleDiagnostics, "Request Bus Module Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 7,   Description = "Request Bus Module Diagnostics ", Deprecated = true }
            });

        /// <summary>
        /// The formats cross from byte 12 bit 8 to byte 13 bit 1; the 999 limits exist only in the
        /// Description text.
        /// </summary>
        public static readonly PanelCommands RequestKeyfobLowBatteryDiagnosticsCommand = new PanelCommands(CommandCodes.RequestKeyfobLowBatteryDiagnostics, "Request Keyfob Low Battery Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 12,  BitNumber = 8,   Description = "Return up to the first 999"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 13,  BitNumber = 1,   Description = "Return up to 999 from any starting point"}
            });
        /// <summary>
        /// Format 2's description lists its additions over format 1; the two formats sit at byte 13
        /// bits 2 and 3.
        /// </summary>
        public static readonly PanelCommands RequestPointExtendedStatesDiagnosticsCommand = new PanelCommands(CommandCodes.RequestPointExtendedStatesDiagnostics, "Request Point Extended States Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 2,   Description = "Request Point Extended States Diagnostics " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 13,  BitNumber = 3,   Description = "Adds RX2, RX3 and Unknown" }
            });

        /// <summary>
        /// Single format at byte 13 bit 4, in the Diagnostics group with the rest of byte 13.
        /// </summary>
        public static readonly PanelCommands RequestWirelessSignalStrengthDiagnosticsCommand = new PanelCommands(CommandCodes.RequestWirelessSignalStrengthDiagnostics, "Request Wireless Signal Strength Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 4,   Description = "Request Wireless Signal Strength Diagnostics " }
            });

        /// <summary>
        /// Single format at byte 13 bit 5.
        /// </summary>
        public static readonly PanelCommands ResetDiagnosticCountsCommand = new PanelCommands(CommandCodes.ResetDiagnosticCounts, "Reset Diagnostic Counts ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 5,   Description = "Reset Diagnostic Counts " }
            });

        /// <summary>
        /// Single format at byte 13 bit 6.
        /// </summary>
        public static readonly PanelCommands RequestProductSerialIDandVersionInfoCommand = new PanelCommands(CommandCodes.RequestProductSerialIDandVersionInfo, "Request Product Serial ID and Version Info ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 6,   Description = "Request Product Serial ID and Version Info " }
            });

        /// <summary>
        /// Single format at byte 13 bit 7.
        /// </summary>
        public static readonly PanelCommands RequestNetworkInterfaceIdentifierInfoCommand = new PanelCommands(CommandCodes.RequestNetworkInterfaceIdentifierInfo, "Request Network Interface Identifier Info ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 7,   Description = "Request Network Interface Identifier Info " }
            });

        /// <summary>
        /// The enum member is spelled RequestSDI2NetworkModuleState while the field uses Sdi2, and
        /// the base name takes the enum spelling. Format 2 sits at byte 25 bit 3.
        /// </summary>
        public static readonly PanelCommands RequestSdi2NetworkModuleStateCommand = new PanelCommands(CommandCodes.RequestSDI2NetworkModuleState, "Request SDI2 Network Module State ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 13,  BitNumber = 8,   Description = "Request SDI2 Network Module State " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 25,  BitNumber = 3,   Description = "Request SDI2 Network Module State With Nodule 2 Cloud State" }
            });

        /// <summary>
        /// Starts byte 14, which holds only Diagnostics commands.
        /// </summary>
        public static readonly PanelCommands RequestSdiFaultSummaryCommand = new PanelCommands(CommandCodes.RequestSdiFaultSummary, "Request SDI Fault Summary ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 1,   Description = "Request SDI Fault Summary " }
            });

        /// <summary>
        /// Its description has no trailing space, unlike most neighbours, so string matches on
        /// descriptions must be exact per entry.
        /// </summary>
        public static readonly PanelCommands RequestCellularDiagnosticsCommand = new PanelCommands(CommandCodes.RequestCellularDiagnostics, "Request Cellular Diagnostics", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 2,   Description = "Request Cellular Diagnostics" }
            });

        /// <summary>
        /// Single format at byte 14 bit 3.
        /// </summary>
        public static readonly PanelCommands RequestCellularHistoricalSignalStrengthCommand = new PanelCommands(CommandCodes.RequestCellularHistoricalSignalStrength, "Request Cellular Historical Signal Strength ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 3,   Description = "Request Cellular Historical Signal Strength " }
            });

        /// <summary>
        /// The request at byte 14 bit 4 and the set at bit 5 are separate commands with separate
        /// codes.
        /// </summary>
        public static readonly PanelCommands RequestEngineeringLoggingControlStatesCommand = new PanelCommands(CommandCodes.RequestEngineeringLoggingControlStates, "Request Engineering Logging Control States ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 4,   Description = "Request Engineering Logging Control States " }
            });

        /// <summary>
        /// Single format at byte 14 bit 5.
        /// </summary>
        public static readonly PanelCommands SetEngineeringLoggingControlStateCommand = new PanelCommands(CommandCodes.SetEngineeringLoggingControlState, "Set Engineering Logging Control State ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 5,   Description = "Set Engineering Logging Control State " }
            });

        /// <summary>
        /// Format 2, for multiple cameras, sits at byte 27 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestCameraDiagnosticsCommand = new PanelCommands(CommandCodes.RequestCameraDiagnostics, "Request Camera Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 6,   Description = "Request Camera Diagnostics " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 27,  BitNumber = 2,   Description = "Request Multiple Cameras Diagnostics"}
            });

        /// <summary>
        /// Single format at byte 14 bit 7; the plain cellular diagnostics command has its own code
        /// at byte 14 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestExtendedCellularDiagnosticsCommand = new PanelCommands(CommandCodes.RequestExtendedCellularDiagnostics, "Request Extended Cellular Diagnostics ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 7,   Description = "Request Extended Cellular Diagnostics " }
            });

        /// <summary>
        /// Format 1 completes byte 14 at bit 8, and the CRC formats go to byte 29 bits 1 and 3,
        /// with bit 2 held by the door text CRC format in between.
        /// </summary>
        public static readonly PanelCommands RequestCameraNameCommand = new PanelCommands(CommandCodes.RequestCameraName, "Request Camera Name ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 14,  BitNumber = 8,   Description = "Request Camera Name " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 29,  BitNumber = 1,   Description = "Request Overall Camera Name CRCs"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 29,  BitNumber = 3,   Description = "Request Camera Name CRCs with Granularity"}
            });

        /// <summary>
        /// Starts byte 15 at bit 1.
        /// </summary>
        public static readonly PanelCommands RequestCameraLiveViewerDataCommand = new PanelCommands(CommandCodes.RequestCameraLiveViewerData, "Request Camera Live Viewer Data ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 1,   Description = "Request Camera Live Viewer Data " }
            });

        /// <summary>
        /// Single format at byte 15 bit 2, grouped under Diagnostics with the other camera
        /// commands.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredCamerasCommand = new PanelCommands(CommandCodes.RequestConfiguredCameras, "Request Configured Cameras ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 2,   Description = "Request Configured Cameras " }
            });

        /// <summary>
        /// The UTC request and set take byte 15 bits 3 and 4 and are separate from the local date
        /// commands at byte 3 bits 5 and 6.
        /// </summary>
        public static readonly PanelCommands RequestPanelUtcDateTimeCommand = new PanelCommands(CommandCodes.RequestPanelUtcDateTime, "Request Panel UTC Date Time ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 3,   Description = "Request Panel UTC Date Time " }
            });

        /// <summary>
        /// The enum member spells UTC in capitals, SetPanelUTCDateTime, while the request uses
        /// RequestPanelUtcDateTime; the base names follow those spellings exactly.
        /// </summary>
        public static readonly PanelCommands SetPanelUtcDateTimeCommand = new PanelCommands(CommandCodes.SetPanelUTCDateTime, "Set Panel UTC Date Time ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 4,   Description = "Set Panel UTC Date Time " }
            });

        /// <summary>
        /// Three formats spread over byte 15 bit 5, byte 23 bit 3 and byte 26 bit 7; each later
        /// format's description adds conditions to the previous one.
        /// </summary>
        public static readonly PanelCommands RequestPointsStatusExtendedCommand = new PanelCommands(CommandCodes.RequestPointsStatusExtended, "Request Points Status Extended ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 5,   Description = "Request Points Status Extended " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 23,  BitNumber = 3,   Description = "Request Points Status Extended With Area and Point Conditions" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 26,  BitNumber = 7,   Description = "Request Points Status Extended With Area and Finer Grained Point Conditions" }
            });

        /// <summary>
        /// Its Description "Request User Information " is the same string as
        /// RequestUserInformationCommand's, although the codes differ, so Description cannot serve
        /// as a unique key. Its only format is Deprecated.
        /// </summary>
        public static readonly PanelCommands RequestUserInfoCommand = new PanelCommands(CommandCodes.RequestUserInfo, "Request User Information ", CommandGroups.Users, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 6,   Description = "Request User Information ", Deprecated = true }
        });

        /// <summary>
        /// Deprecated on its only format; SetUserInformationCommand is a separate entry with its
        /// own code and the description "Set User Information Command ".
        /// </summary>
        public static readonly PanelCommands SetUserInfoCommand = new PanelCommands(CommandCodes.SetUserInfo, "Set User Information ", CommandGroups.Users, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 7,   Description = "Set User Information ", Deprecated = true }
        });

        /// <summary>
        /// Single format at byte 15 bit 8, which completes byte 15.
        /// </summary>
        public static readonly PanelCommands RequestSkedInfoCommand = new PanelCommands(CommandCodes.RequestSkedInfo, "Request Sked Info ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 15,  BitNumber = 8,   Description = "Request Sked Info " }
            });

        /// <summary>
        /// Single format at byte 16 bit 1; the matching request sits just before it at byte 15 bit
        /// 8.
        /// </summary>
        public static readonly PanelCommands SetSkedInfoCommand = new PanelCommands(CommandCodes.SetSkedInfo, "Set Sked Info ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 1,   Description = "Set Sked Info " }
            });

        /// <summary>
        /// Single format at byte 16 bit 2; other checksum requests such as the config checksums
        /// command have their own codes.
        /// </summary>
        public static readonly PanelCommands RequestOverallConfigChecksumCommand = new PanelCommands(CommandCodes.RequestOverallConfigChecksum, "Request Overall Config Checksum ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 2,   Description = "Request Overall Config Checksum " }
            });

        /// <summary>
        /// Five formats at byte 16 bit 3, byte 24 bit 2, byte 26 bit 8, byte 28 bit 1 and byte 29
        /// bit 8. Format n's description matches the addition named by
        /// RequestSubscriptionsCommand's format n, which makes the two lists parallel by
        /// FormatNumber.
        /// </summary>
        public static readonly PanelCommands SetSubscriptionsCommand = new PanelCommands(CommandCodes.SetSubscriptions, "Set Subscriptions ", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 3,   Description = "Set Subscriptions " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 24,  BitNumber = 2,   Description = "Set Subscriptions With WalkTest and Panel" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 26,  BitNumber = 8,   Description = "Set Subscriptions With Point Ext. Status"},
            new CommandFormat() { FormatNumber = 4, ByteNumber = 28,  BitNumber = 1,   Description = "Set Subscriptions With Arm Countdown"},
            new CommandFormat() { FormatNumber = 5, ByteNumber = 29,  BitNumber = 8,   Description = "Set Subscriptions With PIF State"}
            });

        /// <summary>
        /// Grouped under AdminDiagnostics while SetUserInformationCommand is grouped under Users,
        /// so filtering by either group returns only one of the pair.
        /// </summary>
        public static readonly PanelCommands RequestUserInformationCommand = new PanelCommands(CommandCodes.RequestUserInformation, "Request User Information ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 4,   Description = "Request User Information " }
        });

        /// <summary>
        /// Single format at byte 16 bit 5; its description keeps the word "Command" and a trailing
        /// space.
        /// </summary>
        public static readonly PanelCommands SetUserInformationCommand = new PanelCommands(CommandCodes.SetUserInformation , "Set User Information Command ", CommandGroups.Users, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 5,   Description = "Set User Information Command " }
            });

        /// <summary>
        /// Grouped under Unauthenticated with the encryption and Mode 2 commands. Format 2 sits at
        /// byte 24 bit 3.
        /// </summary>
        public static readonly PanelCommands UserBasedLoginCommand = new PanelCommands(CommandCodes.UserBasedLogin, "User Based Login ", CommandGroups.Unauthenticated , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 6,   Description = "User Based Login " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 24,  BitNumber = 3,   Description = "User Based Login For TUTK"}
            });

        /// <summary>
        /// Not deprecated, unlike the plain raw history command at byte 3 bit 8, which has a
        /// different code.
        /// </summary>
        public static readonly PanelCommands RequestRawHistoryEventsExtCommand = new PanelCommands(CommandCodes.RequestRawHistoryEventsExtended, "Request Raw History Events Ext ", CommandGroups.Panel, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 7,   Description = "Request Raw History Events Ext " }
        });

        /// <summary>
        /// Single format at byte 16 bit 8, which completes byte 16.
        /// </summary>
        public static readonly PanelCommands RequestBusModuleDiagnosticsExtendedCommand = new PanelCommands(CommandCodes.RequestBusModuleDiagnosticsExtended, "Request Bus Module Diagnostics Extended ", CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 16,  BitNumber = 8,   Description = "Request Bus Module Diagnostics Extended " }
            });

        /// <summary>
        /// Deprecated on its only format, while the plain bypassed points command keeps four live
        /// formats.
        /// </summary>
        public static readonly PanelCommands RequestBypassedPointsExtCommand = new PanelCommands(CommandCodes.RequestBypassedPointsExtended, "Request Bypassed Points Ext ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 1,   Description = "Request Bypassed Points Ext ", Deprecated = true }
            });

        /// <summary>
        /// Single format at byte 17 bit 2.
        /// </summary>
        public static readonly PanelCommands ServiceBypassPointsCommand = new PanelCommands(CommandCodes.ServiceBypassPoints, "Service Bypass Points ", CommandGroups.Point , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 2,   Description = "Service Bypass Points " }
            });

        /// <summary>
        /// Single format at byte 17 bit 3, grouped under Diagnostics.
        /// </summary>
        public static readonly PanelCommands RequestCloudIdCommand = new PanelCommands(CommandCodes.RequestCloudId, "Request Cloud Id", CommandGroups.Diagnostics , new List<CommandFormat>() {
           new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 3,   Description = "Request Cloud Id" }
           });

        /// <summary>
        /// Formats 1 and 2 differ in the slice size named in their descriptions, and format 3 at
        /// byte 24 bit 7 is the no-response variant. The trailing comma after the last element is
        /// allowed by C# collection initializers and adds no entry.
        /// </summary>
        public static readonly PanelCommands FirmwareWriteItemCommand = new PanelCommands(CommandCodes.FirmwareWriteItem, "Firmware Write Item ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 4,   Description = "Slice up to 225 bytes" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 17,  BitNumber = 5,   Description = "Slice up to 1350 bytes" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 24,  BitNumber = 7,   Description = "Slice up to 1350 bytes, No Response" },
        });

        /// <summary>
        /// Its format description reads "FirmwareUpdate" while the command description reads
        /// "Firmware"; the two strings are independent.
        /// </summary>
        public static readonly PanelCommands RequestFirmwareCrcCommand = new PanelCommands(CommandCodes.RequestFirmwareCrc, "Request Firmware CRC ", CommandGroups.AdminLAN , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 6,   Description = "Request FirmwareUpdate CRC " }
            });

        /// <summary>
        /// Single format at byte 17 bit 7.
        /// </summary>
        public static readonly PanelCommands RequestItemSliceCrcCommand = new PanelCommands(CommandCodes.RequestItemSliceCrc, "Request Item Slice CRC ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 7,   Description = "Request Item Slice CRC " }
            });

        /// <summary>
        /// Single format at byte 17 bit 8, which completes byte 17.
        /// </summary>
        public static readonly PanelCommands RequestSubitemSliceCrcCommand = new PanelCommands(CommandCodes.RequestSubitemSliceCrc, "Request Subitem Slice CRC ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 17,  BitNumber = 8,   Description = "Request Subitem Slice CRC " }
            });

        /// <summary>
        /// Single format at byte 18 bit 1.
        /// </summary>
        public static readonly PanelCommands RequestPifDetailCommand = new PanelCommands(CommandCodes.RequestPifDetail, "Request PIF Detail ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 1,   Description = "Request PIF Detail " }
            });

        /// <summary>
        /// Mirrors ReadItemSliceCommand: its formats take byte 18 bits 2 and 3 and byte 24 bit 5,
        /// while the read formats take byte 18 bits 4 and 5 and byte 24 bit 6, so for both the
        /// no-response variant is format 3.
        /// </summary>
        public static readonly PanelCommands WriteItemSliceCommand = new PanelCommands(CommandCodes.WriteItemSlice, "Write Item Slice ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 2,   Description = "Proctocol 1 and 3" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 18,  BitNumber = 3,   Description = "Proctocol 4 and 5" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 24,  BitNumber = 5,   Description = "Proctocol 4 and 5, No Response" }
        });

        /// <summary>
        /// The protocol split in the descriptions matches the write command format by format, so
        /// FormatNumber n means the same variant for reading and writing.
        /// </summary>
        public static readonly PanelCommands ReadItemSliceCommand = new PanelCommands(CommandCodes.ReadItemSlice, "Read Item Slice ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 4,   Description = "Proctocol 1 and 3" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 18,  BitNumber = 5,   Description = "Proctocol 4 and 5" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 24,  BitNumber = 6,   Description = "Proctocol 4 and 5, No Response" }
        });

        /// <summary>
        /// The three control panel configuration element commands take byte 18 bits 6 to 8 and all
        /// three are Deprecated on their only format.
        /// </summary>
        public static readonly PanelCommands RequestControlPanelConfigurationElementCrcCommand = new PanelCommands(CommandCodes.RequestConfigElementCrc, "Request Control Panel Configuration Element CRC ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 6,   Description = "Request Control Panel Configuration Element CRC ", Deprecated = true }
            });

        /// <summary>
        /// Deprecated; its code is RequestConfigElement, so the base name is that enum member, not
        /// the long field name.
        /// </summary>
        public static readonly PanelCommands RequestControlPanelConfigurationElementCommand = new PanelCommands(CommandCodes.RequestConfigElement, "Request Control Panel Configuration Element ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 7,   Description = "Request Control Panel Configuration Element ", Deprecated = true }
            });

        /// <summary>
        /// Deprecated; code WriteConfigElement. This completes byte 18.
        /// </summary>
        public static readonly PanelCommands WriteControlPanelConfigurationElementCommand = new PanelCommands(CommandCodes.WriteConfigElement, "Write Control Panel Configuration Element ", CommandGroups.AdminDiagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 18,  BitNumber = 8,   Description = "Write Control Panel Configuration Element ", Deprecated = true }
            });
        /// <summary>
        /// The firmware update entries are grouped under AdminLAN: this start command, the status
        /// request, the module state request and the authorize command at byte 24 bit 4.
        /// </summary>
        public static readonly PanelCommands StartFirmwareUpdateCommand = new PanelCommands(CommandCodes.StartFirmwareUpdate, "Start Firmware Update ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 1,   Description = "Start FirmwareUpdate Update " }
        });

        /// <summary>
        /// Single format at byte 19 bit 2.
        /// </summary>
        public static readonly PanelCommands RequestFirmwareUpdateStatusCommand = new PanelCommands(CommandCodes.RequestFirmwareUpdateStatus, "Request Firmware Update Status ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 2,   Description = "Request FirmwareUpdate Update Status " }
        });

        /// <summary>
        /// The field says State while the code is RequestModuleFirmwareStatus, and the base name
        /// takes the code's spelling. Format 2, for multiple modules, sits at byte 28 bit 3.
        /// </summary>
        public static readonly PanelCommands RequestModuleFirmwareStateCommand = new PanelCommands(CommandCodes.RequestModuleFirmwareStatus, "Request Module Firmware State ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 3,   Description = "Single Module" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 28,  BitNumber = 3,   Description = "Multiple Modules"}
        });

        /// <summary>
        /// The Description says "Enabled" while the code and the base name say
        /// RequestSupportedCommandList; lookups should use the code.
        /// </summary>
        public static readonly PanelCommands RequestSupportedCommandListCommand = new PanelCommands(CommandCodes.RequestSupportedCommandList, "Request Enabled Command List ",CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 4,   Description = "Request Enabled Command List " }
            });

        /// <summary>
        /// The code is GetWirelessInfo while the field is GetWirelessCommand. Its three formats are
        /// different operations (list, item status, learn mode status) on byte 19 bits 5 to 7, so
        /// the format number picks the operation, not a newer version.
        /// </summary>
        public static readonly PanelCommands GetWirelessCommand = new PanelCommands(CommandCodes.GetWirelessInfo, "Get Wireless Info", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 5,   Description = "Get Wireless Device List"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 19,  BitNumber = 6,   Description = "Get Wireless Item Status"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 19,  BitNumber = 7,   Description = "Get Wireless Learn Mode Status"}
        });

        /// <summary>
        /// Five formats that each name a distinct operation, crossing from byte 19 bit 8 to byte 20
        /// bits 1 to 4; FormatNumber selects the operation.
        /// </summary>
        public static readonly PanelCommands SetWirelessCommand = new PanelCommands(CommandCodes.SetWirelessInfo, "Set Wireless Info", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 19,  BitNumber = 8,   Description = "Cancel learn mode"},
            new CommandFormat() { FormatNumber = 2, ByteNumber = 20,  BitNumber = 1,   Description = "Set RFID"},
            new CommandFormat() { FormatNumber = 3, ByteNumber = 20,  BitNumber = 2,   Description = "Enroll"},
            new CommandFormat() { FormatNumber = 4, ByteNumber = 20,  BitNumber = 3,   Description = "Replace"},
            new CommandFormat() { FormatNumber = 5, ByteNumber = 20,  BitNumber = 4,   Description = "Remove"}
        });

        /// <summary>
        /// Grouped under Schedule, and with the set command at byte 20 bit 6 the pair are the only
        /// entries in that group.
        /// </summary>
        public static readonly PanelCommands GetThermostatStatusCommand = new PanelCommands(CommandCodes.GetThermostatStatus, "Get Thermostat Status ", CommandGroups.Schedule, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 20,  BitNumber = 5,   Description = "Get Thermostat Status " }
        });

        /// <summary>
        /// Single format at byte 20 bit 6.
        /// </summary>
        public static readonly PanelCommands SetThermostatStatusCommand = new PanelCommands(CommandCodes.SetThermostatStatus, "Set Thermostat Status ", CommandGroups.Schedule, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 20,  BitNumber = 6,   Description = "Set Thermostat Status " }
        });

        /// <summary>
        /// Read, write and commit of the config image sit at byte 20 bits 7 and 8 and byte 21 bit
        /// 2; they are separate commands with separate codes.
        /// </summary>
        public static readonly PanelCommands ReadConfigImageCommand = new PanelCommands(CommandCodes.ReadConfigImage, "Read Config Image ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 20,  BitNumber = 7,   Description = "Read Config Image " }
        });

        /// <summary>
        /// Single format at byte 20 bit 8, which completes byte 20.
        /// </summary>
        public static readonly PanelCommands WriteConfigImageCommand = new PanelCommands(CommandCodes.WriteConfigImage, "Write Config Image ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 20,  BitNumber = 8,   Description = "Write Config Image " }
        });

        /// <summary>
        /// Single format at byte 21 bit 1, between write and commit of the config image.
        /// </summary>
        public static readonly PanelCommands RequestConfigFeaturesCommand = new PanelCommands(CommandCodes.RequestConfigFeatures, "Request Config Features ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 1,   Description = "Request Config Features " }
        });

        /// <summary>
        /// Single format at byte 21 bit 2.
        /// </summary>
        public static readonly PanelCommands CommitConfigImageCommand = new PanelCommands(CommandCodes.CommitConfigImage, "Commit Config Image ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 2,   Description = "Commit Config Image " }
        });

        /// <summary>
        /// Single format at byte 21 bit 3.
        /// </summary>
        public static readonly PanelCommands RequestConfigChecksumsCommand = new PanelCommands(CommandCodes.RequestConfigChecksums, "Request Config Checksums ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 3,   Description = "Request Config Checksums " }
        });

        /// <summary>
        /// Single format at byte 21 bit 4.
        /// </summary>
        public static readonly PanelCommands RequestPanelSpecificDataCommand = new PanelCommands(CommandCodes.RequestPanelSpecificData, "Request Panel Specific Data ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 4,   Description = "Request Panel Specific Data " }
        });

        /// <summary>
        /// Single format at byte 21 bit 5.
        /// </summary>
        public static readonly PanelCommands RequestConfigVersionCommand = new PanelCommands(CommandCodes.RequestConfigVersion, "Request Config Version ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 5,   Description = "Request Config Version " }
        });

        /// <summary>
        /// Single format at byte 21 bit 6.
        /// </summary>
        public static readonly PanelCommands RequestConfigBlockingFactorsCommand = new PanelCommands(CommandCodes.RequestConfigBlockingFactors, "Request Config Blocking Factors ", CommandGroups.AdminDiagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 6,   Description = "Request Config Blocking Factors " }
        });

        /// <summary>
        /// Format 2 sits at byte 25 bit 4; its indentation differs from its neighbours without
        /// changing the list.
        /// </summary>
        public static readonly PanelCommands ReadBigDataCommand = new PanelCommands(CommandCodes.ReadBigData, "Read Big Data ", CommandGroups.AdminDiagnostics, new List<CommandFormat>() {
                new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 7,   Description = "Read Big Data " },
                new CommandFormat() { FormatNumber = 2, ByteNumber = 25,  BitNumber = 4,   Description = "Read Big Data, AMAX/AUS " }
            });

        /// <summary>
        /// Three formats, one at byte 21 bit 8 and two at byte 25 bits 5 and 6, so format 2 of the
        /// read command and formats 2 and 3 of this one fill byte 25 bits 4 to 6.
        /// </summary>
        public static readonly PanelCommands WriteBigDataCommand = new PanelCommands(CommandCodes.WriteBigData, "Write Big Data ", CommandGroups.AdminDiagnostics, new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 21,  BitNumber = 8,   Description = "Write Big Data " },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 25,  BitNumber = 5,   Description = "Write Big Data, IP Module UID " },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 25,  BitNumber = 6,   Description = "Write Big Data, AMAX/AUS " }
            });

        /// <summary>
        /// Single format at byte 22 bit 1, grouped under AdminAccess with the other report command.
        /// </summary>
        public static readonly PanelCommands SendDomesticReportCommand = new PanelCommands(CommandCodes.SendDomesticReport, "Send Domestic Report ", CommandGroups.AdminAccess, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 1,   Description = "Send Domestic Report " }
        });

        /// <summary>
        /// The five AES CBC commands take byte 22 bits 2 to 6 in field order and are all grouped
        /// under Diagnostics, each with its own code and one format.
        /// </summary>
        public static readonly PanelCommands AesCbcSetupCommand = new PanelCommands(CommandCodes.AesCbcSetup, "Aes Cbc Setup ", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 2,   Description = "Aes Cbc Setup " }
        });

        /// <summary>
        /// Single format at byte 22 bit 3.
        /// </summary>
        public static readonly PanelCommands AesCbcEncryptCommand = new PanelCommands(CommandCodes.AesCbcEncrypt, "Aes Cbc Encrypt ", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 3,   Description = "Aes Cbc Encrypt " }
        });

        /// <summary>
        /// Single format at byte 22 bit 4.
        /// </summary>
        public static readonly PanelCommands AesCbcDecryptCommand = new PanelCommands(CommandCodes.AesCbcDecrypt, "Aes Cbc Decrypt ", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 4,   Description = "Aes Cbc Decrypt " }
        });

        /// <summary>
        /// Single format at byte 22 bit 5.
        /// </summary>
        public static readonly PanelCommands AesCbcDoneCommand = new PanelCommands(CommandCodes.AesCbcDone, "Aes Cbc Done ", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 5,   Description = "Aes Cbc Done " }
        });

        /// <summary>
        /// Single format at byte 22 bit 6.
        /// </summary>
        public static readonly PanelCommands AesCbcMonteCarloCommand = new PanelCommands(CommandCodes.AesCbcMonteCarlo, "Aes Cbc Monte Carlo ", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 6,   Description = "Aes Cbc Monte Carlo " }
        });

        /// <summary>
        /// Single format at byte 22 bit 7, in the Settings group with the subscription commands.
        /// </summary>
        public static readonly PanelCommands TestSubscriptionCommand = new PanelCommands(CommandCodes.TestSubscription, "Test Subscription ", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 7,   Description = "Test Subscription " }
        });

        /// <summary>
        /// Five formats at byte 22 bit 8, byte 25 bit 7, byte 27 bit 1, byte 28 bit 2 and byte 30
        /// bit 1, running parallel by FormatNumber to SetSubscriptionsCommand's list.
        /// </summary>
        public static readonly PanelCommands RequestSubscriptionsCommand = new PanelCommands(CommandCodes.RequestSubscriptions, "Request Subscriptions ", CommandGroups.Settings, new List<CommandFormat>()
        {
                new CommandFormat() { FormatNumber = 1, ByteNumber = 22,  BitNumber = 8,   Description = "Request Subscriptions" },
                new CommandFormat() { FormatNumber = 2, ByteNumber = 25,  BitNumber = 7,   Description = "With WalkTest and Panel " },
                new CommandFormat() { FormatNumber = 3, ByteNumber = 27,  BitNumber = 1,   Description = "With Point Ext. State" },
                new CommandFormat() { FormatNumber = 4, ByteNumber = 28,  BitNumber = 2,   Description = "With Arm Countdown" },
                new CommandFormat() { FormatNumber = 5, ByteNumber = 30,  BitNumber = 1,   Description = "With PIF State" }
            });

        /// <summary>
        /// Single format at byte 23 bit 1, in the RemoteAccess group.
        /// </summary>
        public static readonly PanelCommands UpdateRestrictedUserAccessCommand = new PanelCommands(CommandCodes.UpdateRestrictedUserAccess, "Update Restricted User Access ", CommandGroups.RemoteAccess, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 23,  BitNumber = 1,   Description = "Update Restricted User Access " }
        });

        /// <summary>
        /// Single format at byte 23 bit 2; the configured user names request is a separate command
        /// at byte 26 bit 1.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredUsersCommand = new PanelCommands(CommandCodes.RequestConfiguredUsers, "Request Configured Users ", CommandGroups.Users, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 23,  BitNumber = 2,   Description = "Configured Users" }
        });

        /// <summary>
        /// Deprecated on its only format, like the walk test status request.
        /// </summary>
        public static readonly PanelCommands ActivateWalkTestCommand = new PanelCommands(CommandCodes.ActivateWalkTest, "Activate Walk Test",CommandGroups.Diagnostics , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 23,  BitNumber = 4,   Description = "Walk Test", Deprecated = true }
            });

        /// <summary>
        /// Two formats at byte 23 bits 5 and 6; format 2's description only repeats the format
        /// number.
        /// </summary>
        public static readonly PanelCommands PerformCustomFunctionCommand = new PanelCommands(CommandCodes.PerformCustomFunction, "Perform Custom Function ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
                new CommandFormat() { FormatNumber = 1, ByteNumber = 23,  BitNumber = 5,   Description = "Perform Custom Function " },
                new CommandFormat() { FormatNumber = 2, ByteNumber = 23,  BitNumber = 6,   Description = "Perform Custom Function Format 2" }
            });

        /// <summary>
        /// Single format at byte 24 bit 4, in AdminLAN with the rest of the firmware update
        /// entries.
        /// </summary>
        public static readonly PanelCommands AuthorizeFirmwareUpdateCommand = new PanelCommands(CommandCodes.AuthorizeFirmwareUpdate, "Authorize Firmware Update ", CommandGroups.AdminLAN, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 24,  BitNumber = 4,   Description = "Authorize FirmwareUpdate Update " }
        });

        /// <summary>
        /// Single format at byte 25 bit 8, which completes byte 25.
        /// </summary>
        public static readonly PanelCommands RequestPanelDiagnosticsCommand = new PanelCommands(CommandCodes.RequestPanelDiagnostics, "Request Panel Diagnostics", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 25,  BitNumber = 8,   Description = "Panel Diagnostics" }
        });

        /// <summary>
        /// Single format at byte 26 bit 1, in the Users group.
        /// </summary>
        public static readonly PanelCommands RequestConfiguredUserNamesCommand = new PanelCommands(CommandCodes.RequestConfiguredUserNames, "Request Configured User Names", CommandGroups.Users, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 26,  BitNumber = 1,   Description = "User Names" }
        });

        /// <summary>
        /// Setup and chunk retrieval are separate commands, at byte 26 bits 2 and 3; only the chunk
        /// command has a second format.
        /// </summary>
        public static readonly PanelCommands SetupEngineeringLogRetrieveCommand = new PanelCommands(CommandCodes.SetupEngineeringLogRetrieve, "Setup Engineering Log Retrieve", CommandGroups.AdminAccess, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 26,  BitNumber = 2,   Description = "Setup" }
        });

        /// <summary>
        /// Unlike most fields this name has no Command suffix, as do
        /// RequestAllowedFunctionsForAction, RequestPanelTextCrcs, SetCameraText and
        /// RequestEnabledAreas below, so references must use the names exactly as declared. Format
        /// 2 sits at byte 29 bit 6.
        /// </summary>
        public static readonly PanelCommands GetEngineeringLogChunk = new PanelCommands(CommandCodes.GetEngineeringLogChunk, "Get Engineering Log Chunk", CommandGroups.AdminAccess, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 26,  BitNumber = 3,   Description = "Get Log Chunk" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 29,  BitNumber = 6,   Description = "Get Log Chunk Starting at Chunk Number"},
        });

        /// <summary>
        /// Single format at byte 26 bit 4.
        /// </summary>
        public static readonly PanelCommands RequestCardTypeCommand = new PanelCommands(CommandCodes.RequestCardType, "Request card type", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 26,  BitNumber = 4,   Description = "Request card type" }
        });

        /// <summary>
        /// Grouped under Diagnostics, while SilenceBellsCommand is grouped under Panel.
        /// </summary>
        public static readonly PanelCommands SilenceClearBellsCommand = new PanelCommands(CommandCodes.SilenceClearBells, "Silence and clear bells", CommandGroups.Diagnostics, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 26,  BitNumber = 5,   Description = "Silence and clear bells" }
        });

        /// <summary>
        /// Single format at byte 27 bit 6.
        /// </summary>
        public static readonly PanelCommands RequestPanelLanguageCommand = new PanelCommands(CommandCodes.RequestPanelLanguage, "Request panel language", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 27,  BitNumber = 6,   Description = "Request panel language" }
        });

        /// <summary>
        /// The custom function text set and request take byte 27 bits 7 and 8; the request also has
        /// CRC formats in bytes 28 and 29.
        /// </summary>
        public static readonly PanelCommands SetCustomFunctionTextCommand = new PanelCommands(CommandCodes.SetCustomFunctionText, "Set custom function text", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 27,  BitNumber = 7,   Description = "Set custom function text" }
        });

        /// <summary>
        /// Format 2 at byte 28 bit 6 is the granular CRC variant and format 3 at byte 29 bit 4 the
        /// overall CRC variant, the opposite order from the door and camera name lists, so the
        /// FormatNumber of a CRC variant differs between commands.
        /// </summary>
        public static readonly PanelCommands RequestCustomFunctionTextCommand = new PanelCommands(CommandCodes.RequestCustomFunctionText, "Request custom function text", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 27,  BitNumber = 8,   Description = "Request custom function text" },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 28,  BitNumber = 6,   Description = "Request custom function text CRCs with Granularity" },
            new CommandFormat() { FormatNumber = 3, ByteNumber = 29,  BitNumber = 4,   Description = "Request overall custom function text CRCs" }
        });

        /// <summary>
        /// Grouped under Users.
        /// </summary>
        public static readonly PanelCommands SetPanicAlarmCommand = new PanelCommands(CommandCodes.SetPanicAlarm, "Set panic alarm", CommandGroups.Users , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 28,  BitNumber = 4,   Description = "Set panic alarm" }
            });

        /// <summary>
        /// Single format at byte 28 bit 5, grouped under Panel.
        /// </summary>
        public static readonly PanelCommands RequestAllowedFunctionsForAction = new PanelCommands(CommandCodes.RequestAllowedFunctionsForAction, "Request allowed functions for action", CommandGroups.Panel, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 28,  BitNumber = 5,   Description = "Request allowed functions for action" }
        });

        /// <summary>
        /// The only command here with one Deprecated format and one live one, so deprecation must
        /// be checked per format, not per command: format 1 at byte 29 bit 5 is flagged and format
        /// 2 at byte 30 bit 3 is not.
        /// </summary>
        public static readonly PanelCommands RequestPanelTextCrcs = new PanelCommands(CommandCodes.RequestPanelTextCrcs, "CRCs for various metadata", CommandGroups.Settings , new List<CommandFormat>() {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 29,  BitNumber = 5,   Description = "CRCs for various metadata", Deprecated = true },
            new CommandFormat() { FormatNumber = 2, ByteNumber = 30,  BitNumber = 3,   Description = "CRCs for metadata; Users Secondary Uses Primary" }
            });
        /// <summary>
        /// Single format at byte 29 bit 7, grouped under Settings.
        /// </summary>
        public static readonly PanelCommands SetCameraText = new PanelCommands(CommandCodes.SetCameraText, "Set Camera text", CommandGroups.Settings, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 29,  BitNumber = 7,   Description = "Set Camera text" }
        });

        /// <summary>
        /// Single format at byte 30 bit 2; byte 30 is the highest byte used by any entry here.
        /// </summary>
        public static readonly PanelCommands RequestEnabledAreas = new PanelCommands(CommandCodes.RequestEnabledAreas, "Request enabled areas", CommandGroups.Area, new List<CommandFormat>()
        {
            new CommandFormat() { FormatNumber = 1, ByteNumber = 30,  BitNumber = 2,   Description = "Request Enabled Areas" }
        });

        /// <summary>
        /// Set by the internal constructor from the same value whose integer and name went to the
        /// base, so assigning a new code later changes only this property and leaves the base value
        /// and name as they were.
        /// </summary>
        public CommandCodes CommandCode { get; set; }
        /// <summary>
        /// Display text passed by each field; it can repeat across commands and often ends with a
        /// space, so it is unsuited as a lookup key.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Category set independently of CommandCode; the same kind of operation can sit in
        /// different groups, as with the two user information commands.
        /// </summary>
        public CommandGroups CommandGroup { get; set; } 
        /// <summary>
        /// Formats in list order, with FormatNumber counting from 1 by one in every field here. The
        /// list is shared by every reader of the static instance, so adding or removing entries
        /// changes it for all of them.
        /// </summary>
        public List<CommandFormat> CommandFormats { get; set; }

        /// <summary>
        /// Builds an instance without the constructor arguments: CommandFormats and Description
        /// stay null and CommandCode keeps its default, so code that receives such an instance must
        /// handle a null list.
        /// </summary>
        public PanelCommands() { }
        /// <summary>
        /// The cast passes the enum's underlying integer and ToString passes its member name to the
        /// base, e.g. GetWirelessCommand is named "GetWirelessInfo". Being internal, it is the
        /// constructor the static fields use, and callers outside the assembly can only reach the
        /// parameterless one.
        /// </summary>
        internal PanelCommands(CommandCodes commandCode, string description, CommandGroups commandGroup, List<CommandFormat> commandFormats) : base((int)commandCode, commandCode.ToString())
        {
            // Kept apart from the base arguments, so later reads see this property rather than the
            // base value.
            CommandCode = commandCode;
            // Stored as given, trailing spaces included.
            Description = description;
            // The group comes only from this argument and is never derived from the code.
            CommandGroup = commandGroup;
            // The list reference is stored as passed, so the list built in each field declaration
            // is the same object CommandFormats exposes.
            CommandFormats = commandFormats;
        }
    }
}
