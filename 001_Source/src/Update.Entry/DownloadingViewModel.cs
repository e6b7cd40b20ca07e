/*
 * Backs the download progress window. The constructor picks an accent color, a background color,
 * an icon and a content model from the update parameters, and the view binds to the resulting
 * properties. Each setter raises a change notice under the property's own name, so bound controls
 * refresh when a value is assigned. DownFiles simulates a download: it reports progress through a
 * callback on a pool thread and then hands back the path it was given.
 */
using System;
using System.Threading.Tasks;
using Update.Entry.Base;
using Update.Entry.Models;
using Update.Entry;
using System.Windows;
using System.Windows.Media;

namespace Update.Entry
{
    public class DownloadingViewModel : ModelBase
    {
        #region Models

        /// <summary>
        /// Holds an IdeaModel, TELBEZOModel, DrariniaConverterModel or SandGlassModel, as chosen by
        /// the constructor; it stays null for any other UpdateType.
        /// </summary>
        private object _ContentModel;
        public object ContentModel
        {
            get
            {
                return _ContentModel;
            }

            set
            {
                _ContentModel = value;
                this.RaisePropertyChanged("ContentModel");
            }
        }



        #endregion

        #region Models
        /// <summary>
        /// Percent in the 0 to 100 range, set by the progress callback; DownFiles reports 10, 20 …
        /// 100.
        /// </summary>
        private double _DownLoadPercent;
        public double DownLoadPercent
        {
            get
            {
                return _DownLoadPercent;
            }

            set
            {
                _DownLoadPercent = value;
                this.RaisePropertyChanged("DownLoadPercent");
            }
        }


        private string _IconPath;
        public string IconPath
        {
            get
            {
                return _IconPath;
            }

            set
            {
                _IconPath = value;
                this.RaisePropertyChanged("IconPath");
            }
        }

        private string _mainColor;
        public string MainColor
        {
            get
            {
                return _mainColor;
            }

            set
            {
                _mainColor = value;
                this.RaisePropertyChanged("MainColor");
            }
        }


        private string _backColor;
        public string BackColor
        {
            get
            {
                return _backColor;
            }

            set
            {
                _backColor = value;
                this.RaisePropertyChanged("BackColor");
            }
        }

        public UpdateEntryParas Paras { get; set; }

        #endregion

        public DownloadingViewModel(UpdateEntryParas UpdateEntryParas)
        {
            Paras = UpdateEntryParas;
            
            var _UpdateName = UpdateEntryParas.UpdateName;
            // Colors come from brushes in Colors.xaml and are turned into strings by
            // Color.ToString in #AARRGGBB form; the _Normal keys give the defaults that stay when
            // no per-product key applies.
            var resourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("Update.Entry;component/Colors/Colors.xaml", UriKind.RelativeOrAbsolute));
            MainColor = (((SolidColorBrush)resourceDictionary["ESMainColor_Normal"]).Color).ToString();
            BackColor = (((SolidColorBrush)resourceDictionary["ESWindowNormalBack_Normal"]).Color).ToString();
            switch (UpdateEntryParas.Type)
            {
                case UpdateType.TELBEZO:
                    // For TELBEZO the key suffix is normally the update name, but the name TELBEZO
                    // itself is replaced by Tag, or by an empty string when Tag is null; e.g. Tag
                    // "X" looks up ESMainColor_X here and later Icons/X.ico.
                    if(UpdateEntryParas.UpdateName=="TELBEZO")
                    {
                        _UpdateName = UpdateEntryParas.Tag??"";
                    }
                    // Only the main color key is tested; when it exists, the matching
                    // ESWindowNormalBack_ key must exist too, because the cast result is
                    // dereferenced.
                    if (resourceDictionary["ESMainColor_" + _UpdateName] != null)
                    {
                        MainColor = (((SolidColorBrush)resourceDictionary["ESMainColor_" + _UpdateName]).Color).ToString();
                        BackColor = (((SolidColorBrush)resourceDictionary["ESWindowNormalBack_" + _UpdateName]).Color).ToString();
                    }

                    if(UpdateEntryParas.UpdateName== "Idea")
                    {
                        ContentModel = new IdeaModel();
                    }
                    else
                    {
                        ContentModel = new TELBEZOModel();
                    }
                    break;
                case UpdateType.DrariniaConverter:
                    // Unlike the TELBEZO case there is no presence check, so both the ESMainColor_
                    // and ESWindowNormalBack_ keys for the update name must be in Colors.xaml.
                    MainColor = (((SolidColorBrush)resourceDictionary["ESMainColor_" + _UpdateName]).Color).ToString();
                    BackColor = (((SolidColorBrush)resourceDictionary["ESWindowNormalBack_" + _UpdateName]).Color).ToString();
                    ContentModel = new DrariniaConverterModel();
                    break;
                case UpdateType.SandGlass:
                    MainColor = (((SolidColorBrush)resourceDictionary["ESMainColor_" + _UpdateName]).Color).ToString();
                    BackColor = (((SolidColorBrush)resourceDictionary["ESWindowNormalBack_" + _UpdateName]).Color).ToString();
                    ContentModel = new SandGlassModel();
                    break;
                default:
                    break;
            }


            // Pack URI of the icon resource named after the update name, which may have been
            // replaced by Tag above; e.g. the name SandGlass gives Icons/SandGlass.ico.
            var iconPath = "pack://application:,,,/Update.Entry;component/Icons/" + _UpdateName + ".ico";
            IconPath = iconPath;
        }


        /// <summary>
        /// Ten steps of 500 ms each on a pool thread call percentAction with 10, 20 … 100, so the
        /// call takes about five seconds and then yields downPath unchanged. The callback runs on
        /// that pool thread, not on the UI thread.
        /// </summary>
        public async Task<string> DownFiles(Action<double> percentAction,string downPath)
        {
            return await Task.Run(() => {
                for (int i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(500);
                    percentAction(((i + 1) * 10));
                }
                return downPath;
            });
        }
    }
}
