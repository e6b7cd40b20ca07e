using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 翻译进度轮询结果
    /// </summary>
    [Serializable]
    public class PollingTranslateStepResult
    {
        /// <summary>
        /// 结束时的步骤，OnSplit表示文件已切分
        /// </summary>
        public StepInfo<FileStep> StepInfo { get; set; }

        /// <summary>
        /// 切分条数
        /// </summary>
        public int SplitCount { get; set; }
    }

    /// <summary>
    /// 服务端文件处理步骤
    /// </summary>
    public enum FileStep
    {
        Finished,
        OnSplit
    }
}
