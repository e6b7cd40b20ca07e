/*
 * A behavior for a Grid whose first child is a StackPanel of confirm and cancel buttons and whose
 * last child is a delete button. When IsShow becomes true, the Grid is shown with only the delete
 * button visible, and click handlers are wired so that delete swaps to the two confirm buttons and
 * either of those swaps back. When IsShow becomes false, the Grid is collapsed and those handlers
 * are removed. While IsEnabled is false, any change of IsShow collapses the Grid instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors
{
    public class SetBtnsVisibleBehavior: Behavior<Grid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set { SetValue(IsShowProperty, value); }
        }

        /// <summary>
        /// IsEnabled is read only when IsShow changes, so changing IsEnabled alone does not update
        /// the Grid.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SetBtnsVisibleBehavior), new PropertyMetadata(false));//是否允许点击删除


        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), typeof(SetBtnsVisibleBehavior), new PropertyMetadata(false, (S, E) =>
            {
                if (E.NewValue != null)
                {
                    SetBtnsVisibleBehavior _SetBtnsVisibleBehavior = S as SetBtnsVisibleBehavior;
                    if (_SetBtnsVisibleBehavior != null && _SetBtnsVisibleBehavior.AssociatedObject != null)
                    {
                        if (!_SetBtnsVisibleBehavior.IsEnabled)
                        {
                            _SetBtnsVisibleBehavior.AssociatedObject.Visibility = Visibility.Collapsed;
                            return;
                        }
                        // Children are found by position: if the first child is not a StackPanel
                        // or the last is not a Button, the as-casts give null and nothing further
                        // happens.
                        var myStackPanel = _SetBtnsVisibleBehavior.AssociatedObject.Children.Cast<FrameworkElement>().ToList().First() as StackPanel;
                        var delBtn = _SetBtnsVisibleBehavior.AssociatedObject.Children.Cast<FrameworkElement>().ToList().Last() as Button;

                        if (myStackPanel != null && delBtn != null)
                        {

                            IEnumerable<Button> Btns = myStackPanel.Children.Cast<Button>();
                            // The panel's first button is taken as confirm and its last as cancel;
                            // with a single button, both names refer to the same one.
                            var ensureBtn = Btns.First();
                            var cancelBtn = Btns.Last();

                            // The two handlers only swap which buttons are visible and run no
                            // delete logic themselves.
                            void ShowDeleteButton(object sender, RoutedEventArgs e)
                            {
                                ensureBtn.Visibility = cancelBtn.Visibility = Visibility.Collapsed;
                                delBtn.Visibility = Visibility.Visible;
                            }

                            void ShowConfirmButtons(object sender, RoutedEventArgs e)
                            {
                                delBtn.Visibility = Visibility.Collapsed;
                                ensureBtn.Visibility = cancelBtn.Visibility = Visibility.Visible;
                            }

                            if (bool.Parse(E.NewValue.ToString()))
                            {
                                _SetBtnsVisibleBehavior.AssociatedObject.Visibility = Visibility.Visible;
                                myStackPanel.Visibility = Visibility.Visible;

                                ensureBtn.Click += ShowDeleteButton;
                                cancelBtn.Click += ShowDeleteButton;
                                delBtn.Click += ShowConfirmButtons;

                                // The Grid starts in the delete state, with only delBtn visible.
                                ensureBtn.Visibility = cancelBtn.Visibility = Visibility.Collapsed;
                                delBtn.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                _SetBtnsVisibleBehavior.AssociatedObject.Visibility = Visibility.Collapsed;

                                ensureBtn.Click -= ShowDeleteButton;
                                cancelBtn.Click -= ShowDeleteButton;
                                delBtn.Click -= ShowConfirmButtons;
                            }
                        }

                    }
                }
            }));



    }
}
