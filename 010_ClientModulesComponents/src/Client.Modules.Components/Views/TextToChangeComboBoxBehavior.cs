/*
 * Keeps a TextBox in step with an editable ComboBox of LocalEventModel entries: choosing an entry
 * writes its Info into the box and moves the caret to the end. Opening the drop-down clears a
 * selection whose Info no longer matches the box text, so picking that same entry again raises
 * SelectionChanged. Handlers are wired on attach and removed on detach.
 */
using Client.EntityModels.Login;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 解决editable的combox 和 textbox联动问题
    /// </summary>
    public class TextToChangeComboBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty ComboBoxProperty = DependencyProperty.Register("ComboBox", typeof(ComboBox), typeof(TextToChangeComboBoxBehavior), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();
            // The ComboBox must already be set when the behavior attaches; a value assigned later
            // gets no handlers.
            if (this.ComboBox!=null)
            {
                this.ComboBox.SelectionChanged += this.ComboBox_SelectionChanged;
                this.ComboBox.DropDownOpened += this.ComboBox_DropDownOpened;

            }
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Example: entry "alice" is selected, the user edits the box to "alic" and opens the
            // list; the selection is cleared, so reselecting "alice" restores the text.
            if (this.ComboBox.SelectedItem!=null && base.AssociatedObject.Text != (this.ComboBox.SelectedItem as LocalEventModel).Info)
            {
                this.ComboBox.SelectedItem = null;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection in the drop-down handler raises this event with a null item,
            // which is skipped here.
            if (this.ComboBox.SelectedItem==null)
            {
                return;
            }
            base.AssociatedObject.Focus();
            base.AssociatedObject.Text = (this.ComboBox.SelectedItem as LocalEventModel).Info;
            base.AssociatedObject.SelectionStart = base.AssociatedObject.Text.Length;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (this.ComboBox != null)
            {
                this.ComboBox.SelectionChanged -= this.ComboBox_SelectionChanged;
                this.ComboBox.DropDownOpened -= this.ComboBox_DropDownOpened;

            }
        }
        public ComboBox ComboBox
        {
            get { return (ComboBox)GetValue(ComboBoxProperty); }
            set { SetValue(ComboBoxProperty, value); }
        }
    }
}
