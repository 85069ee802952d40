/*
 * Describes a named variable that can be filled in on a printed label: its data kind, an on/off
 * flag, an optional format string and a display text. It also supplies the built-in set. GetPreset
 * and GetPresets build fresh objects on every call, so callers can edit what they get without
 * affecting later calls.
 */
using System;
using System.ComponentModel;


namespace GarlaZa
{
    /// <summary>
    /// 自定义打印变量
    /// </summary>
    public class PrinterVariable
    {
        /// <summary>
        /// Description labels each property for components that read System.ComponentModel
        /// attributes.
        /// </summary>
        [Description("名称")]
        public string Name { get; set; }
        [Description("类型")]
        public PrinterDataType Type { get; set; }
        [Description("状态")]
        public bool Enable { get; set; }
        /// <summary>
        /// Format is empty in every preset except ProduceDate and ExpiredDate, which use the
        /// pattern yyyy-MM-dd.
        /// </summary>
        [Description("格式")]
        public string Format { get; set; }
        [Description("描述")]
        public string Description { get; set; }

        /// <summary>
        /// Returns a new object with the same values as the first entry of GetPresets.
        /// </summary>
        public static PrinterVariable GetPreset()
        {
            return new PrinterVariable() { Name = "Lv2Code", Type = PrinterDataType.Lv2Code, Enable = true, Format = "", Description = "箱码变量" };
        }

        public static PrinterVariable[] GetPresets()
        {
            // Builds 16 new entries in a fixed order, all with Enable true. Each entry's Name
            // equals the name of its Type member.
            return new PrinterVariable[] {
                new PrinterVariable(){ Name = "Lv2Code", Type = PrinterDataType.Lv2Code, Enable = true, Format = "", Description = "箱码变量"},
                new PrinterVariable(){ Name = "Lv2Code_URL", Type = PrinterDataType.Lv2Code_URL, Enable = true, Format = "", Description = "带URL的箱码变量"},
                new PrinterVariable(){ Name = "Lv2Number", Type = PrinterDataType.Lv2Number, Enable = true, Format = "", Description = "此箱编号"},
                new PrinterVariable(){ Name = "OrderNo", Type = PrinterDataType.OrderNo, Enable = true, Format = "", Description = "工单编号"},
                new PrinterVariable(){ Name = "BatchNo", Type = PrinterDataType.BatchNo, Enable = true, Format = "", Description = "批次编号"},
                new PrinterVariable(){ Name = "ProductCode", Type = PrinterDataType.ProductCode, Enable = true, Format = "", Description = "产品代码"},
                new PrinterVariable(){ Name = "ProductName", Type = PrinterDataType.ProductName, Enable = true, Format = "", Description = "产品名称"},
                new PrinterVariable(){ Name = "ProduceDate", Type = PrinterDataType.ProduceDate, Enable = true, Format = "yyyy-MM-dd", Description = "生产日期"},
                new PrinterVariable(){ Name = "ExpiredDate", Type = PrinterDataType.ExpiredDate, Enable = true, Format = "yyyy-MM-dd", Description = "有效日期"},
                new PrinterVariable(){ Name = "CompanyCode", Type = PrinterDataType.CompanyCode, Enable = true, Format = "", Description = "公司代码"},
                new PrinterVariable(){ Name = "FactoryCode", Type = PrinterDataType.FactoryCode, Enable = true, Format = "", Description = "工厂代码"},
                new PrinterVariable(){ Name = "ShopCode", Type = PrinterDataType.ShopCode, Enable = true, Format = "", Description = "车间代码"},
                new PrinterVariable(){ Name = "LineCode", Type = PrinterDataType.LineCode, Enable = true, Format = "", Description = "产线代码"},
                new PrinterVariable(){ Name = "LineCode", Type = PrinterDataType.LineCode, Enable = true, Format = "", Description = "产线代码"},
                new PrinterVariable(){ Name = "Station", Type = PrinterDataType.Station, Enable = true, Format = "", Description = "工位代码"},
                new PrinterVariable(){ Name = "PrintDate", Type = PrinterDataType.PrintDate, Enable = true, Format = "", Description = "打印日期"},
            };
        }

    }
}
