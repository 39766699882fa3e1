/*
 * Builds the whole user-maintenance window in code and connects it to the class's event handlers.
 * InitializeComponent first binds the static routed commands to handlers through CommandBindings.
 * It then creates every control, assigning each to its field as it goes. Small factories attach
 * the same handlers to every control of a kind, so tab items, data grids, lookup boxes and pagers
 * share handlers, and those handlers must tell their controls apart by sender. Layout helpers
 * stack controls into Auto rows in argument order. The finished four-row grid becomes the window's
 * Content.
 */
using Evtaren.UserControls;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;

namespace BrabeRix
{
    public partial class Users : Window
    {
        /// <summary>
        /// Each command is handled by this window's own CommandBindings. Only LOVCommand has a
        /// CanExecute handler, so the others are always enabled wherever they are routed.
        /// </summary>
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("Close", typeof(Users));
        public static readonly RoutedCommand NewCommand = new RoutedCommand("New", typeof(Users));
        /// <summary>
        /// EditCommand and btnSave's Click both reach BtnEdit_Click, and NewCommand and
        /// DeleteCommand likewise share handlers with their buttons. Such a handler receives a
        /// plain RoutedEventArgs from a click and an ExecutedRoutedEventArgs from a command, so it
        /// cannot assume either one.
        /// </summary>
        public static readonly RoutedCommand EditCommand = new RoutedCommand("Edit", typeof(Users));
        public static readonly RoutedCommand DeleteCommand = new RoutedCommand("Delete", typeof(Users));
        public static readonly RoutedCommand FirstRecordCommand = new RoutedCommand("FirstRecord", typeof(Users));
        public static readonly RoutedCommand PreviousRecordCommand = new RoutedCommand("PreviousRecord", typeof(Users));
        public static readonly RoutedCommand NextRecordCommand = new RoutedCommand("NextRecord", typeof(Users));
        public static readonly RoutedCommand LastRecordCommand = new RoutedCommand("LastRecord", typeof(Users));
        public static readonly RoutedCommand LOVCommand = new RoutedCommand("LOV", typeof(Users));
        public static readonly RoutedCommand AuditTrialCommand = new RoutedCommand("AuditTrial", typeof(Users));

        /// <summary>
        /// This always refers to this same window. InitializeComponent assigns it before any
        /// handler is attached.
        /// </summary>
        internal Users windowUsers;
        internal Grid LayoutRoot;

        /// <summary>
        /// Holds five tabs in this order: user group, AAP, BU, customer and warehouse. It sits in
        /// root row 2, below tabUsers.
        /// </summary>
        internal TabControl tabUserGroups;
        internal TabItem tabitemUserGroup;
        internal Grid grdUserGroup;
        internal DataGrid datagridUserGroup;
        internal StackPanel stkpnlUserGroup;
        /// <summary>
        /// The suffix 1, 2 or 3, or no suffix, marks which of the four pagers a button belongs to.
        /// The shared pager handlers can only tell them apart through these fields.
        /// </summary>
        internal GsButton btnFirst1;
        internal GsButton btnPrevious1;
        internal TextBox txtPageNo1;
        internal GsButton btnNext1;
        internal GsButton btnLast1;

        internal TabItem tabitemAAP;
        internal DataGrid datagridAAP;

        internal TabItem tabitemBU;
        internal DataGrid datagridBUAP;
        /// <summary>
        /// Gets only the focus handler, with no lookup and no text tracking. It is stacked directly
        /// above txtApplicationBU in the BU tab.
        /// </summary>
        internal GsTextBox txtAppName;
        internal GsTextBox txtApplicationBU;
        internal Label lblApplication_Copy;
        internal Label lblApplication_Copy3;
        /// <summary>
        /// Wired for lookup and focus-leave but not TextChanged, so typing here does not trigger
        /// the row updates that txtApplicationBU does.
        /// </summary>
        internal GsTextBox txtDefaultBU;

