namespace WorldWeatherLite
{
    public partial class Encryption
    {
        /// <summary>
        /// 加入状态（NetGetJoinInformation 的最后一个参数）
        /// </summary>
        internal enum JoinNameKind
        {
            /// <summary>
            /// 状态未知
            /// </summary>
            Unknown,
            /// <summary>
            /// 未加入域或工作组
            /// </summary>
            Unjoined,
            /// <summary>
            /// 已加入工作组
            /// </summary>
            WorkgroupName,
            /// <summary>
            /// 已加入域
            /// </summary>
            DomainName
        }
    }
}
