/*
 * Carries one work order's data and its packaging setup, and formats a multi-line summary of them
 * for display. The System.ComponentModel Category and Description attributes group and label each
 * property for any component that reads them, such as a property grid. Four relation flags each
 * switch on one ratio line in ToString, built from a level's package count and the descriptions of
 * that level and the next. The five descriptions have defaults set at construction. Nothing in the
 * class checks that the dates, quantities and flags agree with one another.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace GarlaZa
{
    /// <summary>
    /// 工單编码信息类
    /// </summary>
    public class OrderModel
    {
        #region 工单参数
        [Category("OrderInfo"), Description("工单序列。")]
        public string OrderSN { get; set; }
        [Category("OrderInfo"), Description("工单编号。")]
        public string OrderNo { get; set; }
        [Category("OrderInfo"), Description("批次。")]
        public string BatchNo { get; set; }
        [Category("OrderInfo"), Description("班次。")]
        public string SHIFT { get; set; }
        [Category("OrderInfo"), Description("产品ID。")]
        public string PRODUCT_ID { get; set; }
        [Category("OrderInfo"), Description("产品名称。")]
        public string PRODUCT_NAME { get; set; }
        [Category("OrderInfo"), Description("产品系列。")]
        public string ProductSeries { get; set; }
        [Category("OrderInfo"), Description("产品模块。")]
        public string ProductModule { get; set; }
        [Category("OrderInfo"), Description("包装比例。")]
        public string RelationPackages { get; set; }
        [Category("OrderInfo"), Description("其他属性。")]
        public string OtherAttribute { get; set; }
        /// <summary>
        /// PlannedQuantity, ExceededPlanned and ProduceQuantity are plain stored values; this class
        /// never compares them and ToString does not print them.
        /// </summary>
        [Category("OrderInfo"), Description("计划数量。")]
        public int PlannedQuantity { get; set; }
        [Category("OrderInfo"), Description("超出计划数量提示标志。")]
        public bool ExceededPlanned { get; set; }
        [Category("OrderInfo"), Description("生产数量。")]
        public int ProduceQuantity { get; set; }
        /// <summary>
        /// ProduceDate and ExpiredDate hold DateTime.MinValue until set, and ToString does not
        /// print them.
        /// </summary>
        [Category("OrderInfo"), Description("生产日期。")]
        public DateTime ProduceDate { get; set; }
        [Category("OrderInfo"), Description("有效日期。")]
        public DateTime ExpiredDate { get; set; }
        #endregion

        #region 关联参数
        /// <summary>
        /// Each LvNLv(N+1)Relation flag is checked on its own in ToString, so any combination of
        /// the four ratio lines can appear.
        /// </summary>
        [Category("Regulate"), Description("一级二级关联功能。")]
        public bool Lv1Lv2Relation { get; set; }
        [Category("Regulate"), Description("二级三级关联功能。")]
        public bool Lv2Lv3Relation { get; set; }
        [Category("Regulate"), Description("三级四级关联功能。")]
        public bool Lv3Lv4Relation { get; set; }
        [Category("Regulate"), Description("四级五级关联功能。")]
        public bool Lv4Lv5Relation { get; set; }
        /// <summary>
        /// There are four package counts for five described levels. The count of level N is printed
        /// with the descriptions of levels N and N+1, so no count belongs to level 5.
        /// </summary>
        [Category("Regulate"), Description("一级关联包装数量。")]
        public int Lv1GradePackageNumbers { get; set; }
        [Category("Regulate"), Description("二级关联包装数量。")]
        public int Lv2GradePackageNumbers { get; set; }
        [Category("Regulate"), Description("三级关联包装数量。")]
        public int Lv3GradePackageNumbers { get; set; }
        [Category("Regulate"), Description("四级关联包装数量。")]
        public int Lv4GradePackageNumbers { get; set; }
        /// <summary>
        /// Levels 2 and 4 share one default description, and levels 3 and 5 share another. Ratio
        /// lines for different level pairs can therefore read alike unless these are set.
        /// </summary>
        [Category("Regulate"), Description("一级关联包装描述。")]
        public string Lv1GradePackageReadme { get; set; } = "盒";
        [Category("Regulate"), Description("二级关联包装描述。")]
        public string Lv2GradePackageReadme { get; set; } = "箱";
        [Category("Regulate"), Description("三级关联包装描述。")]
        public string Lv3GradePackageReadme { get; set; } = "垛";
        [Category("Regulate"), Description("四级关联包装描述。")]
        public string Lv4GradePackageReadme { get; set; } = "箱";
        [Category("Regulate"), Description("五级关联包装描述。")]
        public string Lv5GradePackageReadme { get; set; } = "垛";
        #endregion

        /// <summary>
        /// 额外信息字段1
        /// </summary>
        public string AdditionalFields1 { get; set; }
        /// <summary>
        /// 额外信息字段2
        /// </summary>
        public string AdditionalFields2 { get; set; }
        /// <summary>
        /// 额外信息字段3
        /// </summary>
        public string AdditionalFields3 { get; set; }

        /// <summary>
        /// Every line is added with AppendLine, so the result ends with a line break. A null string
        /// property prints as nothing after its label, because concatenating null yields the label
        /// alone.
        /// </summary>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder();
            msg.AppendLine("工单序列：" + OrderSN);
            msg.AppendLine("工单编号：" + OrderNo);
            msg.AppendLine("批次编号：" + BatchNo);
            msg.AppendLine("产品编号：" + ProductSeries);
            msg.AppendLine("产品代码：" + PRODUCT_ID);
            // A null PRODUCT_NAME prints an empty name; a 20-character name prints its first 12
            // characters after the label and the remaining 8 on the next line.
            if (PRODUCT_NAME?.Length > 12)
            {
                msg.AppendLine("产品名称：" + PRODUCT_NAME.Substring(0, 12));
                msg.AppendLine(PRODUCT_NAME.Substring(12, PRODUCT_NAME.Length - 12));
            }
            else
            {
                msg.AppendLine("产品名称：" + PRODUCT_NAME);
            }
            // With Lv1Lv2Relation true, Lv1GradePackageNumbers 20 and the default descriptions,
            // this line reads 包装比例：20[盒/箱].
            if (Lv1Lv2Relation) msg.AppendLine(string.Format("包装比例：{0}[{1}/{2}]", Lv1GradePackageNumbers, Lv1GradePackageReadme, Lv2GradePackageReadme));
            if (Lv2Lv3Relation) msg.AppendLine(string.Format("包装比例：{0}[{1}/{2}]", Lv2GradePackageNumbers, Lv2GradePackageReadme, Lv3GradePackageReadme));
            if (Lv3Lv4Relation) msg.AppendLine(string.Format("包装比例：{0}[{1}/{2}]", Lv3GradePackageNumbers, Lv3GradePackageReadme, Lv4GradePackageReadme));
            if (Lv4Lv5Relation) msg.AppendLine(string.Format("包装比例：{0}[{1}/{2}]", Lv4GradePackageNumbers, Lv4GradePackageReadme, Lv5GradePackageReadme));
            return msg.ToString();
        }
    }
}
