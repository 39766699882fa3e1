/*
 * Wires a header check box into the policy grid by choosing its Loaded handler from the header
 * number. Every accepted box also gets the same click handler.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using GSEncyptionManager;
using System.Windows.Forms;
using System.Resources;
using Evtaren.G8Proxy.Server.Lib;
using Evtaren.UserControls;

using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Forms.Application;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for DataAccessPolicy.xaml
    /// </summary>
    public partial class DataAccessPolicy
    {
        /// <summary>
        /// Only header numbers 1 through 5 are wired. Calling it twice for one box subscribes both
        /// handlers again.
        /// </summary>
        private void AttachHeaderCheckBox(int headerNumber, Evtaren.UserControls.GsCheckBox headerCheckBox)
        {
            switch (headerNumber)
            {
                case 1:
                    headerCheckBox.Loaded += HeaderCheckBox1_Loaded;
                    break;
                case 2:
                    headerCheckBox.Loaded += HeaderCheckBox2_Loaded;
                    break;
                case 3:
                    headerCheckBox.Loaded += HeaderCheckBox3_Loaded;
                    break;
                case 4:
                    headerCheckBox.Loaded += HeaderCheckBox4_Loaded;
                    break;
                case 5:
                    headerCheckBox.Loaded += HeaderCheckBox5_Loaded;
                    break;
                // Any other number returns before the click handler is attached, so that box gets
                // no events from here.
                default:
                    return;
            }
            // All five header boxes share this one click handler.
            headerCheckBox.Click += CheckBoxHeader_Click;
        }
    }
}
