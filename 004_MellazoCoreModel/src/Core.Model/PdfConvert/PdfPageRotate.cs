using System;

namespace Core.Model.PdfConvert
{
    /// <summary>
    /// 每页的角度，已最近的90度角为准
    /// </summary>
    [Serializable]
    public class PdfPageRotate
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        public int RotateDegree { get; set; }
    }
}