        internal TabItem tabitemCus;
        internal DataGrid datagridCustomer;
        /// <summary>
        /// Differs from txtAppName only by letter case. The two are separate boxes, one on the
        /// customer tab and one on the BU tab.
        /// </summary>
        internal GsTextBox txtAppname;
        internal GsTextBox txtApplication;
        internal Label lblApplication;
        internal GsTextBox txtBUName;
        internal GsTextBox txtBU;
        internal Label lblBU;
        /// <summary>
        /// This pager sits between the business unit fields and txtDefaultCustomer, because
        /// ArrangeInRows stacks in argument order.
        /// </summary>
        internal StackPanel stkpnlCustomer;
        internal GsButton btnFirst2;
        internal GsButton btnPrevious2;
        internal TextBox txtPageNo2;
        internal GsButton btnNext2;
        internal GsButton btnLast2;
        internal GsTextBox txtDefaultCustomer;
        internal Label lblApplication_Copy1;

        internal TabItem tabitemWar;
        internal DataGrid datagridWarehouse;
        /// <summary>
        /// The warehouse tab repeats the customer tab's layout and wiring field for field, with its
        /// own pager.
        /// </summary>
        internal GsTextBox txtWarAppname;
        internal GsTextBox txtWarApplication;
        internal Label lblWarApplication;
        internal GsTextBox txtWarBUName;
        internal GsTextBox txtWarBU;
        internal Label lblWarBU;
        internal StackPanel stkpnlWarehouse;
        internal GsButton btnFirst3;
        internal GsButton btnPrevious3;
        internal TextBox txtPageNo3;
        internal GsButton btnNext3;
        internal GsButton btnLast3;
        internal GsTextBox txtDefaultWarehouse;
        internal Label lblApplication_Copy2;

        /// <summary>
        /// Holds the detail tab and the summary tab. It sits in root row 1, above the assignment
        /// tabs.
        /// </summary>
        internal TabControl tabUsers;
        internal TabItem tabitemUsers;
        internal Grid grdUsers;
        /// <summary>
        /// Bound to "userId". It is the only detail box that also gets a LostFocus handler, which
        /// runs after the PreviewLostKeyboardFocus handler has let focus leave.
        /// </summary>
        internal GsTextBox txtID;
        internal GsTextBox txtUserNameDetail;
        /// <summary>
        /// Not bound, because PasswordBox.Password is not a dependency property. It only gets the
        /// shared focus handler.
        /// </summary>
        internal PasswordBox passwordUsers;
        internal GsTextBox txtAddress;
        internal GsTextBox txtCity;
        internal GsTextBox txtDepartment;
        internal GsTextBox txtDesignation;
        internal GsTextBox txtMobile;
        internal GsTextBox txtEmail;
        internal Label lblID;
        internal Label lblName;
        internal Label lblAddress;
        internal Label lblGender;
        internal Label lblCity;
        internal Label lblMobile;
        internal Label lblDepartment;
        internal Label lblEmail_Copy;
        internal Label lblDesignation;
        internal Label lblDateofBirth;
        internal Label lblLanguage;
        internal Label lblColorTheme;
        internal Label lblPassword;
        /// <summary>
        /// Gets the same focus and focus-leave handlers as the lookup boxes, but no double-click
        /// lookup.
        /// </summary>
        internal GsDatePicker DTP;
        internal GsTextBox txtPhone;
        internal Label lblPhone;
        /// <summary>
        /// All four check boxes share CheckBox1_Click, so the handler must branch on the sender.
        /// </summary>
        internal GsCheckBox chkbxBOAppsRequired;
        internal GsCheckBox chkCustomerRestricted;
        internal GsCheckBox chkWarehouseRestricted;
        internal GsTextBox txtDefaultWar;
        internal GsTextBox txtDefaultCus;
        internal Label lblMobile_Copy;
        internal Label lblDefaultCustomer;
        internal Label lblDefaultApp;
        internal Label lblDashboard;
        internal GsTextBox txtGender;
        internal GsTextBox txtDefaultDashBoard;
        internal GsTextBox txtDefaultApplication;
        internal GsTextBox txtLanguage;
        internal GsTextBox txtColorThemes;
        internal GsCheckBox chkbxAccountStatus;
        internal Label lblManager;
        internal GsTextBox txtManager;
        internal Label lblColorTheme_Copy;
        internal Label lblColorTheme_Copy1;
        internal GsTextBox txtPhone_Copy;
        internal GsTextBox txtPhone_Copy1;
        internal GsButton btnAttach;
        internal Image imgAttachement;
        /// <summary>
        /// This image is Children[1] of btnAttach's content grid. Both images fill the same cell,
        /// so this one is drawn over imgAttachement. Reordering those children would change which
        /// image the handlers toggle.
        /// </summary>
        internal Image imgAttachement_Copy;

