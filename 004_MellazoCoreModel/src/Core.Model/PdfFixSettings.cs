using System;

namespace Core.Model
{
    /// <summary>
    /// PDF转换修复设置
    /// </summary>
    [Serializable]
    public class PdfFixSettings
    {
    }
}
