/*
 * Extends TreeViewItem with string, int, bool and enum dependency properties carrying per-node
 * data, and with in-place editing of the header text. A class-level double-click handler checks
 * that the clicked text equals GsEditableValue, sets GsEditable, forces a layout pass, then
 * focuses and selects the TextBox named objTextBox reached from the item's first visual child.
 * Every double-click reaching the handler is marked handled, whether or not editing starts. The
 * string properties bind two-way by default with empty-string defaults; the flag, the index and
 * the object type take their type defaults.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    public class GsTreeViewItem : TreeViewItem
    {
        #region Dependency Properties
        /// <summary>
        /// Defaults to false; the double-click handler sets it to true before looking for the edit
        /// box.
        /// </summary>
        public bool GsEditable
        {
            get { return (bool)GetValue(Editable); }
            set { SetValue(Editable, value); }
        }

        /// <summary>
        /// Text the clicked TextBlock must match exactly for editing to start; with the empty
        /// default, an empty TextBlock also matches.
        /// </summary>
        public string GsEditableValue
        {
            get { return (string)GetValue(EditableValue); }
            set { SetValue(EditableValue, value); }
        }

        public string GsNameValue
        {
            get { return (string)GetValue(NameValue); }
            set { SetValue(NameValue, value); }
        }

        /// <summary>
        /// Plain int with default 0 and no two-way default, unlike the string properties.
        /// </summary>
        public int GsNodeIndex
        {
            get { return (int)GetValue(NodeIndex); }
            set { SetValue(NodeIndex, value); }
        }

        public string GsGroupIDs
        {
            get { return (string)GetValue(GroupIDs); }
            set { SetValue(GroupIDs, value); }
        }

        public string GsPreviousValue
        {
            get { return (string)GetValue(PreviousValue); }
            set { SetValue(PreviousValue, value); }
        }

        public string GsDMLIndicator
        {
            get { return (string)GetValue(DMLIndicator); }
            set { SetValue(DMLIndicator, value); }
        }

        /// <summary>
        /// Defaults to Group, the enum's first member, because the property is registered without
        /// metadata.
        /// </summary>
        public _ObjectType GsObjectType
        {
            get { return (_ObjectType)GetValue(ObjectType); }
            set { SetValue(ObjectType, value); }
        }

        public string GsCurrentID
        {
            get { return (string)GetValue(CurrentID); }
            set { SetValue(CurrentID, value); }
        }

        public string GsBEID
        {
            get { return (string)GetValue(BEID); }
            set { SetValue(BEID, value); }
        }

        /// <summary>
        /// These fields are assigned in the static constructor; a failure there leaves the later
        /// ones null.
        /// </summary>
        public static readonly DependencyProperty Editable;
        public static readonly DependencyProperty EditableValue;
        public static readonly DependencyProperty NameValue;
        public static readonly DependencyProperty GroupIDs;
        public static readonly DependencyProperty NodeIndex;
        public static readonly DependencyProperty PreviousValue;
        public static readonly DependencyProperty DMLIndicator;
        public static readonly DependencyProperty ObjectType;
        public static readonly DependencyProperty CurrentID;
        public static readonly DependencyProperty BEID;
        #endregion

        #region Constructor
        static GsTreeViewItem()
        {
            try
            {
                // handledEventsToo is true, so editing still starts when an inner element has
                // already handled the double-click.
                EventManager.RegisterClassHandler(typeof(GsTreeViewItem),
                                                   Control.MouseDoubleClickEvent,
                                                   new MouseButtonEventHandler(MouseDoubleClicked), true);

                // String properties get empty-string defaults and bind two-way by default, so
                // edits flow back to the source without an explicit two-way mode.
                EditableValue = DependencyProperty.Register("GsEditableValue",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));

                NameValue = DependencyProperty.Register("GsNameValue",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));

                // Bool and int properties use type defaults, false and 0, and bind one-way unless
                // a binding says otherwise.
                Editable = DependencyProperty.Register("GsEditable",
                                                               typeof(bool),
                                                               typeof(GsTreeViewItem));

                NodeIndex = DependencyProperty.Register("GsNodeIndex",
                                                               typeof(int),
                                                               typeof(GsTreeViewItem));
                GroupIDs = DependencyProperty.Register("GsGroupIDs",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));
                PreviousValue = DependencyProperty.Register("GsPreviousValue",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));

                DMLIndicator = DependencyProperty.Register("GsDMLIndicator",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));
                ObjectType = DependencyProperty.Register("GsObjectType",
                                                               typeof(_ObjectType),
                                                               typeof(GsTreeViewItem));

                CurrentID = DependencyProperty.Register("GsCurrentID",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));

                BEID = DependencyProperty.Register("GsBEID",
                                                               typeof(string),
                                                               typeof(GsTreeViewItem),
                                                               new FrameworkPropertyMetadata(string.Empty,
                                                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                             FrameworkPropertyMetadataOptions.Journal));
            }
            catch (Exception err)
            {
                // Errors are shown rather than rethrown, so the type loads even if some
                // registrations failed.
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region MouseDouble click event
        private static void MouseDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Editing starts only when the original source is a TextBlock whose text equals
                // GsEditableValue; a click anywhere else just ends as handled.
                if (e.OriginalSource is System.Windows.Controls.TextBlock && (e.OriginalSource as System.Windows.Controls.TextBlock).Text == ((GsTreeViewItem)sender).GsEditableValue)
                {
                    ((GsTreeViewItem)sender).GsEditable = true;
                    ((GsTreeViewItem)sender).UpdateLayout();

                    // UpdateLayout runs first so layout changes driven by GsEditable are applied
                    // before the edit box is searched and focused. GetChild throws when the item
                    // has no visual children yet, which lands in the catch.
                    UIElement objElement = VisualTreeHelper.GetChild(((GsTreeViewItem)sender), 0) as UIElement;
                    // The search only goes on when the first visual child is a StackPanel; any
                    // other template root leaves the text unfocused.
                    if (objElement != null && objElement is System.Windows.Controls.StackPanel)
                    {
                        // The TextBox is found by the name objTextBox and gets focus with all its
                        // text selected, ready to be overwritten.
                        Object objControl = (objElement as System.Windows.Controls.StackPanel).FindName("objTextBox");
                        if (objControl is System.Windows.Controls.TextBox)
                        {
                            (objControl as System.Windows.Controls.TextBox).Focus();
                            (objControl as System.Windows.Controls.TextBox).SelectAll();
                        }
                    }
                }

                // Marked handled even when editing did not start.
                e.Handled = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region ObjectType Enum
        /// <summary>
        /// Values for GsObjectType; Group, as member 0, is what items report when nothing was set.
        /// </summary>
        public enum _ObjectType
        {
            Group,
            Item
        }
        #endregion
    }
}