        internal TabItem tabitemSummary;
        /// <summary>
        /// IsSynchronizedWithCurrentItem is set, so selecting a row moves the current item of its
        /// view. Detail boxes bound by column path to that same view follow that current item.
        /// </summary>
        internal DataGrid datagridUser;

        internal Grid grdHome;
        internal TextBlock txtbHome;
        internal Button btnHome;
        internal Image imgHome;
        internal Grid grdNew;
        internal TextBlock txtbNew;
        internal Button btnNew;
        internal Image imgInsert;
        internal Grid grdDelete;
        internal TextBlock txtbDelete;
        internal Button btnDelete;
        internal Image imgDelete;
        /// <summary>
        /// Its Click goes to BtnEdit_Click, the same handler as EditCommand.
        /// </summary>
        internal Grid grdSave;
        internal TextBlock txtbSave;
        internal Button btnSave;
        internal Image imgSave;
        internal Grid grdSearch;
        internal TextBlock txtbSearch;
        internal Button btnSearch;
        internal Image imgSearch;
        /// <summary>
        /// btnLOV's content grid stacks imgLOVDesc and then imgLOV in one cell, so imgLOV is drawn
        /// on top.
        /// </summary>
        internal Grid grdLOV;
        internal TextBlock txtbLOV;
        internal Button btnLOV;
        internal Image imgLOVDesc;
        internal Image imgLOV;
        internal Grid grdExport;
        internal TextBlock txtbExportToExcel;
        internal Button btnExportToExcel;
        internal Image imgExportToExcel;

        /// <summary>
        /// Shares footer row 3 with stkpnlUsers.
        /// </summary>
        internal Label lblVersion;
        internal StackPanel stkpnlUsers;
        internal GsButton btnFirst;
        internal GsButton btnPrevious;
        internal TextBox txtPageNo;
        internal GsButton btnNext;
        internal GsButton btnLast;

