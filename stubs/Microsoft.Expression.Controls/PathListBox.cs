// Stand-in for the Blend SDK's PathListBox and LayoutPath (Microsoft.Expression.Controls): a ListBox carrying the paths its items follow.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Expression.Controls
{
    public class LayoutPath : Freezable
    {
        public static readonly DependencyProperty SourceElementProperty =
            DependencyProperty.Register("SourceElement", typeof(FrameworkElement), typeof(LayoutPath), new PropertyMetadata(null));

        public FrameworkElement SourceElement
        {
            get { return (FrameworkElement)GetValue(SourceElementProperty); }
            set { SetValue(SourceElementProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new LayoutPath();
        }
    }

    public sealed class LayoutPathCollection : FreezableCollection<LayoutPath>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new LayoutPathCollection();
        }
    }

    /// <summary>
    /// In this stub a plain ListBox: items are not arranged along LayoutPaths, unlike the Blend SDK
    /// control, which places them along the paths' source elements.
    /// </summary>
    public class PathListBox : ListBox
    {
        public static readonly DependencyProperty LayoutPathsProperty =
            DependencyProperty.Register("LayoutPaths", typeof(LayoutPathCollection), typeof(PathListBox), new PropertyMetadata(null));

        public PathListBox()
        {
            SetValue(LayoutPathsProperty, new LayoutPathCollection());
        }

        public LayoutPathCollection LayoutPaths => (LayoutPathCollection)GetValue(LayoutPathsProperty);
    }
}
