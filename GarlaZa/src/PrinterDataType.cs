/*
 * Lists the kinds of data a printed label can carry, each tagged with a Chinese Description
 * attribute for display.
 */
using System.ComponentModel;

namespace GarlaZa
{
    public enum PrinterDataType
    {
        /// <summary>
        /// No explicit values are given, so members number from zero in declaration order, and
        /// inserting or reordering members shifts every later value.
        /// </summary>
        [Description("箱码")]
        Lv2Code,
        [Description("带URL的箱码")]
        Lv2Code_URL,
        [Description("箱号")]
        Lv2Number,
        [Description("工单编号")]
        OrderNo,
        [Description("批次编号")]
        BatchNo,
        [Description("产品代码")]
        ProductCode,
        [Description("产品名称")]
        ProductName,
        [Description("生产日期")]
        ProduceDate,
        [Description("有效日期")]
        ExpiredDate,
        [Description("公司代码")]
        CompanyCode,
        [Description("工厂代码")]
        FactoryCode,
        [Description("车间代码")]
        ShopCode,
        [Description("产线代码")]
        LineCode,
        [Description("工位代码")]
        Station,
        [Description("打印日期")]
        PrintDate,
    }
}