        /// <summary>
        /// The root grid has four rows: toolbar (Auto), user detail tabs (star), assignment tabs
        /// (star), and footer (Auto). The two star rows split the leftover height evenly. The
        /// version label and the main pager share footer row 3. The pager stays right-aligned so
        /// the two don't visibly collide.
        /// </summary>
        private void InitializeComponent()
        {
            windowUsers = this;
            windowUsers.Tag = "Users";
            windowUsers.KeyUp += Window_KeyUp;
            windowUsers.StateChanged += Window_StateChanged;
            windowUsers.Loaded += WindowSecurity_Loaded;
            windowUsers.Closing += WindowSecurity_Closing;
            windowUsers.Closed += WindowSecurity_Closed;

            CommandBindings.Add(new CommandBinding(CloseCommand, BtnClose_Click));
            CommandBindings.Add(new CommandBinding(NewCommand, BtnNew_Click));
            CommandBindings.Add(new CommandBinding(EditCommand, BtnEdit_Click));
            CommandBindings.Add(new CommandBinding(DeleteCommand, BtnDelete_Click));
            CommandBindings.Add(new CommandBinding(FirstRecordCommand, BtnFirstRecord_Click));
            CommandBindings.Add(new CommandBinding(PreviousRecordCommand, BtnPreviousRecord_Click));
            CommandBindings.Add(new CommandBinding(NextRecordCommand, BtnNextRecord_Click));
            CommandBindings.Add(new CommandBinding(LastRecordCommand, BtnLastRecord_Click));
            CommandBindings.Add(new CommandBinding(LOVCommand, BtnLOV_Click, CommandBinding_CanExecute));
            CommandBindings.Add(new CommandBinding(AuditTrialCommand, BtnAuditTrial_Click));

            LayoutRoot = new Grid();
            LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            LayoutRoot.RowDefinitions.Add(new RowDefinition());
            LayoutRoot.RowDefinitions.Add(new RowDefinition());
            LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // User group tabs
            tabUserGroups = new TabControl();

            tabitemUserGroup = CreateTabItem();
            grdUserGroup = new Grid();
            datagridUserGroup = CreateDataGrid();
            stkpnlUserGroup = new StackPanel { Orientation = Orientation.Horizontal };
            btnFirst1 = new GsButton();
            btnPrevious1 = new GsButton();
            txtPageNo1 = new TextBox();
            btnNext1 = new GsButton();
            btnLast1 = new GsButton();
            ComposePager(stkpnlUserGroup, btnFirst1, btnPrevious1, txtPageNo1, btnNext1, btnLast1);
            ArrangeInRows(grdUserGroup, datagridUserGroup, stkpnlUserGroup);
            tabitemUserGroup.Content = grdUserGroup;

            tabitemAAP = CreateTabItem();
            datagridAAP = CreateDataGrid();
            tabitemAAP.Content = datagridAAP;

            tabitemBU = CreateTabItem();
            datagridBUAP = CreateDataGrid();
            txtAppName = new GsTextBox();
            txtAppName.GotFocus += TextBox_GotFocus;
            txtApplicationBU = new GsTextBox { Tag = "Applications" };
            WireLookup(txtApplicationBU, true);
            lblApplication_Copy = new Label();
            lblApplication_Copy3 = new Label();
            txtDefaultBU = new GsTextBox { GsDBConnection = true };
            WireLookup(txtDefaultBU, false);
            tabitemBU.Content = ArrangeInRows(new Grid(), datagridBUAP, txtAppName, txtApplicationBU, lblApplication_Copy, lblApplication_Copy3, txtDefaultBU);

            tabitemCus = CreateTabItem();
            datagridCustomer = CreateDataGrid();
            txtAppname = new GsTextBox();
            txtAppname.GotFocus += TextBox_GotFocus;
            txtApplication = new GsTextBox { Tag = "Applications" };
            WireLookup(txtApplication, true);
            lblApplication = new Label();
            txtBUName = new GsTextBox();
            txtBUName.GotFocus += TextBox_GotFocus;
            txtBU = new GsTextBox { Tag = "BusinessUnits" };
            WireLookup(txtBU, true);
            lblBU = new Label();
            stkpnlCustomer = new StackPanel { Orientation = Orientation.Horizontal };
            btnFirst2 = new GsButton();
            btnPrevious2 = new GsButton();
            txtPageNo2 = new TextBox();
            btnNext2 = new GsButton();
            btnLast2 = new GsButton();
            ComposePager(stkpnlCustomer, btnFirst2, btnPrevious2, txtPageNo2, btnNext2, btnLast2);
            txtDefaultCustomer = new GsTextBox { GsDBConnection = true };
            WireLookup(txtDefaultCustomer, false);
            lblApplication_Copy1 = new Label();
            tabitemCus.Content = ArrangeInRows(new Grid(), datagridCustomer, txtAppname, txtApplication, lblApplication, txtBUName, txtBU, lblBU, stkpnlCustomer, txtDefaultCustomer, lblApplication_Copy1);

            tabitemWar = CreateTabItem();
            datagridWarehouse = CreateDataGrid();
            txtWarAppname = new GsTextBox();
            txtWarAppname.GotFocus += TextBox_GotFocus;
            txtWarApplication = new GsTextBox { Tag = "Applications" };
            WireLookup(txtWarApplication, true);
            lblWarApplication = new Label();
            txtWarBUName = new GsTextBox();
            txtWarBUName.GotFocus += TextBox_GotFocus;
            txtWarBU = new GsTextBox { Tag = "BusinessUnits" };
            WireLookup(txtWarBU, true);
            lblWarBU = new Label();
            stkpnlWarehouse = new StackPanel { Orientation = Orientation.Horizontal };
            btnFirst3 = new GsButton();
            btnPrevious3 = new GsButton();
            txtPageNo3 = new TextBox();
            btnNext3 = new GsButton();
            btnLast3 = new GsButton();
            ComposePager(stkpnlWarehouse, btnFirst3, btnPrevious3, txtPageNo3, btnNext3, btnLast3);
            txtDefaultWarehouse = new GsTextBox { GsDBConnection = true };
            WireLookup(txtDefaultWarehouse, false);
            lblApplication_Copy2 = new Label();
            tabitemWar.Content = ArrangeInRows(new Grid(), datagridWarehouse, txtWarAppname, txtWarApplication, lblWarApplication, txtWarBUName, txtWarBU, lblWarBU, stkpnlWarehouse, txtDefaultWarehouse, lblApplication_Copy2);

            tabUserGroups.Items.Add(tabitemUserGroup);
            tabUserGroups.Items.Add(tabitemAAP);
            tabUserGroups.Items.Add(tabitemBU);
            tabUserGroups.Items.Add(tabitemCus);
            tabUserGroups.Items.Add(tabitemWar);

            // User detail tabs
            tabUsers = new TabControl();

            tabitemUsers = CreateTabItem();
            grdUsers = new Grid();
            grdUsers.GotFocus += Grid_GotFocus;

            txtID = new GsTextBox();
            txtID.GotFocus += TextBox_GotFocus;
            txtID.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            txtID.LostFocus += TxtID_LostFocus;
            txtUserNameDetail = CreatePlainTextBox();
            passwordUsers = new PasswordBox();
            passwordUsers.GotFocus += TextBox_GotFocus;
            txtAddress = CreatePlainTextBox();
            txtCity = CreatePlainTextBox();
            txtDepartment = CreatePlainTextBox();
            txtDesignation = CreatePlainTextBox();
            txtMobile = CreatePlainTextBox();
            txtEmail = CreatePlainTextBox();
            lblID = new Label();
            lblName = new Label();
            lblAddress = new Label();
            lblGender = new Label();
            lblCity = new Label();
            lblMobile = new Label();
            lblDepartment = new Label();
            lblEmail_Copy = new Label();
            lblDesignation = new Label();
            lblDateofBirth = new Label();
            lblLanguage = new Label();
            lblColorTheme = new Label();
            lblPassword = new Label();
            DTP = new GsDatePicker();
            DTP.GotFocus += TextBox_GotFocus;
            DTP.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            txtPhone = CreatePlainTextBox();
            lblPhone = new Label();
            chkbxBOAppsRequired = new GsCheckBox();
            chkbxBOAppsRequired.Click += CheckBox1_Click;
            chkCustomerRestricted = new GsCheckBox();
            chkCustomerRestricted.Click += CheckBox1_Click;
            chkWarehouseRestricted = new GsCheckBox();
            chkWarehouseRestricted.Click += CheckBox1_Click;
            txtDefaultWar = new GsTextBox();
            txtDefaultWar.GotFocus += TextBox_GotFocus;
            txtDefaultWar.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            txtDefaultCus = new GsTextBox();
            txtDefaultCus.GotFocus += TextBox_GotFocus;
            txtDefaultCus.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            lblMobile_Copy = new Label();
            lblDefaultCustomer = new Label();
            lblDefaultApp = new Label();
            lblDashboard = new Label();
            txtGender = new GsTextBox { GsDBConnection = true };
            WireLookup(txtGender, false);
            txtDefaultDashBoard = new GsTextBox { GsDBConnection = true };
            WireLookup(txtDefaultDashBoard, false);
            txtDefaultApplication = new GsTextBox();
            WireLookup(txtDefaultApplication, false);
            txtLanguage = new GsTextBox { GsDBConnection = true };
            WireLookup(txtLanguage, false);
            txtColorThemes = new GsTextBox { GsDBConnection = true };
            WireLookup(txtColorThemes, false);
            chkbxAccountStatus = new GsCheckBox();
            chkbxAccountStatus.Click += CheckBox1_Click;
            lblManager = new Label();
            txtManager = new GsTextBox { GsDBConnection = true };
            WireLookup(txtManager, false);
            lblColorTheme_Copy = new Label();
            lblColorTheme_Copy1 = new Label();
            txtPhone_Copy = CreatePlainTextBox();
            txtPhone_Copy1 = CreatePlainTextBox();
            btnAttach = new GsButton();
            btnAttach.Click += BtnAttach_Click;
            imgAttachement = new Image();
            imgAttachement_Copy = new Image();
            // The handlers show and hide the "attached" mark as Children[1] of the button's Grid.
            btnAttach.Content = new Grid { Children = { imgAttachement, imgAttachement_Copy } };
            BindColumn(txtID, "userId");
            BindColumn(txtUserNameDetail, "userName");
            BindColumn(txtAddress, "address");
            BindColumn(txtDesignation, "designation");
            BindColumn(txtMobile, "mobile");
            BindColumn(txtEmail, "email");
            BindColumn(txtManager, "manager");
            BindColumn(txtLanguage, "language");
            BindColumn(txtGender, "gender");
            BindColumn(txtColorThemes, "colorSchema");
            BindColumn(txtDefaultDashBoard, "defaultDashboard");
            BindColumn(txtDefaultApplication, "defaultApplication");

            ArrangeInRows(grdUsers,
                txtID, txtUserNameDetail, passwordUsers, txtAddress, txtCity, txtDepartment, txtDesignation, txtMobile, txtEmail,
                lblID, lblName, lblAddress, lblGender, lblCity, lblMobile, lblDepartment, lblEmail_Copy, lblDesignation,
                lblDateofBirth, lblLanguage, lblColorTheme, lblPassword, DTP, txtPhone, lblPhone,
                chkbxBOAppsRequired, chkCustomerRestricted, chkWarehouseRestricted, txtDefaultWar, txtDefaultCus,
                lblMobile_Copy, lblDefaultCustomer, lblDefaultApp, lblDashboard, txtGender, txtDefaultDashBoard,
                txtDefaultApplication, txtLanguage, txtColorThemes, chkbxAccountStatus, lblManager, txtManager,
                lblColorTheme_Copy, lblColorTheme_Copy1, txtPhone_Copy, txtPhone_Copy1, btnAttach);
            tabitemUsers.Content = grdUsers;

            tabitemSummary = CreateTabItem();
            datagridUser = CreateDataGrid();
            datagridUser.IsSynchronizedWithCurrentItem = true;
            datagridUser.MouseLeftButtonUp += DatagridUser_MouseLeftButtonUp;
            tabitemSummary.Content = datagridUser;

            tabUsers.Items.Add(tabitemUsers);
            tabUsers.Items.Add(tabitemSummary);

            // Toolbar
            grdHome = new Grid();
            txtbHome = new TextBlock();
            imgHome = new Image();
            btnHome = new Button { Content = imgHome };
            ComposeToolbarItem(grdHome, txtbHome, btnHome);

            grdNew = new Grid();
            txtbNew = new TextBlock();
            imgInsert = new Image();
            btnNew = new Button { Content = imgInsert };
            btnNew.Click += BtnNew_Click;
            ComposeToolbarItem(grdNew, txtbNew, btnNew);

            grdDelete = new Grid();
            txtbDelete = new TextBlock();
            imgDelete = new Image();
            btnDelete = new Button { Content = imgDelete };
            btnDelete.Click += BtnDelete_Click;
            ComposeToolbarItem(grdDelete, txtbDelete, btnDelete);

            grdSave = new Grid();
            txtbSave = new TextBlock();
            imgSave = new Image();
            btnSave = new Button { Content = imgSave };
            btnSave.Click += BtnEdit_Click;
            ComposeToolbarItem(grdSave, txtbSave, btnSave);

            grdSearch = new Grid();
            txtbSearch = new TextBlock();
            imgSearch = new Image();
            btnSearch = new Button { Content = imgSearch };
            btnSearch.Click += BtnFind_Click;
            ComposeToolbarItem(grdSearch, txtbSearch, btnSearch);

            grdLOV = new Grid();
            txtbLOV = new TextBlock();
            imgLOVDesc = new Image();
            imgLOV = new Image();
            Grid lovImages = new Grid();
            lovImages.Children.Add(imgLOVDesc);
            lovImages.Children.Add(imgLOV);
            btnLOV = new Button { Content = lovImages };
            btnLOV.Click += BtnLOV_Click;
            ComposeToolbarItem(grdLOV, txtbLOV, btnLOV);

            grdExport = new Grid();
            txtbExportToExcel = new TextBlock();
            imgExportToExcel = new Image();
            btnExportToExcel = new Button { Content = imgExportToExcel };
            btnExportToExcel.Click += BtnExportToExcel_Click;
            ComposeToolbarItem(grdExport, txtbExportToExcel, btnExportToExcel);

            StackPanel toolbar = new StackPanel { Orientation = Orientation.Horizontal };
            toolbar.Children.Add(grdHome);
            toolbar.Children.Add(grdNew);
            toolbar.Children.Add(grdDelete);
            toolbar.Children.Add(grdSave);
            toolbar.Children.Add(grdSearch);
            toolbar.Children.Add(grdLOV);
            toolbar.Children.Add(grdExport);

            // Footer
            lblVersion = new Label();
            stkpnlUsers = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            btnFirst = new GsButton();
            btnPrevious = new GsButton();
            txtPageNo = new TextBox();
            btnNext = new GsButton();
            btnLast = new GsButton();
            ComposePager(stkpnlUsers, btnFirst, btnPrevious, txtPageNo, btnNext, btnLast);

            Grid.SetRow(tabUserGroups, 2);
            Grid.SetRow(tabUsers, 1);
            Grid.SetRow(toolbar, 0);
            Grid.SetRow(lblVersion, 3);
            Grid.SetRow(stkpnlUsers, 3);
            LayoutRoot.Children.Add(tabUserGroups);
            LayoutRoot.Children.Add(tabUsers);
            LayoutRoot.Children.Add(toolbar);
            LayoutRoot.Children.Add(lblVersion);
            LayoutRoot.Children.Add(stkpnlUsers);

            Content = LayoutRoot;
        }

