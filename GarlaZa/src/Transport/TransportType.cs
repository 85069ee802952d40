namespace GarlaZa.Transport
{
    /// <summary>
    /// Values are implicit and start at 0, so adding a member anywhere but the end renumbers the
    /// rest.
    /// </summary>
    public enum TransportType
    {
        /// <summary>
        /// 插入工单信息
        /// </summary>
        InsertOrder,
        /// <summary>
        /// 插入包装关系信息
        /// </summary>
        InsertRelation,
        /// <summary>
        /// 删除包装关系表
        /// </summary>
        DeleteRelation
    }
}
