// Stand-in for the workstation host: the scanner's motion axes, as the bus messages name them.
using Axis = NovelBusMessageDefine.SPECTScan.AxisPara;

namespace NovelSCRC
{
    public static class SCRCMotionDefinition
    {
        /// <summary>
        /// Constants of the bus message's axis enum, so they compare with MotionRealTimeInfo items by ==.
        /// </summary>
        public static class AxisPara
        {
            public const Axis AxisCTTable = Axis.AxisCTTable;
            public const Axis AxisPTX1 = Axis.AxisPTX1;
            public const Axis AxisPTY1 = Axis.AxisPTY1;
            public const Axis AxisPTX2 = Axis.AxisPTX2;
            public const Axis AxisPTY2 = Axis.AxisPTY2;
            public const Axis AxisPTTheta1 = Axis.AxisPTTheta1;
            public const Axis AxisPTTheta2 = Axis.AxisPTTheta2;
        }
    }
}