        /// <summary>
        /// Every tab item from both tab controls shares these two preview handlers. The handlers
        /// have to work out which tab is involved from the sender.
        /// </summary>
        private TabItem CreateTabItem()
        {
            TabItem tabItem = new TabItem();
            // Preview events tunnel before the tab item acts on focus or a click. A handler that
            // sets Handled can therefore stop the tab switch.
            tabItem.PreviewGotKeyboardFocus += Tabitem_PreviewGotKeyboardFocus;
            tabItem.PreviewMouseDown += Tabitem_PreviewMouseDown;
            return tabItem;
        }

        /// <summary>
        /// All six grids share one set of handlers. Any grid-specific behaviour must branch on the
        /// sender. The summary grid additionally gets a MouseLeftButtonUp handler after creation.
        /// </summary>
        private DataGrid CreateDataGrid()
        {
            DataGrid dataGrid = new DataGrid();
            dataGrid.GotFocus += DataGrid_GotFocus;
            // CellEditEnding fires before the edit is committed, so the handler can still cancel
            // it.
            dataGrid.CellEditEnding += DataGrid_CellEditEnding;
            dataGrid.PreviewKeyDown += DataGrid_PreviewKeyDown;
            // The tunnelling preview event runs before the grid's own row selection on mouse down.
            dataGrid.PreviewMouseLeftButtonDown += DataGrid_PreviewMouseLeftButtonDown;
            dataGrid.KeyUp += DataGrid_KeyUp;
            // Sorting fires before the sort is applied, and setting Handled lets the handler
            // replace the default sort.
            dataGrid.Sorting += DataGrid_Sorting;
            return dataGrid;
        }

