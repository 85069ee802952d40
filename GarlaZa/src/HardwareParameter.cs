/*
 * Describes a named hardware parameter group made of PLC entries, addressed by a string plus a
 * write type, and MCU entries, addressed by one byte. GetPresets builds the built-in group for a
 * given name, and GetPresetsList wraps the one named "Default". Each ToString gives the text that
 * lists and logs show.
 */
using HandyFrame;
using System.Collections.Generic;
using System.ComponentModel;

namespace GarlaZa
{
    /// <summary>
    /// 硬件参数
    /// </summary>
    public class HardwarePara
    {
        /// <summary>
        /// DefaultValue only informs the property grid; a new HardwarePara still starts with null
        /// strings and null lists unless GetPresets fills them.
        /// </summary>
        [Category("Application"), DefaultValue("Default"), Description("参数组关联属性。")]
        public string Data { get; set; }
        [Category("Application"), DefaultValue("Default"), Description("参数组名称。")]
        public string Name { get; set; }
        [Category("Application"), DefaultValue("默认配置参数"), Description("参数组说明。")]
        public string Description { get; set; }
        [Category("Application"), Description("PLC 参数。")]
        public List<HardwarePLCModel> HardwarePLCData { get; set; }
        [Category("Application"), Description("MCU 参数。")]
        public List<HardwareSBCModel> HardwareSBCData { get; set; }

        public static List<HardwarePara> GetPresetsList()
        {
            return new List<HardwarePara>()
            {
                GetPresets("Default")
            };
        }

        /// <summary>
        /// The name fills both Data and Name, and each call builds new lists, so two presets never
        /// share entries.
        /// </summary>
        public static HardwarePara GetPresets(string name)
        {
            return new HardwarePara()
            {
                Data = name,
                Name = name,
                Description = "默认配置参数",
                HardwarePLCData = new List<HardwarePLCModel>()
                {
                    new HardwarePLCModel(){ Id="1", Name="剔除延迟时间", Description="单位:100ms", Address="V12", Value=100, AddrType=PLCWriteType.DW },
                    new HardwarePLCModel(){ Id="2", Name="剔除动作时间", Description="单位:100ms", Address="V16", Value=100, AddrType=PLCWriteType.DW },
                },
                HardwareSBCData = new List<HardwareSBCModel>()
                {
                    new HardwareSBCModel(){ Id="1", Name="报警脉冲设定值", Description="", Address=0xE0, Value=0x1F4 },
                    new HardwareSBCModel(){ Id="2", Name="触发延时设定值", Description="", Address=0xE1, Value=0x64 },
                    new HardwareSBCModel(){ Id="3", Name="检测最大用时设定值", Description="", Address=0xE2, Value=0x1F4 },
                    new HardwareSBCModel(){ Id="4", Name="剔除延时设定值", Description="", Address=0xE3, Value=0x258 },
                    new HardwareSBCModel(){ Id="5", Name="剔除动作设定值", Description="", Address=0xE4, Value=0xC8 },
                    new HardwareSBCModel(){ Id="6", Name="分组延时设定值", Description="", Address=0xE5, Value=0x2BC },
                    new HardwareSBCModel(){ Id="7", Name="分组动作设定值", Description="", Address=0xE6, Value=0x12C },
                    new HardwareSBCModel(){ Id="8", Name="脉冲长度", Description="", Address=0xFF, Value=0x32 }
                },
            };
        }

        /// <summary>
        /// Returning Name makes combo boxes and lists show the group name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 硬件参数-PLC
    /// </summary>
    [Description("PLC-参数值")]
    public class HardwarePLCModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Value is an int in both models; the PLC write width is carried separately by AddrType.
        /// </summary>
        public int Value { get; set; }
        public PLCWriteType AddrType { get; set; }

        public override string ToString()
        {
            // The type text comes from the HandyFrame GetDescription extension on the PLCWriteType
            // value.
            return $"参数：{Name};说明：{Description};地址：{Address};参数值：{Value};类型：{AddrType.GetDescription()}";
        }
    }
    /// <summary>
    /// 硬件参数-SBC
    /// </summary>
    [Description("MCU-参数值")]
    public class HardwareSBCModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A single byte, so addresses range from 0 to 0xFF.
        /// </summary>
        public byte Address { get; set; }
        public int Value { get; set; }

        public override string ToString()
        {
            // Address prints as uppercase hex without padding, so 0xE0 shows as "E0" and 0x0F
            // would show as "F".
            return $"参数：{Name};说明：{Description};地址：{Address.ToString("X")};参数值：{Value}";
        }
    }
}
