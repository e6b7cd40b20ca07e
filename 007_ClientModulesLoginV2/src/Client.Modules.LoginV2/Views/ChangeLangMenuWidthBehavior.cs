/*
 * Sizes a language menu element from the number of FlagInfoVModel entries in a bound collection.
 * When Collections is assigned, the width is computed once and stored in LangWidth. It is computed
 * again on each later CollectionChanged of that collection. The LangWidth callback applies the
 * width to TargetElement and gives it a negative side margin, so the element grows to the left or
 * right of its slot depending on its name.
 */
using Client.MapModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Modules.LoginV2.Views
{
    public class ChangeLangMenuWidthBehavior : Behavior<ItemsControl>
    {
        public static readonly DependencyProperty CollectionsProperty =
         DependencyProperty.Register("Collections", typeof(ObservableCollection<FlagInfoVModel>), typeof(ChangeLangMenuWidthBehavior), new PropertyMetadata(null, (sender, e) =>
         {
             if (e.NewValue != null)
             {
                 ChangeLangMenuWidthBehavior collection = sender as ChangeLangMenuWidthBehavior;
                 if (collection.Collections != null)
                 {
                     // Recomputes with the same rule as the initial calculation below, reading the
                     // count at the time of each change.
                     collection.Collections.CollectionChanged += (S, E) =>
                     {
                         var width = 360;
                         #region
                         if (collection.Collections.Count >= 6)
                         {
                             //收藏夹语言数目大于等于 6时，时间图需要的宽度是360
                             width = 360;
                         }
                         else if (collection.Collections.Count >= 2)
                         {
                             //收藏夹语言数目大于等于2 && 小于6时
                             width -= (6 - collection.Collections.Count) * 30;
                         }
                         else
                         {
                             //这说明出现问题了，收藏夹里面的语言 最小值 大于等于 2
                             width = 0;
                         }
                         #endregion
                         collection.LangWidth = width;
                     };
                     // Initial width for the collection as it is when assigned, so the menu is
                     // sized before any change event fires.
                     var width1 = 360;
                     #region
                     // Width rule: 6 or more entries give 360, and 2 to 5 entries lose 30 for each
                     // entry missing below 6, so 4 entries give 360 - 2*30 = 300. Fewer than 2
                     // entries give 0.
                     if (collection.Collections.Count >= 6)
                     {
                         //收藏夹语言数目大于等于 6时，时间图需要的宽度是360
                         width1 = 360;
                     }
                     else if (collection.Collections.Count >= 2)
                     {
                         //收藏夹语言数目大于等于2 && 小于6时
                         width1 -= (6 - collection.Collections.Count) * 30;
                     }
                     else
                     {
                         //这说明出现问题了，收藏夹里面的语言 最小值 大于等于 2
                         width1 = 0;
                     }
                     #endregion
                     collection.LangWidth = width1;
                 }
             }
         }));

        public static readonly DependencyProperty LangWidthProperty =
     DependencyProperty.Register("LangWidth", typeof(double), typeof(ChangeLangMenuWidthBehavior), new PropertyMetadata(0.0, (sender, e) =>
     {
         if (e.OldValue != e.NewValue)
         {
             ChangeLangMenuWidthBehavior ChangeWidth = sender as ChangeLangMenuWidthBehavior;
             if (ChangeWidth.TargetElement != null)
             {
                 ChangeWidth.TargetElement.Width = double.Parse(e.NewValue.ToString());
                 // Any name containing "right", in any letter case, selects the right-hand layout.
                 // Top and bottom margins stay 28, and the side margin is minus (width - 140), so
                 // width 300 gives -160 and the element extends 160 past that side.
                 if (ChangeWidth.TargetElement.Name.ToLower().Contains("right"))
                 {
                     ChangeWidth.TargetElement.Margin = new Thickness(0, 28, -(ChangeWidth.TargetElement.Width - 140), 28);
                 }
                 else
                 {
                     // Other names extend to the left instead. At width 140 the side margin is 0,
                     // and at width 0 it becomes +140.
                     ChangeWidth.TargetElement.Margin = new Thickness(-(ChangeWidth.TargetElement.Width - 140), 28, 0, 28);
                 }
             }
         }
     }));

        /// <summary>
        /// Element whose Width and Margin the LangWidth callback sets. It has no callback, so if it
        /// is assigned after LangWidth it stays unsized until LangWidth changes again.
        /// </summary>
        public static readonly DependencyProperty TargetElementProperty =
     DependencyProperty.Register("TargetElement", typeof(FrameworkElement), typeof(ChangeLangMenuWidthBehavior), new PropertyMetadata((PropertyChangedCallback)null));

        public ObservableCollection<FlagInfoVModel> Collections
        {
            get
            {
                return (ObservableCollection<FlagInfoVModel>)base.GetValue(CollectionsProperty);
            }
            set
            {
                base.SetValue(CollectionsProperty, value);
            }
        }
        public double LangWidth
        {
            get
            {
                return (double)base.GetValue(LangWidthProperty);
            }
            set
            {
                base.SetValue(LangWidthProperty, value);
            }
        }
        public FrameworkElement TargetElement
        {
            get
            {
                return (FrameworkElement)base.GetValue(TargetElementProperty);
            }
            set
            {
                base.SetValue(TargetElementProperty, value);
            }
        }
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