        /// <summary>
        /// A detail box shows and edits a column of the selected user (LoadUsersList sets grdUsers.DataContext
        /// to the users view); its Tag names the column, as the handlers expect ("language", "manager", ...).
        /// </summary>
        private static void BindColumn(GsTextBox textBox, string column)
        {
            // The Tag must equal the binding path, because handlers read the column name from Tag.
            // For example, txtLanguage gets Tag "language" and binds to "language".
            textBox.Tag = column;
            // A string path creates a Binding with default settings. TextBox.Text binds TwoWay by
            // default and writes back to the source on LostFocus.
            textBox.SetBinding(TextBox.TextProperty, column);
        }

        /// <summary>
        /// Free-text fields only get the shared focus handler. They have no lookup or focus-leave
        /// validation.
        /// </summary>
        private GsTextBox CreatePlainTextBox()
        {
            GsTextBox textBox = new GsTextBox();
            // Nothing else is attached, so changes reach the data only through a binding, if one
            // is set.
            textBox.GotFocus += TextBox_GotFocus;
            return textBox;
        }

        /// <summary>
        /// This already attaches GotFocus, so callers must not attach TextBox_GotFocus again, or it
        /// fires twice. Pass true only for the application and business unit code boxes whose typed
        /// text drives the tab's rows. Default-value boxes pass false, so they change only through
        /// lookup or focus-leave.
        /// </summary>
        private void WireLookup(GsTextBox textBox, bool trackTextChanges)
        {
            textBox.GotFocus += TextBox_GotFocus;
            textBox.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            textBox.MouseDoubleClick += TextBox_MouseDoubleClick;
            // For example, txtApplication passes true and re-runs TextBox_TextChanged on every
            // keystroke. txtDefaultCustomer passes false and gets no TextChanged at all.
            if (trackTextChanges)
            {
                textBox.TextChanged += TextBox_TextChanged;
            }
        }

