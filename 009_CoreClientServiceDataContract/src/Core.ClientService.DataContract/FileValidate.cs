/*
 * Static checks decide whether a file name suits each operation by lower-casing Path.GetExtension
 * and comparing it with a fixed list. Each method returns true only for a listed extension, which
 * includes the leading dot. A name with no extension gives an empty string and a null name gives
 * null, and both are rejected. Because of the lower-casing, Report.PDF passes the PDF check, but
 * file contents are never inspected.
 */
using System.IO;

namespace Core.ClientService.DataContract
{
    public static class FileValidate
    {
        /// <summary>
        /// Accepts office documents, odt, txt, html, PDF and the common raster image types; e.g.
        /// scan.JPEG becomes .jpeg and passes, while notes.rtf returns false.
        /// </summary>
        public static bool ValidateFileForTranslate(string fileName)
        {
            var extName = Path.GetExtension(fileName)?.ToLower();
            if (extName != ".pdf"
                && extName != ".doc"
                && extName != ".docx"
                && extName != ".xls"
                && extName != ".xlsx"
                && extName != ".ppt"
                && extName != ".pptx"
                && extName != ".odt"
                && extName != ".txt"
                && extName != ".jpg"
                && extName != ".jpeg"
                && extName != ".png"
                && extName != ".gif"
                && extName != ".bmp"
                && extName != ".tif"
                && extName != ".jfif"
                && extName != ".tiff"
                && extName != ".jp2"
                && extName != ".html"
                )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts PDF plus image types only, so a .docx that the translate check allows is
        /// rejected here.
        /// </summary>
        public static bool ValidateFileForPdfConvert(string fileName)
        {
            var extName = Path.GetExtension(fileName)?.ToLower();
            if (extName != ".pdf"
                && extName != ".jpg"
                && extName != ".jpeg"
                && extName != ".png"
                && extName != ".gif"
                && extName != ".bmp"
                && extName != ".tif"
                && extName != ".jfif"
                && extName != ".tiff"
                && extName != ".jp2"
                )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts Word, PowerPoint and Excel formats, and .jpg alone among images; photo.png
        /// returns false.
        /// </summary>
        public static bool ValidateFileForToPdf(string fileName)
        {
            var extName = Path.GetExtension(fileName)?.ToLower();
            if (extName != ".doc"
                && extName != ".docx"
                && extName != ".ppt"
                && extName != ".pptx"
                && extName != ".xls"
                && extName != ".xlsx"
                && extName != ".jpg")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only for .pdf; file.pdf.bak has extension .bak and fails.
        /// </summary>
        public static bool ValidateFileForPdf(string fileName)
        {
            if (Path.GetExtension(fileName)?.ToLower() != ".pdf")
            {
                return false;
            }
            return true;
        }

        public static bool ValidateFileForZip(string fileName)
        {
            if (Path.GetExtension(fileName)?.ToLower() != ".zip")
            {
                return false;
            }
            return true;
        }

        public static bool ValidateFileForWord(string fileName)
        {
            var extName = Path.GetExtension(fileName)?.ToLower();
            if (extName != ".docx" && extName != ".doc")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts .tmx or Excel workbooks for memory library import; data.csv returns false.
        /// </summary>
        public static bool ValidateFileForImportMemoryLib(string fileName)
        {
            var extName = Path.GetExtension(fileName)?.ToLower();
            if (extName != ".tmx" && extName != ".xls" && extName != ".xlsx")
            {
                return false;
            }
            return true;
        }
    }
}
