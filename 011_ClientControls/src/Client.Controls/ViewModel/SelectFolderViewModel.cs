/*
 * View model for choosing a storage folder. It can raise a nested request whose content is a fresh
 * SelectFolderViewModel and copy back the folder confirmed there. It can also open a folder in the
 * shell or reset to a default path under local application data. Each FolderPath change made by a
 * command is passed to ChangePathCommand when one is attached.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.StaticService;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace Client.Controls.ViewModel
{
    public class SelectFolderViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        
        private string _folderPath;
        
        /// <summary>
        /// Raising it shows nothing unless a view has an interaction trigger bound to
        /// CallSelectFolderWindowRequest.
        /// </summary>
        private Prism.Interactivity.InteractionRequest.InteractionRequest<ICallBackNotification> _CallSelectFolderWindowRequest;

        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, (ICallBackNotification)value); }
        }
        public Prism.Interactivity.InteractionRequest.InteractionRequest<ICallBackNotification> CallSelectFolderWindowRequest
        {
            get { return _CallSelectFolderWindowRequest; }
            set { _CallSelectFolderWindowRequest = value; }
        }

        public SelectFolderViewModel()
        {
            _CallSelectFolderWindowRequest = new Prism.Interactivity.InteractionRequest.InteractionRequest<ICallBackNotification>();

            InitCommand();
        }

        private void InitCommand()
        {
            // The nested view model builds its own request and commands. On confirmation its
            // FolderPath is copied here and pushed to ChangePathCommand; a cancel leaves the
            // current path untouched.
            OpenSelectFolderWindowCommand = new RelayCommand(() =>
            {
                //调用子窗体事件
                _CallSelectFolderWindowRequest.Raise(new CallBackNotification() { Title = "选择文件夹", Content = new SelectFolderViewModel() }, r =>
                {
                    if (r.Confirmed)
                    {
                        var o = r.Content as SelectFolderViewModel;
                        FolderPath = o.FolderPath;
                        ChangePathCommand?.Execute(FolderPath);
                    }
                });
            });

            // Process.Start on a directory path opens it in the shell. When the parameter equals
            // FolderPath both branches open the same path, so the parameter's text is what gets
            // opened.
            OpenCurrentFolderCommand = new RelayCommand((obj) =>
            {
                if (obj.ToString() != FolderPath)
                {
                    Process.Start(obj.ToString());
                }
                else
                {
                    Process.Start(FolderPath);
                }
            });

            SetToDefaultFolderCommand = new RelayCommand(() =>
            {
                // For example, a DomainPathUnique of "abc" gives <LocalApplicationData>\abcFiles;
                // the suffix is appended with no separator.
                FolderPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), CacheService.Current.DomainPathUnique + "Files");
                ChangePathCommand?.Execute(FolderPath);
            });
        }
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                // Setting the property directly raises change notification only; it does not call
                // ChangePathCommand.
                _folderPath = value;
                RaisePropertyChanged("FolderPath");
            }
        }
        public RelayCommand OpenSelectFolderWindowCommand
        {
            get;set;
        }

        /// <summary>
        /// 设置到默认文件夹命令
        /// </summary>
        public RelayCommand SetToDefaultFolderCommand
        {
            get; set;
        }

        /// <summary>
        /// 打开当前文件夹命令
        /// </summary>
        public RelayCommand OpenCurrentFolderCommand
        {
            get; set;
        }
        /// <summary>
        /// Supplied from outside; every command here checks it for null before executing it.
        /// </summary>
        public ICommand ChangePathCommand { get; set; }
    }
}