        /// <summary>
        /// The four pagers share one set of click and key handlers, so each handler must identify
        /// its pager from the sender. The order of the Add calls is the left-to-right order on
        /// screen: first, previous, page number, next, last.
        /// </summary>
        private void ComposePager(StackPanel panel, GsButton first, GsButton previous, TextBox pageNo, GsButton next, GsButton last)
        {
            // Handlers are attached once per pager. Calling this twice on the same buttons would
            // make each click fire twice.
            first.Click += BtnFirst_Click;
            previous.Click += BtnPrevious_Click;
            pageNo.KeyDown += TxtPageNo_KeyDown;
            next.Click += BtnNext_Click;
            last.Click += BtnLast_Click;
            // The Add order is the on-screen order, so changing it moves the buttons without
            // changing which handler each one runs.
            panel.Children.Add(first);
            panel.Children.Add(previous);
            panel.Children.Add(pageNo);
            panel.Children.Add(next);
            panel.Children.Add(last);
        }

        /// <summary>
        /// The button sits in the star row on top and the caption in the Auto row beneath it. With
        /// two rows the grid stays valid even when the caption is empty, since the Auto row then
        /// collapses to zero height.
        /// </summary>
        private static void ComposeToolbarItem(Grid grid, TextBlock caption, Button button)
        {
            // The first row is star-sized and takes all leftover height for the button. The Auto
            // second row takes just the caption's height.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(button, 0);
            Grid.SetRow(caption, 1);
            grid.Children.Add(caption);
            grid.Children.Add(button);
        }

        /// <summary>
        /// Each child gets its own new Auto row, appended after any rows the grid already has.
        /// Children therefore stack vertically in argument order. For example, three children
        /// passed to an empty grid land in rows 0, 1 and 2. Reordering the arguments reorders the
        /// screen. The same grid is returned so the call can be assigned directly to Content.
        /// </summary>
        private static Grid ArrangeInRows(Grid grid, params UIElement[] children)
        {
            // An empty argument list adds no rows and returns the grid unchanged.
            foreach (UIElement child in children)
            {
                // The row must be added before SetRow uses Count - 1 as its index. Otherwise the
                // child would land in the previous child's row.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // For example, on grdUserGroup the data grid gets row 0 and the pager row 1. If
                // the grid already had two rows, the next child would get row 2.
                Grid.SetRow(child, grid.RowDefinitions.Count - 1);
                grid.Children.Add(child);
            }
            // Returning the grid lets calls such as tabitemBU.Content = ArrangeInRows(new Grid(),
            // ...) build and assign in one expression.
            return grid;
        }
    }
}
