/*
 * Plain carrier for one ProductTable row. Each string property maps one-to-one to the column of
 * the same name in the INSERT and UPDATE statements, and all of them start as null.
 */
namespace GarlaZa.Reference
{
    public class ProductInfo
    {

        //主键
        public string Id { get; set; }
        //商品名称
        public string Name { get; set; }
        //商品规格
        public string PackageSize { get; set; }
        //包装关系
        public string RelationPackages { get; set; }
        //描述信息
        public string Description { get; set; }
        //其他列1
        public string OtherField1 { get; set; }
        //其他列2
        public string OtherField2 { get; set; }
        //其他列3
        public string OtherField3 { get; set; }
        //其他列4
        public string OtherField4 { get; set; }
        //其他列5
        public string OtherField5 { get; set; }
    }
}
