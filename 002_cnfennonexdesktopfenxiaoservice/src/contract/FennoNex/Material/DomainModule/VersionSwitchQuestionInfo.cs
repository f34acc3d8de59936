namespace FennoNex.Material.DomainModule
{
    /// <summary>
    /// 版本选择问题
    /// </summary>
    public class VersionSwitchQuestionInfo
    {
        /// <summary>期望的回答："1" 表示应勾选，"0" 表示不应勾选</summary>
        public string Answer { get; set; }
    }
}
