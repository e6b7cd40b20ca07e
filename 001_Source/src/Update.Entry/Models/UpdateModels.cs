using Update.Entry.Base;

namespace Update.Entry.Models
{
    /// <summary>
    /// 下载窗口内容：Idea
    /// </summary>
    public class IdeaModel : ModelBase
    {
    }

    /// <summary>
    /// 下载窗口内容：TELBEZO
    /// </summary>
    public class TELBEZOModel : ModelBase
    {
    }

    /// <summary>
    /// 下载窗口内容：DrariniaConverter
    /// </summary>
    public class DrariniaConverterModel : ModelBase
    {
    }

    /// <summary>
    /// 下载窗口内容：SandGlass
    /// </summary>
    public class SandGlassModel : ModelBase
    {
    }
}
