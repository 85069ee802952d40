/*
 * Enumerates PLC write widths, each with a Chinese display description.
 */
using System.ComponentModel;

namespace GarlaZa
{
    public enum PLCWriteType
    {
        [Description("位")]
        Bit = 1,
        [Description("字")]
        W = 2,
        [Description("双字")]
        DW = 4,
    }
}
