/*
 * Wires event handlers to header checkboxes that WPF builds from a style or template in the Users
 * window's markup. WPF calls Connect as each connected element is created, passing a numeric id.
 * Ids 2 to 7 each get their own Loaded handler, while all six share one Click handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using Evtaren.G8Proxy.Server;
using Evtaren.ExceptionManager;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using GSEncyptionManager;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : Window, System.Windows.Markup.IStyleConnector
    {
        #region Style Connector Code

        /// <summary>
        /// Target is cast to GsCheckBox without a check, so an id paired with any other element
        /// type throws InvalidCastException.
        /// </summary>
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // Ids outside 2 to 7 match no case and leave target untouched.
            switch (connectionId)
            {
            // Id 2 gets HeaderCheckBox1_Loaded, and each later id raises the handler number by
            // one, so id 7 gets HeaderCheckBox6_Loaded.
            case 2:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox1_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            case 3:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox2_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            case 4:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox3_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            case 5:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox4_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            case 6:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox5_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            // Every case subscribes CheckBoxHeader_Click, which receives the clicked box as sender
            // to tell them apart.
            case 7:
                ((GsCheckBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.HeaderCheckBox6_Loaded);
                        ((GsCheckBox)(target)).Click += new
            System.Windows.RoutedEventHandler(this.CheckBoxHeader_Click);
                return;
            }
        }

        #endregion
    }
}
