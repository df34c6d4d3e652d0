/*
 * Monitoring settings: five int rates followed by eight one-byte enable switches. It has no
 * strings, so CharSet has no effect; the layout is 28 bytes.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct CppEventMonitors
    {
        public int  BypassPointStatusRate;
        public int  DoorTextRetrievalRate;
        public int  OutputTextRetrievalRate;
        public int  CameraMetadataRetrievalRate;
        public int  PanelStatusRetrievalRate;
        public byte EnableAreaAndPointsMonitoring;
        public byte EnableDoorMonitoring;
        public byte EnableOutputMonitoring;
        public byte EnableCameraMonitoring;
        public byte EnablePanelStatusMonitoring;
        public byte EnableUserMonitoring;
        public byte EnableAuthorityLevelMonitoring;
        public byte EnableLiveHistoryMonitoring;
    }
}
