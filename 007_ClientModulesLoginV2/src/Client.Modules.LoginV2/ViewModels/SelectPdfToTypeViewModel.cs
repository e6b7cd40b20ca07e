/*
 * Dialog model for choosing the output type of a PDF or image conversion and an optional page
 * count. FileTypes holds five labelled choices keyed by their position 0 to 4, with Auto first and
 * selected by default. OKCommand writes the choice into the callback notification, marks it
 * confirmed and ends the interaction.
 */
using Client.Basic;
using Client.Common.ViewModel;
using Client.Controls.ViewModel;
using Client.MapModels;
using Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// PDF/图片翻译的目标文件类型
    /// </summary>
    public class FileTypeV2Model
    {
        public string Name { get; set; }

        public TgtFileTypeForPdfOrImage FileType { get; set; }
    }

    /// <summary>
    /// 选择 PDF/图片 的转换类型与拆分页数；回传 [类型]、[页数] 或 [类型, 页数]
    /// </summary>
    public class SelectPdfToTypeViewModel : CallBackViewModel
    {
        private KeyValueModel<int, FileTypeV2Model> _SelectedFileType;

        private int _SplitPages;

        public SelectPdfToTypeViewModel()
        {
            // Labels are read from the current language once, so a later language change does not
            // relabel this instance.
            var lang = LanguageManager.Lang;
            FileTypes = new ObservableCollection<KeyValueModel<int, FileTypeV2Model>>(new List<FileTypeV2Model>
            {
                new FileTypeV2Model { Name = lang.StringLabel_ConverterAuto, FileType = TgtFileTypeForPdfOrImage.Auto },
                new FileTypeV2Model { Name = lang.StringLabel_ConverterDocx, FileType = TgtFileTypeForPdfOrImage.Docx },
                new FileTypeV2Model { Name = lang.StringLabel_ConverterPptx, FileType = TgtFileTypeForPdfOrImage.Pptx },
                new FileTypeV2Model { Name = lang.StringLabel_ConverterXlsx, FileType = TgtFileTypeForPdfOrImage.Xlsx },
                new FileTypeV2Model { Name = lang.StringLabel_ConverterImage, FileType = TgtFileTypeForPdfOrImage.Image },
            }.Select((model, index) => new KeyValueModel<int, FileTypeV2Model>(index, model)));
            SelectedFileType = FileTypes.First();
            OKCommand = new RelayCommand(() =>
            {
                var notification = Notification as ICallBackNotification;
                if (notification != null)
                {
                    // The callback item is the whole KeyValueModel (index plus FileTypeV2Model),
                    // not the bare enum value.
                    var items = new List<object> { SelectedFileType };
                    // Pages are appended only when positive: SplitPages 0 returns one item, while
                    // SplitPages 5 returns [type, 5].
                    if (SplitPages > 0)
                    {
                        items.Add(SplitPages);
                    }
                    notification.CallBackItems = items;
                    notification.Confirmed = true;
                }
                // Runs even when no callback notification is attached, so the interaction still
                // finishes, without a result.
                FinishInteraction?.Invoke();
            });
        }

        public ObservableCollection<KeyValueModel<int, FileTypeV2Model>> FileTypes { get; }

        public KeyValueModel<int, FileTypeV2Model> SelectedFileType { get { return _SelectedFileType; } set { _SelectedFileType = value; RaisePropertyChanged("SelectedFileType"); } }

        public int SplitPages { get { return _SplitPages; } set { _SplitPages = value; RaisePropertyChanged("SplitPages"); } }
    }
}
