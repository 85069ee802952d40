using System;

namespace GarlaZa.Model
{
    /// <summary>
    /// 工单: a row of GD_WorkOrder, whose columns are those of the work order sent over the
    /// transport.
    /// </summary>
    public class GD_WorkOrder : GarlaZa.Transport.InsertOrderEntity
    {
    }

    /// <summary>
    /// The columns that every relation row carries.
    /// </summary>
    public abstract class RelationRow
    {
        public string OrderSN { get; set; }
        public string OrderNo { get; set; }
        public string BatchNo { get; set; }
        public string ProductCode { get; set; }
        public DateTime CodeDate { get; set; }
        public DateTime ProduceDate { get; set; }
        public DateTime ExpiredDate { get; set; }
        public bool HandleState { get; set; }
        public bool UpLoadState { get; set; }
        public string OtherAttribute { get; set; }
    }

    /// <summary>
    /// 一级(单品)与二级(盒)的关联.
    /// </summary>
    public class SC_Lv1Lv2Table : RelationRow
    {
        public string Lv1Code { get; set; }
        public string Lv2Code { get; set; }
    }

    /// <summary>
    /// 二级(盒)与三级(箱)的关联.
    /// </summary>
    public class SC_Lv2Lv3Table : RelationRow
    {
        public string Lv2Code { get; set; }
        public string Lv3Code { get; set; }
    }

    /// <summary>
    /// 一级、二级与三级的整理后关联.
    /// </summary>
    public class SC_SummaryTable : RelationRow
    {
        public string Lv1Code { get; set; }
        public string Lv2Code { get; set; }
        public string Lv3Code { get; set; }
    }
}
