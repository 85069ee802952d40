namespace GarlaZa.Reference {
    /// <summary>
    /// 工作班组
    /// </summary>
    public class WorkTeamInfo {
        /// <summary>
        /// 班组代码
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 班组名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 班组成员
        /// </summary>
        public string Member { get; set; }

        /// <summary>
        /// 班组时长
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
    }
}
