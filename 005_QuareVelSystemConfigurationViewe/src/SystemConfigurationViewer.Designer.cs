using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.DirectPrint;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.SystemConfiguration.Services.Contracts;
using QuareVel.SystemConfiguration.Viewer.WindowsForms;
using QuareVel.SystemConfiguration.Viewer.WindowsForms.ComponentBrowser;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Fields;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Resources = QuareVel.UserInterface.WindowsForms.Properties.Resources;

namespace QuareVel.SystemConfiguration.Viewer.WindowsForms.ComponentBrowser
{
 [ToolboxItem(false)]
 public sealed class SystemConfigurationViewer : UserInterfaceModule
 {
  private readonly GlobalSystemConfigurationViewModel _viewModel;
  private BindingSource _systemConfigurationBindingSource;
  private DataBindingHelper<GlobalSystemConfiguration> _globalSystemConfigurationBindingHelper;
  private RibbonPageGroup _instrumentGroup;
  private RibbonPageGroup _dataExchangeGroup;
  private IContainer components;
  private LayoutControl layoutControl;
  private LayoutControlGroup Root;
  private LayoutControlGroup layoutControlGroup3;
  private EmptySpaceItem emptySpaceItem1;
  private DevExpressComboBoxEdit trackingSystemConfiguration;
  private LayoutControlGroup layoutControlGroup2;
  private DevExpressComboBoxEdit systemLanguage;
  private LayoutControlGroup layoutLanguageConfiguration;
  private LayoutControlItem layoutLanguageSelection;
  private EmptySpaceItem emptySpaceItem2;
  private DevExpressComboBoxEdit deletionConfirmation;
  private DevExpressComboBoxEdit storeConfirmation;
  private LayoutControlItem layoutControlItem3;
  private LayoutControlItem layoutControlItem2;
  private EmptySpaceItem emptySpaceItem3;
  private LayoutControlItem layoutControlItem4;
  private EmptySpaceItem emptySpaceItem4;
  private EmptySpaceItem emptySpaceItem5;
  private EmptySpaceItem emptySpaceItem7;
  private DevExpressButton loadPictureButton;
  private LayoutControlItem loadPictureButtonLayoutItem;
  private DevExpressPictureBox reportPictureImage;
  private LayoutControlGroup layoutControlGroup4;
  private LayoutControlItem layoutControlItem1;
  private DevExpressButton restoreDefaultPicture;
  private LayoutControlItem restoreDefaultPictureLayoutItem;
  private DevExpressComboBoxEdit dataModificationWarning;
  private LayoutControlItem layoutDataModificationWarning;
  private DevExpressComboBoxEdit paperFormat;
  private LayoutControlItem layoutPageFormat;
  private DevExpressComboBoxEdit supportUsbOnly;
  private LayoutControlGroup layoutInstrumentCommunicationGroup;
  private LayoutControlItem layoutSupportUsbOnly;
  private EmptySpaceItem emptySpaceItem8;
  private DevExpressComboBoxEdit doUserManagementOnInstrument;
  private LayoutControlItem layoutDoUserManagementOnInstrument;
  private DevExpressComboBoxEdit autoLoginUser;
  private DevExpressCheckedEdit autoLogin;
  private EmptySpaceItem emptySpaceItem9;
  private LayoutControlGroup layoutAutoLoginGroup;
  private LayoutControlItem layoutAutoLogin;
  private LayoutControlItem layoutAutoLoginUser;
  private DevExpressTextEdit remoteSystems;
  private LayoutControlItem layoutRemoteSystems;
  private DevExpressLookupEdit directPrintReportCategory;
  private LayoutControlItem layoutControlItem9;
  private DevExpressLookupEdit directPrintOutputType;
  private LayoutControlGroup layoutControlGroup5;
  private LayoutControlItem layoutControlItem13;
  private LayoutControlItem layoutControlItem10;
  private LayoutControlItem layoutControlItem11;
  private LayoutControlItem layoutControlItem12;
  private DevExpressButtonEdit _directPrintDataFolder;
  private LayoutControlItem layoutControlItem14;
  private DevExpressMemoEdit reportAddress;
  private LayoutControlItem layoutControlItem15;
  private DevExpressTextEdit _printFileNamePattern;
  private LayoutControlItem layoutControlItem16;
  private DevExpressCheckedEdit aepTraceSmoothing;
  private LayoutControlItem layoutControlItem17;
  private DevExpressCheckedEdit reflexDeflectionPositive;
  private LayoutControlItem layoutControlItem18;

  public SystemConfigurationViewer()
   : this(new GlobalSystemConfigurationViewModel(new NavigationService(), new DialogService(), new PrintFileNamePatternProviderService(),
    new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create),
    new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance))
  {
  }

  public SystemConfigurationViewer(GlobalSystemConfigurationViewModel systemConfigurationViewModel)
  {
   _viewModel = systemConfigurationViewModel;
   Fingerprint = Signatures.ModuleMiraSystemConfigurationViewer;

   InitializeComponent();
   Initialize();

   DevExpressLayoutHelper.AllowCustomizationMenu(this, false);
  }

  public override bool Start(object obj = null)
  {
   if (_viewModel == null)
   {
    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No view model has been setup.");
   }

   _viewModel.PropertyChanged += OnViewModelPropertyChanged;
   _viewModel.LoadSystemConfigurationCommand.Execute(null);
   _viewModel.LoadUsersCommand.Execute(null);

   var loadPlugins = _viewModel.LoadInstrumentPluginsCommand;
   if (loadPlugins.CanExecute(null))
   {
    loadPlugins.Execute(null);
   }

   var dataExchangePlugins = _viewModel.LoadDataExchangePluginsCommand;
   if (dataExchangePlugins.CanExecute(null))
   {
    dataExchangePlugins.Execute(null);
   }

   return true;
  }

  public override bool Suspend(bool force = false)
  {
   if (_viewModel == null)
   {
    // In DesignTime no ViewModel is instantiated!
    return true;
   }

   var suspendCommand = _viewModel.SuspendCommand;
   var canSuspend = suspendCommand.CanExecute(force);
   if (canSuspend)
   {
    suspendCommand.Execute(force);
    _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
   }

   return canSuspend;
  }


  private void CreateRibbonBar()
  {
   var modificationGroup = ToolbarHelper.CreateModificationGroup(Resources.RibbonHelper_RibbonModificaitonGroup,
    UiCommand.Create(_viewModel.SaveCommand, null, null, "Save"),
    UiCommand.Create(_viewModel.RevertAllChangesCommand, null, null, "RevertAll"),
    UiCommand.Create(_viewModel.RevertLastChangeCommand, null, null, "RevertLast"));
   ToolbarElements.Add(modificationGroup);

   _instrumentGroup = ToolbarHelper.CreateGroup(Resources.SystemConfigurationViewer_CreateRibbonBarCommands_Instrument);
   ToolbarElements.Add(_instrumentGroup);

   _dataExchangeGroup = ToolbarHelper.CreateGroup(QuareVel.SystemConfiguration.Viewer.WindowsForms.Properties.Resources.ComponentBrowser_RibbonPageGroup);
   ToolbarElements.Add(_dataExchangeGroup);

   var helpGroup = ToolbarHelper.CreateGroup(Resources.RibbonHelper_HelpGroupName);
   ToolbarElements.Add(helpGroup);
   helpGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.RibbonHelper_HelpButtonName,
                                                      "",
                                                      "",
                                                      Resources.Help,
                                                      UiCommand.Create(_viewModel.CallHelpCommand, () => "system-configuration.html")));
  }

  private void CreateRibbonBarElement(RibbonPageGroup ribbonGroup, System.Windows.Input.ICommand command, bool isAlwaysEnabled = false)
  {
   var navigationCommand = command as NavigationCommand;
   if (navigationCommand != null)
   {
    ribbonGroup.ItemLinks.Add(ToolbarHelper.CreateButton(navigationCommand.Name, "", "", navigationCommand.Image,
                                                         UiCommand.Create(command, null, null, null, isAlwaysEnabled)));
   }
  }

  private void RemoveRibbonGroupItemLinks(RibbonPageGroup ribbonGroup)
  {
   ribbonGroup.ItemLinks.Clear();
  }

  private void InitializeSelectionValues()
  {
   trackingSystemConfiguration.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(TrackingSytem.None),
    new ComboBoxEditItemWrapper(TrackingSytem.Generic)
   };

   storeConfirmation.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(StorageConfirmation.No),
    new ComboBoxEditItemWrapper(StorageConfirmation.Yes)
   };

   deletionConfirmation.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(DeletionConfirmation.No),
    new ComboBoxEditItemWrapper(DeletionConfirmation.Yes)
   };

   dataModificationWarning.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(DataModificationWarning.No),
    new ComboBoxEditItemWrapper(DataModificationWarning.Yes)
   };

   supportUsbOnly.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(SupportUsb.Yes),
    new ComboBoxEditItemWrapper(SupportUsb.No)
   };

   doUserManagementOnInstrument.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(UserManagementOnInstrument.Yes),
    new ComboBoxEditItemWrapper(UserManagementOnInstrument.No)
   };

   systemLanguage.DataSource = SystemConfigurationManager.Instance.SupportedLanguages
    .Select(sl => new ComboBoxEditItemWrapper(sl.DisplayName == sl.EnglishName ? sl.DisplayName : (sl.DisplayName + " (" + sl.EnglishName + ")"), sl.Name))
    .Distinct()
    .OrderBy(ciw => ciw.Name).ToList();

   paperFormat.DataSource = new List<object>(2)
   {
    new ComboBoxEditItemWrapper(PageFormat.A4),
    new ComboBoxEditItemWrapper(PageFormat.Letter)
   };

   directPrintOutputType.Properties.DataSource = new List<object>
   {
    new ComboBoxEditItemWrapper(AppResources.DirectPrintOutputSystemType_PrintPreview, DirectPrintOutputSystemType.PrintPreview),
    new ComboBoxEditItemWrapper(AppResources.DirectPrintOutputSystemType_DefaultPrinter, DirectPrintOutputSystemType.DefaultPrinter),
    new ComboBoxEditItemWrapper("AudBase (Tymp only)", DirectPrintOutputSystemType.Audbase),
    new ComboBoxEditItemWrapper("OHCscan (OAE only)", DirectPrintOutputSystemType.OhcScan)
   };
   directPrintOutputType.Properties.DisplayMember = "Name";
   directPrintOutputType.Properties.ValueMember = "Value";
   var columns = directPrintOutputType.Properties.Columns;
   if (columns != null)
   {
    var caption = "Name";
    if (columns.Count > 0)
    {
     var column = columns[0];
     if (column != null)
     {
      caption = column.Caption;
     }

     columns.Clear();
    }

    columns.Add(new LookUpColumnInfo("Name", caption, 0));
   }

   directPrintReportCategory.Properties.DataSource = new List<object>(4)
   {
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__MasterDetailOverview, ReportCategory.MasterDetailOverview),
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__MasterOneDetail, ReportCategory.MasterOneDetail),
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__SideBySideDetailReport, ReportCategory.SideBySideDetailReport),
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__Immittance, ReportCategory.Immittance),
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__AudiogramHistorySideBySide, ReportCategory.AudiogramHistorySideBySide),
    new ComboBoxEditItemWrapper(AppResources.QuareVel__Reporting__ReportCategory__AudiogramHistoryCombined, ReportCategory.AudiogramHistoryCombined)
   };
   directPrintReportCategory.Properties.DisplayMember = "Name";
   directPrintReportCategory.Properties.ValueMember = "Value";
   columns = directPrintReportCategory.Properties.Columns;
   if (columns != null)
   {
    var caption = "Name";
    if (columns.Count > 0)
    {
     var column = columns[0];
     if (column != null)
     {
      caption = column.Caption;
     }

     columns.Clear();
    }

    columns.Add(new LookUpColumnInfo("Name", caption, 0));
   }

   autoLoginUser.DataSource = new List<object>();
  }

  private void OnAutoLoginChanged(object sender, System.EventArgs e)
  {
   if (Equals(sender, autoLogin))
   {
    autoLoginUser.IsReadOnly = autoLogin.Checked ? false : true;
    autoLoginUser.SelectedItem = null;
   }
  }

  private void LoadPicture(object sender, EventArgs e)
  {
   var openDialog = new OpenFileDialog { Filter = QuareVel.SystemConfiguration.Viewer.WindowsForms.Properties.Resources.ComponentBrowser_FileFilter };
   if (openDialog.ShowDialog() != DialogResult.OK)
   {
    return;
   }

   try
   {
    if (reportPictureImage.Image != null)
    {
     reportPictureImage.BackgroundImage = reportPictureImage.Image;
    }

    var newImage = Image.FromFile(openDialog.FileName);
    _viewModel.SetReportPictureCommand.Execute(newImage);
    reportPictureImage.UiValue = newImage;
   }
   catch (System.Exception)
   {
    MessageBox.Show(String.Format("Error while loading image {0}", openDialog.FileName), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
   }
  }

  private void RestoreDefaultLogo(object sender, EventArgs e)
  {
   string base64 = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DefaultReportPicture");
   Image defaultPicture = null;
   if (!string.IsNullOrEmpty(base64))
   {
    byte[] pictureData = System.Convert.FromBase64String(base64);
    defaultPicture = Image.FromStream(new MemoryStream(pictureData), true);
   }

   _viewModel.SetReportPictureCommand.Execute(defaultPicture);
   reportPictureImage.UiValue = defaultPicture;
  }

  private void Initialize()
  {
   CreateRibbonBar();

   Dock = DockStyle.Fill;

   InitializeSelectionValues();

   loadPictureButton.Click += LoadPicture;
   restoreDefaultPicture.Click += RestoreDefaultLogo;
   directPrintOutputType.EditValueChanged += OnDirectPrintOutputTypeChanged;
   _directPrintDataFolder.ButtonClick += OnSelectDataFolderClick;
   _directPrintDataFolder.Validator = new FolderNameValidator() { ErrorText = "Direct Print folder name contains not the correct format." };

   layoutSupportUsbOnly.Visibility = LayoutVisibility.Always;

   HelpMarker = "System_config.html";
  }

  private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
   if (e == null)
   {
    return;
   }

   if (string.CompareOrdinal(e.PropertyName, "PrintFileNameRegEx") == 0)
   {
    _printFileNamePattern.Properties.Mask.MaskType = MaskType.RegEx;
    _printFileNamePattern.Properties.Mask.IgnoreMaskBlank = true;
    _printFileNamePattern.Properties.Mask.ShowPlaceHolders = true;
    _printFileNamePattern.Properties.Mask.UseMaskAsDisplayFormat = true;
    _printFileNamePattern.Properties.Mask.AutoComplete = AutoCompleteType.Optimistic;
    _printFileNamePattern.Properties.Mask.EditMask = _viewModel.PrintFileNameRegEx;
    _printFileNamePattern.ToolTipController = new DevExpress.Utils.ToolTipController()
    {
      ToolTipType = DevExpress.Utils.ToolTipType.SuperTip,
      AutoPopDelay = 360000,
      AllowHtmlText = true,
      ToolTipLocation = DevExpress.Utils.ToolTipLocation.TopLeft
    };
   }

   if (string.CompareOrdinal(e.PropertyName, "ActiveUsers") == 0)
   {
    Guid? currentSelection = autoLoginUser.Value as Guid?;
    ReadOnlyDictionary<string, Guid> users = _viewModel.ActiveUsers;
    List<ComboBoxEditItemWrapper> activeUsers = users.OrderBy(keyValue => keyValue.Key).Select(u => new ComboBoxEditItemWrapper(u.Key, u.Value)).ToList();

    if (currentSelection != null && !users.Any(au => au.Value.Equals(currentSelection)))
    {
     autoLogin.Checked = false;
     currentSelection = null;
    }

    autoLoginUser.DataSource = activeUsers;
    if (currentSelection != null)
    {
     autoLoginUser.Value = currentSelection;
    }
   }

   if (string.CompareOrdinal(e.PropertyName, "SystemConfiguration") == 0)
   {
    _systemConfigurationBindingSource = new BindingSource { DataSource = _viewModel.SystemConfiguration };
    _globalSystemConfigurationBindingHelper = new DataBindingHelper<GlobalSystemConfiguration>();
    _globalSystemConfigurationBindingHelper.AddValue(deletionConfirmation, x => x.DisplayMessageAfterSuccessfullyDeletion);
    _globalSystemConfigurationBindingHelper.AddValue(storeConfirmation, x => x.DisplayMessageAfterSuccessfullyStorage);
    _globalSystemConfigurationBindingHelper.AddValue(trackingSystemConfiguration, x => x.TrackingSystem);
    _globalSystemConfigurationBindingHelper.AddValue(systemLanguage, x => x.DefaultSystemLanguage);
    _globalSystemConfigurationBindingHelper.AddValue(reportPictureImage, x => x.ReportPicture);
    _globalSystemConfigurationBindingHelper.AddValue(reportAddress, x => x.ReportAddress);
    _globalSystemConfigurationBindingHelper.AddValue(dataModificationWarning, x => x.DisplayDataModificationWarning);
    _globalSystemConfigurationBindingHelper.AddValue(paperFormat, x => x.PageFormat);
    _globalSystemConfigurationBindingHelper.AddValue(directPrintOutputType, x => x.DirectPrintOutputSystem);
    _globalSystemConfigurationBindingHelper.AddValue(_directPrintDataFolder, x => x.DirectPrintDataFolder);
    _globalSystemConfigurationBindingHelper.AddValue(directPrintReportCategory, x => x.DirectPrintReportCategory);
    _globalSystemConfigurationBindingHelper.AddValue(_printFileNamePattern, x => x.PrintFileNamePattern);
    _globalSystemConfigurationBindingHelper.AddValue(supportUsbOnly, x => x.SupportUsbOnly);
    _globalSystemConfigurationBindingHelper.AddValue(doUserManagementOnInstrument, x => x.DoUserManagementOnInstrument);
    _globalSystemConfigurationBindingHelper.AddValue(autoLogin, x => x.AutoLoginUser);
    _globalSystemConfigurationBindingHelper.AddValue(autoLoginUser, x => x.AutoLoginUserId);
    _globalSystemConfigurationBindingHelper.AddValue(remoteSystems, x => x.RemoteInstruments); 
    _globalSystemConfigurationBindingHelper.AddValue(aepTraceSmoothing, x => x.AepTraceSmooth);
    _globalSystemConfigurationBindingHelper.AddValue(reflexDeflectionPositive, x => x.ReflexDeflectionPositive);
    _globalSystemConfigurationBindingHelper.ApplyDataSource(_systemConfigurationBindingSource);

    restoreDefaultPicture.Enabled = !_viewModel.SystemConfiguration.IsDefaultPicture;

    autoLoginUser.IsReadOnly = _viewModel.SystemConfiguration.AutoLoginUser ? false : true;
   }

   if (string.CompareOrdinal(e.PropertyName, "NavigateToInstrumentConfigurationSynchronizationCommand") == 0)
   {
    RemoveRibbonGroupItemLinks(_instrumentGroup);
    // Its guard asks about unsaved changes: asked on a click only.
    CreateRibbonBarElement(_instrumentGroup, _viewModel.NavigateToInstrumentConfigurationSynchronizationCommand, true);
   }

   if (string.CompareOrdinal(e.PropertyName, "NavigateToDataExchangeConfigurationCommand") == 0)
   {
    RemoveRibbonGroupItemLinks(_dataExchangeGroup);
    CreateRibbonBarElement(_dataExchangeGroup, _viewModel.NavigateToDataExchangeConfigurationCommand);
   }
  }

  private void OnDirectPrintOutputTypeChanged(object sender, System.EventArgs e)
  {
   var enabled = Convert.ToString(DirectPrintOutputSystemType.PrintPreview);
   var enabledToo = Convert.ToString(DirectPrintOutputSystemType.DefaultPrinter);
   var editValue = Convert.ToString(directPrintOutputType.EditValue);
   directPrintReportCategory.Enabled = (string.CompareOrdinal(editValue, enabled) == 0 || string.CompareOrdinal(editValue, enabledToo) == 0);
  }

  private void OnSelectDataFolderClick(object sender, ButtonPressedEventArgs e)
  {
   if (e == null)
   {
    return;
   }

   // Predefined buttons
   if (e.Button.Kind == ButtonPredefines.Ellipsis)
   {
    try
    {
     bool scrolling = false;
     try
     {
      Cursor.Current = Cursors.WaitCursor;

      if (!string.IsNullOrEmpty(_directPrintDataFolder.Text))
      {
       scrolling = FileSystemHelper.DoesFolderExist(_directPrintDataFolder.Text);
      }
     }
     catch
     {
      SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(string.Format("Failure while checking folder name {0}", _directPrintDataFolder.Text), "Data Folder", AnswerOptionType.OK, MessageIcon.Warning);
     }
     finally
     {
      Cursor.Current = Cursors.Default;
     }

     var initialFolderPath = scrolling ? _directPrintDataFolder.Text : string.Empty;
     using (var fbd = new FolderBrowserDialog())
     {
      fbd.Description = "Select the folder where Direct Print shall store files.";
      fbd.ShowNewFolderButton = false;
      fbd.RootFolder = Environment.SpecialFolder.MyComputer;
      fbd.SelectedPath = initialFolderPath;

      if (fbd.ShowDialog() == DialogResult.OK)
      {
       _directPrintDataFolder.Text = fbd.SelectedPath;
      }
     }
    }
    finally
    {
     Cursor.Current = Cursors.Default;
    }
   }
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null))
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  #region Component Designer generated code

  private void InitializeComponent()
  {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuareVel.SystemConfiguration.Viewer.WindowsForms.ComponentBrowser.SystemConfigurationViewer));
   this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
   this.reflexDeflectionPositive = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressCheckedEdit();
   this.aepTraceSmoothing = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressCheckedEdit();
   this._printFileNamePattern = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressTextEdit();
   this.reportAddress = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressMemoEdit();
   this._directPrintDataFolder = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressButtonEdit();
   this.directPrintOutputType = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressLookupEdit();
   this.directPrintReportCategory = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressLookupEdit();
   this.remoteSystems = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressTextEdit();
   this.autoLoginUser = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.autoLogin = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressCheckedEdit();
   this.doUserManagementOnInstrument = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.paperFormat = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.dataModificationWarning = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.restoreDefaultPicture = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressButton();
   this.reportPictureImage = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressPictureBox();
   this.supportUsbOnly = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.deletionConfirmation = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.storeConfirmation = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.systemLanguage = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.trackingSystemConfiguration = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressComboBoxEdit();
   this.loadPictureButton = new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressButton();
   this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutDataModificationWarning = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutLanguageConfiguration = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutLanguageSelection = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
   this.loadPictureButtonLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
   this.restoreDefaultPictureLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutPageFormat = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutInstrumentCommunicationGroup = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutSupportUsbOnly = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutDoUserManagementOnInstrument = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutRemoteSystems = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutAutoLoginGroup = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutAutoLogin = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutAutoLoginUser = new DevExpress.XtraLayout.LayoutControlItem();
   this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
   this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
   this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
   this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
   this.layoutControl.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.reflexDeflectionPositive.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.aepTraceSmoothing.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this._printFileNamePattern.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.reportAddress.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this._directPrintDataFolder.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.directPrintOutputType.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.directPrintReportCategory.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.remoteSystems.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.autoLoginUser.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.autoLogin.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.doUserManagementOnInstrument.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.paperFormat.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.dataModificationWarning.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.reportPictureImage.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.supportUsbOnly.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.deletionConfirmation.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.storeConfirmation.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.systemLanguage.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.trackingSystemConfiguration.Properties)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutDataModificationWarning)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutLanguageConfiguration)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutLanguageSelection)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.loadPictureButtonLayoutItem)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.restoreDefaultPictureLayoutItem)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutPageFormat)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentCommunicationGroup)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutSupportUsbOnly)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutDoUserManagementOnInstrument)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutRemoteSystems)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLoginGroup)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLogin)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLoginUser)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
   this.SuspendLayout();
   // 
   // layoutControl
   // 
   this.layoutControl.Controls.Add(this.reflexDeflectionPositive);
   this.layoutControl.Controls.Add(this.aepTraceSmoothing);
   this.layoutControl.Controls.Add(this._printFileNamePattern);
   this.layoutControl.Controls.Add(this.reportAddress);
   this.layoutControl.Controls.Add(this._directPrintDataFolder);
   this.layoutControl.Controls.Add(this.directPrintOutputType);
   this.layoutControl.Controls.Add(this.directPrintReportCategory);
   this.layoutControl.Controls.Add(this.remoteSystems);
   this.layoutControl.Controls.Add(this.autoLoginUser);
   this.layoutControl.Controls.Add(this.autoLogin);
   this.layoutControl.Controls.Add(this.doUserManagementOnInstrument);
   this.layoutControl.Controls.Add(this.paperFormat);
   this.layoutControl.Controls.Add(this.dataModificationWarning);
   this.layoutControl.Controls.Add(this.restoreDefaultPicture);
   this.layoutControl.Controls.Add(this.reportPictureImage);
   this.layoutControl.Controls.Add(this.supportUsbOnly);
   this.layoutControl.Controls.Add(this.deletionConfirmation);
   this.layoutControl.Controls.Add(this.storeConfirmation);
   this.layoutControl.Controls.Add(this.systemLanguage);
   this.layoutControl.Controls.Add(this.trackingSystemConfiguration);
   this.layoutControl.Controls.Add(this.loadPictureButton);
   resources.ApplyResources(this.layoutControl, "layoutControl");
   this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
   this.layoutControl.Name = "layoutControl";
   this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(301, 121, 250, 350);
   this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
   this.layoutControl.Root = this.Root;
   // 
   // reflexDeflectionPositive
   // 
   this.reflexDeflectionPositive.EnterMoveNextControl = true;
   this.reflexDeflectionPositive.FormatString = null;
   this.reflexDeflectionPositive.IsActive = true;
   this.reflexDeflectionPositive.IsMandatory = false;
   this.reflexDeflectionPositive.IsNavigationOnly = false;
   this.reflexDeflectionPositive.IsReadOnly = false;
   this.reflexDeflectionPositive.IsUndoDisabled = false;
   this.reflexDeflectionPositive.IsUndoing = false;
   resources.ApplyResources(this.reflexDeflectionPositive, "reflexDeflectionPositive");
   this.reflexDeflectionPositive.Name = "reflexDeflectionPositive";
   this.reflexDeflectionPositive.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("reflexDeflectionPositive.Properties.Appearance.BorderColor")));
   this.reflexDeflectionPositive.Properties.Appearance.Options.UseBorderColor = true;
   this.reflexDeflectionPositive.Properties.Caption = resources.GetString("reflexDeflectionPositive.Properties.Caption");
   this.reflexDeflectionPositive.ShowModified = true;
   this.reflexDeflectionPositive.StyleController = this.layoutControl;
   this.reflexDeflectionPositive.UniqueModelMemberIdentifier = null;
   this.reflexDeflectionPositive.Validator = null;
   this.reflexDeflectionPositive.Value = false;
   // 
   // aepTraceSmoothing
   // 
   this.aepTraceSmoothing.EnterMoveNextControl = true;
   this.aepTraceSmoothing.FormatString = null;
   this.aepTraceSmoothing.IsActive = true;
   this.aepTraceSmoothing.IsMandatory = false;
   this.aepTraceSmoothing.IsNavigationOnly = false;
   this.aepTraceSmoothing.IsReadOnly = false;
   this.aepTraceSmoothing.IsUndoDisabled = false;
   this.aepTraceSmoothing.IsUndoing = false;
   resources.ApplyResources(this.aepTraceSmoothing, "aepTraceSmoothing");
   this.aepTraceSmoothing.Name = "aepTraceSmoothing";
   this.aepTraceSmoothing.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("aepTraceSmoothing.Properties.Appearance.BorderColor")));
   this.aepTraceSmoothing.Properties.Appearance.Options.UseBorderColor = true;
   this.aepTraceSmoothing.Properties.Caption = resources.GetString("aepTraceSmoothing.Properties.Caption");
   this.aepTraceSmoothing.ShowModified = true;
   this.aepTraceSmoothing.StyleController = this.layoutControl;
   this.aepTraceSmoothing.UniqueModelMemberIdentifier = null;
   this.aepTraceSmoothing.Validator = null;
   this.aepTraceSmoothing.Value = false;
   // 
   // _printFileNamePattern
   // 
   resources.ApplyResources(this._printFileNamePattern, "_printFileNamePattern");
   this._printFileNamePattern.EnterMoveNextControl = true;
   this._printFileNamePattern.FormatString = null;
   this._printFileNamePattern.IsActive = true;
   this._printFileNamePattern.IsMandatory = false;
   this._printFileNamePattern.IsNavigationOnly = false;
   this._printFileNamePattern.IsReadOnly = false;
   this._printFileNamePattern.IsUndoDisabled = false;
   this._printFileNamePattern.IsUndoing = false;
   this._printFileNamePattern.Name = "_printFileNamePattern";
   this._printFileNamePattern.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("_printFileNamePattern.Properties.Appearance.BorderColor")));
   this._printFileNamePattern.Properties.Appearance.Options.UseBorderColor = true;
   this._printFileNamePattern.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this._printFileNamePattern.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("_printFileNamePattern.Properties.Mask.AutoComplete")));
   this._printFileNamePattern.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("_printFileNamePattern.Properties.Mask.MaskType")));
   this._printFileNamePattern.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("_printFileNamePattern.Properties.Mask.ShowPlaceHolders")));
   this._printFileNamePattern.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("_printFileNamePattern.Properties.Mask.UseMaskAsDisplayFormat")));
   this._printFileNamePattern.ShowModified = true;
   this._printFileNamePattern.StyleController = this.layoutControl;
   this._printFileNamePattern.UniqueModelMemberIdentifier = null;
   this._printFileNamePattern.Validator = null;
   this._printFileNamePattern.Value = "";
   // 
   // reportAddress
   // 
   resources.ApplyResources(this.reportAddress, "reportAddress");
   this.reportAddress.FormatString = null;
   this.reportAddress.IsActive = true;
   this.reportAddress.IsMandatory = false;
   this.reportAddress.IsNavigationOnly = false;
   this.reportAddress.IsReadOnly = false;
   this.reportAddress.IsUndoDisabled = false;
   this.reportAddress.IsUndoing = false;
   this.reportAddress.Name = "reportAddress";
   this.reportAddress.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("reportAddress.Properties.Appearance.BorderColor")));
   this.reportAddress.Properties.Appearance.Options.UseBorderColor = true;
   this.reportAddress.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.reportAddress.ShowModified = true;
   this.reportAddress.StyleController = this.layoutControl;
   this.reportAddress.UniqueModelMemberIdentifier = null;
   this.reportAddress.UseOptimizedRendering = true;
   this.reportAddress.Validator = null;
   this.reportAddress.Value = "";
   // 
   // _directPrintDataFolder
   // 
   resources.ApplyResources(this._directPrintDataFolder, "_directPrintDataFolder");
   this._directPrintDataFolder.EnterMoveNextControl = true;
   this._directPrintDataFolder.FormatString = null;
   this._directPrintDataFolder.IsActive = true;
   this._directPrintDataFolder.IsMandatory = false;
   this._directPrintDataFolder.IsNavigationOnly = false;
   this._directPrintDataFolder.IsReadOnly = false;
   this._directPrintDataFolder.IsUndoDisabled = false;
   this._directPrintDataFolder.IsUndoing = false;
   this._directPrintDataFolder.Name = "_directPrintDataFolder";
   this._directPrintDataFolder.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_directPrintDataFolder.Properties.Appearance.BackColor")));
   this._directPrintDataFolder.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("_directPrintDataFolder.Properties.Appearance.BorderColor")));
   this._directPrintDataFolder.Properties.Appearance.Options.UseBackColor = true;
   this._directPrintDataFolder.Properties.Appearance.Options.UseBorderColor = true;
   this._directPrintDataFolder.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this._directPrintDataFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
   this._directPrintDataFolder.ShowModified = true;
   this._directPrintDataFolder.StyleController = this.layoutControl;
   this._directPrintDataFolder.UniqueModelMemberIdentifier = null;
   this._directPrintDataFolder.Validator = null;
   this._directPrintDataFolder.Value = "";
   // 
   // directPrintOutputType
   // 
   this.directPrintOutputType.DataSource = null;
   this.directPrintOutputType.EnterMoveNextControl = true;
   this.directPrintOutputType.FormatString = null;
   this.directPrintOutputType.IsActive = true;
   this.directPrintOutputType.IsReadOnly = false;
   this.directPrintOutputType.IsUndoing = false;
   resources.ApplyResources(this.directPrintOutputType, "directPrintOutputType");
   this.directPrintOutputType.Name = "directPrintOutputType";
   this.directPrintOutputType.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("directPrintOutputType.Properties.Appearance.BorderColor")));
   this.directPrintOutputType.Properties.Appearance.Options.UseBorderColor = true;
   this.directPrintOutputType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.directPrintOutputType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("directPrintOutputType.Properties.Buttons"))))});
   this.directPrintOutputType.ShowEmptyElement = true;
   this.directPrintOutputType.StyleController = this.layoutControl;
   this.directPrintOutputType.Validator = null;
   this.directPrintOutputType.Value = null;
   // 
   // directPrintReportCategory
   // 
   this.directPrintReportCategory.DataSource = null;
   this.directPrintReportCategory.EnterMoveNextControl = true;
   this.directPrintReportCategory.FormatString = null;
   this.directPrintReportCategory.IsActive = true;
   this.directPrintReportCategory.IsReadOnly = false;
   this.directPrintReportCategory.IsUndoing = false;
   resources.ApplyResources(this.directPrintReportCategory, "directPrintReportCategory");
   this.directPrintReportCategory.Name = "directPrintReportCategory";
   this.directPrintReportCategory.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("directPrintReportCategory.Properties.Appearance.BorderColor")));
   this.directPrintReportCategory.Properties.Appearance.Options.UseBorderColor = true;
   this.directPrintReportCategory.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.directPrintReportCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("directPrintReportCategory.Properties.Buttons"))))});
   this.directPrintReportCategory.ShowEmptyElement = true;
   this.directPrintReportCategory.StyleController = this.layoutControl;
   this.directPrintReportCategory.Validator = null;
   this.directPrintReportCategory.Value = null;
   // 
   // remoteSystems
   // 
   resources.ApplyResources(this.remoteSystems, "remoteSystems");
   this.remoteSystems.EnterMoveNextControl = true;
   this.remoteSystems.FormatString = null;
   this.remoteSystems.IsActive = false;
   this.remoteSystems.IsMandatory = false;
   this.remoteSystems.IsNavigationOnly = false;
   this.remoteSystems.IsReadOnly = false;
   this.remoteSystems.IsUndoDisabled = false;
   this.remoteSystems.IsUndoing = false;
   this.remoteSystems.Name = "remoteSystems";
   this.remoteSystems.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("remoteSystems.Properties.Appearance.BorderColor")));
   this.remoteSystems.Properties.Appearance.Options.UseBorderColor = true;
   this.remoteSystems.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.remoteSystems.ShowModified = true;
   this.remoteSystems.StyleController = this.layoutControl;
   this.remoteSystems.UniqueModelMemberIdentifier = null;
   this.remoteSystems.Validator = null;
   this.remoteSystems.Value = "";
   // 
   // autoLoginUser
   // 
   this.autoLoginUser.EnterMoveNextControl = true;
   this.autoLoginUser.FormatString = null;
   this.autoLoginUser.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.autoLoginUser.IsActive = true;
   this.autoLoginUser.IsReadOnly = false;
   this.autoLoginUser.IsUndoing = false;
   resources.ApplyResources(this.autoLoginUser, "autoLoginUser");
   this.autoLoginUser.Name = "autoLoginUser";
   this.autoLoginUser.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("autoLoginUser.Properties.Appearance.BorderColor")));
   this.autoLoginUser.Properties.Appearance.Options.UseBorderColor = true;
   this.autoLoginUser.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.autoLoginUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("autoLoginUser.Properties.Buttons"))))});
   this.autoLoginUser.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.autoLoginUser.ShowEmptyElement = false;
   this.autoLoginUser.StyleController = this.layoutControl;
   this.autoLoginUser.Validator = null;
   this.autoLoginUser.Value = null;
   // 
   // autoLogin
   // 
   this.autoLogin.EnterMoveNextControl = true;
   this.autoLogin.FormatString = null;
   this.autoLogin.IsActive = true;
   this.autoLogin.IsMandatory = false;
   this.autoLogin.IsNavigationOnly = false;
   this.autoLogin.IsReadOnly = false;
   this.autoLogin.IsUndoDisabled = false;
   this.autoLogin.IsUndoing = false;
   resources.ApplyResources(this.autoLogin, "autoLogin");
   this.autoLogin.Name = "autoLogin";
   this.autoLogin.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("autoLogin.Properties.Appearance.BorderColor")));
   this.autoLogin.Properties.Appearance.Options.UseBorderColor = true;
   this.autoLogin.Properties.Caption = resources.GetString("autoLogin.Properties.Caption");
   this.autoLogin.ShowModified = true;
   this.autoLogin.StyleController = this.layoutControl;
   this.autoLogin.UniqueModelMemberIdentifier = null;
   this.autoLogin.Validator = null;
   this.autoLogin.Value = false;
   this.autoLogin.CheckedChanged += new System.EventHandler(this.OnAutoLoginChanged);
   // 
   // doUserManagementOnInstrument
   // 
   this.doUserManagementOnInstrument.EnterMoveNextControl = true;
   this.doUserManagementOnInstrument.FormatString = null;
   this.doUserManagementOnInstrument.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.doUserManagementOnInstrument.IsActive = true;
   this.doUserManagementOnInstrument.IsReadOnly = false;
   this.doUserManagementOnInstrument.IsUndoing = false;
   resources.ApplyResources(this.doUserManagementOnInstrument, "doUserManagementOnInstrument");
   this.doUserManagementOnInstrument.Name = "doUserManagementOnInstrument";
   this.doUserManagementOnInstrument.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("doUserManagementOnInstrument.Properties.Appearance.BorderColor")));
   this.doUserManagementOnInstrument.Properties.Appearance.Options.UseBorderColor = true;
   this.doUserManagementOnInstrument.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.doUserManagementOnInstrument.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("doUserManagementOnInstrument.Properties.Buttons"))))});
   this.doUserManagementOnInstrument.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.doUserManagementOnInstrument.ShowEmptyElement = false;
   this.doUserManagementOnInstrument.StyleController = this.layoutControl;
   this.doUserManagementOnInstrument.Validator = null;
   this.doUserManagementOnInstrument.Value = null;
   // 
   // paperFormat
   // 
   this.paperFormat.EnterMoveNextControl = true;
   this.paperFormat.FormatString = null;
   this.paperFormat.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.paperFormat.IsActive = true;
   this.paperFormat.IsReadOnly = false;
   this.paperFormat.IsUndoing = false;
   resources.ApplyResources(this.paperFormat, "paperFormat");
   this.paperFormat.Name = "paperFormat";
   this.paperFormat.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("paperFormat.Properties.Appearance.BorderColor")));
   this.paperFormat.Properties.Appearance.Options.UseBorderColor = true;
   this.paperFormat.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.paperFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("paperFormat.Properties.Buttons"))))});
   this.paperFormat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.paperFormat.ShowEmptyElement = false;
   this.paperFormat.StyleController = this.layoutControl;
   this.paperFormat.Validator = null;
   this.paperFormat.Value = null;
   // 
   // dataModificationWarning
   // 
   this.dataModificationWarning.EnterMoveNextControl = true;
   this.dataModificationWarning.FormatString = null;
   this.dataModificationWarning.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.dataModificationWarning.IsActive = true;
   this.dataModificationWarning.IsReadOnly = false;
   this.dataModificationWarning.IsUndoing = false;
   resources.ApplyResources(this.dataModificationWarning, "dataModificationWarning");
   this.dataModificationWarning.Name = "dataModificationWarning";
   this.dataModificationWarning.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("dataModificationWarning.Properties.Appearance.BorderColor")));
   this.dataModificationWarning.Properties.Appearance.Options.UseBorderColor = true;
   this.dataModificationWarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.dataModificationWarning.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dataModificationWarning.Properties.Buttons"))))});
   this.dataModificationWarning.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.dataModificationWarning.ShowEmptyElement = false;
   this.dataModificationWarning.StyleController = this.layoutControl;
   this.dataModificationWarning.Validator = null;
   this.dataModificationWarning.Value = null;
   // 
   // restoreDefaultPicture
   // 
   this.restoreDefaultPicture.IsActive = true;
   this.restoreDefaultPicture.IsReadOnly = true;
   resources.ApplyResources(this.restoreDefaultPicture, "restoreDefaultPicture");
   this.restoreDefaultPicture.Name = "restoreDefaultPicture";
   this.restoreDefaultPicture.StyleController = this.layoutControl;
   // 
   // reportPictureImage
   // 
   this.reportPictureImage.FormatString = null;
   this.reportPictureImage.IsActive = true;
   this.reportPictureImage.IsMandatory = false;
   this.reportPictureImage.IsNavigationOnly = false;
   this.reportPictureImage.IsReadOnly = false;
   this.reportPictureImage.IsUndoDisabled = false;
   this.reportPictureImage.IsUndoing = false;
   resources.ApplyResources(this.reportPictureImage, "reportPictureImage");
   this.reportPictureImage.Name = "reportPictureImage";
   this.reportPictureImage.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("reportPictureImage.Properties.Appearance.BorderColor")));
   this.reportPictureImage.Properties.Appearance.Options.UseBorderColor = true;
   this.reportPictureImage.Properties.NullText = resources.GetString("reportPictureImage.Properties.NullText");
   this.reportPictureImage.Properties.ShowMenu = false;
   this.reportPictureImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.StretchVertical;
   this.reportPictureImage.ShowModified = true;
   this.reportPictureImage.StyleController = this.layoutControl;
   this.reportPictureImage.UniqueModelMemberIdentifier = null;
   this.reportPictureImage.Validator = null;
   this.reportPictureImage.Value = null;
   // 
   // supportUsbOnly
   // 
   this.supportUsbOnly.EnterMoveNextControl = true;
   this.supportUsbOnly.FormatString = null;
   this.supportUsbOnly.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.supportUsbOnly.IsActive = true;
   this.supportUsbOnly.IsReadOnly = false;
   this.supportUsbOnly.IsUndoing = false;
   resources.ApplyResources(this.supportUsbOnly, "supportUsbOnly");
   this.supportUsbOnly.Name = "supportUsbOnly";
   this.supportUsbOnly.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("supportUsbOnly.Properties.Appearance.BorderColor")));
   this.supportUsbOnly.Properties.Appearance.Options.UseBorderColor = true;
   this.supportUsbOnly.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.supportUsbOnly.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("supportUsbOnly.Properties.Buttons"))))});
   this.supportUsbOnly.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.supportUsbOnly.ShowEmptyElement = false;
   this.supportUsbOnly.StyleController = this.layoutControl;
   this.supportUsbOnly.Validator = null;
   this.supportUsbOnly.Value = null;
   // 
   // deletionConfirmation
   // 
   this.deletionConfirmation.EnterMoveNextControl = true;
   this.deletionConfirmation.FormatString = null;
   this.deletionConfirmation.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.deletionConfirmation.IsActive = true;
   this.deletionConfirmation.IsReadOnly = false;
   this.deletionConfirmation.IsUndoing = false;
   resources.ApplyResources(this.deletionConfirmation, "deletionConfirmation");
   this.deletionConfirmation.Name = "deletionConfirmation";
   this.deletionConfirmation.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("deletionConfirmation.Properties.Appearance.BorderColor")));
   this.deletionConfirmation.Properties.Appearance.Options.UseBorderColor = true;
   this.deletionConfirmation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.deletionConfirmation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deletionConfirmation.Properties.Buttons"))))});
   this.deletionConfirmation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.deletionConfirmation.ShowEmptyElement = false;
   this.deletionConfirmation.StyleController = this.layoutControl;
   this.deletionConfirmation.Validator = null;
   this.deletionConfirmation.Value = null;
   // 
   // storeConfirmation
   // 
   this.storeConfirmation.EnterMoveNextControl = true;
   this.storeConfirmation.FormatString = null;
   this.storeConfirmation.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.storeConfirmation.IsActive = true;
   this.storeConfirmation.IsReadOnly = false;
   this.storeConfirmation.IsUndoing = false;
   resources.ApplyResources(this.storeConfirmation, "storeConfirmation");
   this.storeConfirmation.Name = "storeConfirmation";
   this.storeConfirmation.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("storeConfirmation.Properties.Appearance.BorderColor")));
   this.storeConfirmation.Properties.Appearance.Options.UseBorderColor = true;
   this.storeConfirmation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.storeConfirmation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("storeConfirmation.Properties.Buttons"))))});
   this.storeConfirmation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.storeConfirmation.ShowEmptyElement = false;
   this.storeConfirmation.StyleController = this.layoutControl;
   this.storeConfirmation.Validator = null;
   this.storeConfirmation.Value = null;
   // 
   // systemLanguage
   // 
   this.systemLanguage.EnterMoveNextControl = true;
   this.systemLanguage.FormatString = null;
   this.systemLanguage.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.systemLanguage.IsActive = true;
   this.systemLanguage.IsReadOnly = false;
   this.systemLanguage.IsUndoing = false;
   resources.ApplyResources(this.systemLanguage, "systemLanguage");
   this.systemLanguage.Name = "systemLanguage";
   this.systemLanguage.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("systemLanguage.Properties.Appearance.BorderColor")));
   this.systemLanguage.Properties.Appearance.Options.UseBorderColor = true;
   this.systemLanguage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.systemLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("systemLanguage.Properties.Buttons"))))});
   this.systemLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.systemLanguage.ShowEmptyElement = false;
   this.systemLanguage.StyleController = this.layoutControl;
   this.systemLanguage.Validator = null;
   this.systemLanguage.Value = null;
   // 
   // trackingSystemConfiguration
   // 
   this.trackingSystemConfiguration.EnterMoveNextControl = true;
   this.trackingSystemConfiguration.FormatString = null;
   this.trackingSystemConfiguration.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
   this.trackingSystemConfiguration.IsActive = true;
   this.trackingSystemConfiguration.IsReadOnly = false;
   this.trackingSystemConfiguration.IsUndoing = false;
   resources.ApplyResources(this.trackingSystemConfiguration, "trackingSystemConfiguration");
   this.trackingSystemConfiguration.Name = "trackingSystemConfiguration";
   this.trackingSystemConfiguration.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("trackingSystemConfiguration.Properties.Appearance.BorderColor")));
   this.trackingSystemConfiguration.Properties.Appearance.Options.UseBorderColor = true;
   this.trackingSystemConfiguration.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
   this.trackingSystemConfiguration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trackingSystemConfiguration.Properties.Buttons"))))});
   this.trackingSystemConfiguration.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
   this.trackingSystemConfiguration.ShowEmptyElement = false;
   this.trackingSystemConfiguration.StyleController = this.layoutControl;
   this.trackingSystemConfiguration.Validator = null;
   this.trackingSystemConfiguration.Value = null;
   // 
   // loadPictureButton
   // 
   this.loadPictureButton.IsActive = true;
   this.loadPictureButton.IsReadOnly = true;
   resources.ApplyResources(this.loadPictureButton, "loadPictureButton");
   this.loadPictureButton.Name = "loadPictureButton";
   this.loadPictureButton.StyleController = this.layoutControl;
   // 
   // layoutControlGroup2
   // 
   resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
   this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.emptySpaceItem4});
   this.layoutControlGroup2.Location = new System.Drawing.Point(0, 160);
   this.layoutControlGroup2.Name = "layoutControlGroup2";
   this.layoutControlGroup2.Size = new System.Drawing.Size(940, 68);
   // 
   // layoutControlItem4
   // 
   this.layoutControlItem4.Control = this.trackingSystemConfiguration;
   resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
   this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
   this.layoutControlItem4.Name = "layoutControlItem4";
   this.layoutControlItem4.Size = new System.Drawing.Size(368, 43);
   this.layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);
   // 
   // emptySpaceItem4
   // 
   this.emptySpaceItem4.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
   this.emptySpaceItem4.Location = new System.Drawing.Point(368, 0);
   this.emptySpaceItem4.Name = "emptySpaceItem4";
   this.emptySpaceItem4.Size = new System.Drawing.Size(564, 43);
   this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
   // 
   // Root
   // 
   this.Root.AppearanceItemCaption.Options.UseTextOptions = true;
   this.Root.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
   this.Root.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
   resources.ApplyResources(this.Root, "layoutControlGroup1");
   this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.emptySpaceItem1,
            this.layoutLanguageConfiguration,
            this.layoutControlGroup4,
            this.layoutInstrumentCommunicationGroup,
            this.layoutAutoLoginGroup,
            this.layoutControlGroup5});
   this.Root.Location = new System.Drawing.Point(0, 0);
   this.Root.Name = "Root";
   this.Root.Size = new System.Drawing.Size(960, 750);
   this.Root.TextVisible = false;
   // 
   // layoutControlGroup3
   // 
   resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
   this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem2,
            this.emptySpaceItem3,
            this.layoutDataModificationWarning});
   this.layoutControlGroup3.Location = new System.Drawing.Point(0, 67);
   this.layoutControlGroup3.Name = "layoutControlGroup3";
   this.layoutControlGroup3.Size = new System.Drawing.Size(940, 115);
   // 
   // layoutControlItem3
   // 
   this.layoutControlItem3.Control = this.storeConfirmation;
   resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
   this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
   this.layoutControlItem3.Name = "layoutControlItem3";
   this.layoutControlItem3.Size = new System.Drawing.Size(243, 24);
   this.layoutControlItem3.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem2
   // 
   this.layoutControlItem2.Control = this.deletionConfirmation;
   resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
   this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
   this.layoutControlItem2.Name = "layoutControlItem2";
   this.layoutControlItem2.Size = new System.Drawing.Size(243, 24);
   this.layoutControlItem2.TextSize = new System.Drawing.Size(126, 13);
   // 
   // emptySpaceItem3
   // 
   this.emptySpaceItem3.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
   this.emptySpaceItem3.Location = new System.Drawing.Point(243, 0);
   this.emptySpaceItem3.Name = "emptySpaceItem3";
   this.emptySpaceItem3.Size = new System.Drawing.Size(673, 72);
   this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutDataModificationWarning
   // 
   this.layoutDataModificationWarning.Control = this.dataModificationWarning;
   resources.ApplyResources(this.layoutDataModificationWarning, "layoutDataModificationWarning");
   this.layoutDataModificationWarning.Location = new System.Drawing.Point(0, 48);
   this.layoutDataModificationWarning.Name = "layoutDataModificationWarning";
   this.layoutDataModificationWarning.Size = new System.Drawing.Size(243, 24);
   this.layoutDataModificationWarning.TextSize = new System.Drawing.Size(126, 13);
   // 
   // emptySpaceItem1
   // 
   this.emptySpaceItem1.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
   this.emptySpaceItem1.Location = new System.Drawing.Point(0, 701);
   this.emptySpaceItem1.Name = "emptySpaceItem1";
   this.emptySpaceItem1.Size = new System.Drawing.Size(940, 29);
   this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutLanguageConfiguration
   // 
   resources.ApplyResources(this.layoutLanguageConfiguration, "layoutLanguageConfiguration");
   this.layoutLanguageConfiguration.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLanguageSelection,
            this.emptySpaceItem2});
   this.layoutLanguageConfiguration.Location = new System.Drawing.Point(0, 0);
   this.layoutLanguageConfiguration.Name = "layoutLanguageConfiguration";
   this.layoutLanguageConfiguration.Size = new System.Drawing.Size(940, 67);
   // 
   // layoutLanguageSelection
   // 
   this.layoutLanguageSelection.Control = this.systemLanguage;
   resources.ApplyResources(this.layoutLanguageSelection, "layoutLanguageSelection");
   this.layoutLanguageSelection.Location = new System.Drawing.Point(0, 0);
   this.layoutLanguageSelection.Name = "layoutLanguageSelection";
   this.layoutLanguageSelection.Size = new System.Drawing.Size(371, 24);
   this.layoutLanguageSelection.TextSize = new System.Drawing.Size(126, 13);
   // 
   // emptySpaceItem2
   // 
   this.emptySpaceItem2.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
   this.emptySpaceItem2.Location = new System.Drawing.Point(371, 0);
   this.emptySpaceItem2.Name = "emptySpaceItem2";
   this.emptySpaceItem2.Size = new System.Drawing.Size(545, 24);
   this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutControlGroup4
   // 
   resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
   this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.loadPictureButtonLayoutItem,
            this.emptySpaceItem7,
            this.emptySpaceItem5,
            this.layoutControlItem1,
            this.restoreDefaultPictureLayoutItem,
            this.layoutPageFormat,
            this.layoutControlItem15,
            this.layoutControlItem17,
            this.layoutControlItem18});
   this.layoutControlGroup4.Location = new System.Drawing.Point(0, 321);
   this.layoutControlGroup4.Name = "layoutControlGroup4";
   this.layoutControlGroup4.Size = new System.Drawing.Size(940, 175);
   // 
   // loadPictureButtonLayoutItem
   // 
   this.loadPictureButtonLayoutItem.Control = this.loadPictureButton;
   resources.ApplyResources(this.loadPictureButtonLayoutItem, "layoutControlItem5");
   this.loadPictureButtonLayoutItem.Location = new System.Drawing.Point(509, 0);
   this.loadPictureButtonLayoutItem.Name = "layoutControlItem5";
   this.loadPictureButtonLayoutItem.Size = new System.Drawing.Size(120, 26);
   this.loadPictureButtonLayoutItem.TextSize = new System.Drawing.Size(0, 0);
   this.loadPictureButtonLayoutItem.TextToControlDistance = 0;
   this.loadPictureButtonLayoutItem.TextVisible = false;
   // 
   // emptySpaceItem7
   // 
   this.emptySpaceItem7.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem7, "emptySpaceItem7");
   this.emptySpaceItem7.Location = new System.Drawing.Point(509, 52);
   this.emptySpaceItem7.Name = "emptySpaceItem7";
   this.emptySpaceItem7.Size = new System.Drawing.Size(120, 10);
   this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
   // 
   // emptySpaceItem5
   // 
   this.emptySpaceItem5.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
   this.emptySpaceItem5.Location = new System.Drawing.Point(629, 0);
   this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 24);
   this.emptySpaceItem5.Name = "emptySpaceItem5";
   this.emptySpaceItem5.Size = new System.Drawing.Size(287, 62);
   this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
   this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutControlItem1
   // 
   this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
   this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
   this.layoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
   this.layoutControlItem1.Control = this.reportPictureImage;
   resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
   this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
   this.layoutControlItem1.MinSize = new System.Drawing.Size(138, 24);
   this.layoutControlItem1.Name = "layoutControlItem1";
   this.layoutControlItem1.Size = new System.Drawing.Size(509, 30);
   this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
   this.layoutControlItem1.TextSize = new System.Drawing.Size(126, 13);
   // 
   // restoreDefaultPictureLayoutItem
   // 
   this.restoreDefaultPictureLayoutItem.Control = this.restoreDefaultPicture;
   resources.ApplyResources(this.restoreDefaultPictureLayoutItem, "layoutControlItem6");
   this.restoreDefaultPictureLayoutItem.Location = new System.Drawing.Point(509, 26);
   this.restoreDefaultPictureLayoutItem.Name = "layoutControlItem6";
   this.restoreDefaultPictureLayoutItem.Size = new System.Drawing.Size(120, 26);
   this.restoreDefaultPictureLayoutItem.TextSize = new System.Drawing.Size(0, 0);
   this.restoreDefaultPictureLayoutItem.TextToControlDistance = 0;
   this.restoreDefaultPictureLayoutItem.TextVisible = false;
   // 
   // layoutPageFormat
   // 
   this.layoutPageFormat.Control = this.paperFormat;
   resources.ApplyResources(this.layoutPageFormat, "layoutControlItem7");
   this.layoutPageFormat.Location = new System.Drawing.Point(0, 62);
   this.layoutPageFormat.Name = "layoutControlItem7";
   this.layoutPageFormat.Size = new System.Drawing.Size(916, 24);
   this.layoutPageFormat.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem15
   // 
   this.layoutControlItem15.AppearanceItemCaption.Options.UseTextOptions = true;
   this.layoutControlItem15.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
   this.layoutControlItem15.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
   this.layoutControlItem15.Control = this.reportAddress;
   resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
   this.layoutControlItem15.Location = new System.Drawing.Point(0, 30);
   this.layoutControlItem15.Name = "layoutControlItem15";
   this.layoutControlItem15.Size = new System.Drawing.Size(509, 32);
   this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Default;
   this.layoutControlItem15.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem17
   // 
   this.layoutControlItem17.Control = this.aepTraceSmoothing;
   resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
   this.layoutControlItem17.Location = new System.Drawing.Point(0, 86);
   this.layoutControlItem17.Name = "layoutControlItem17";
   this.layoutControlItem17.Size = new System.Drawing.Size(916, 23);
   this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
   this.layoutControlItem17.TextToControlDistance = 0;
   this.layoutControlItem17.TextVisible = false;
   // 
   // layoutControlItem18
   // 
   this.layoutControlItem18.Control = this.reflexDeflectionPositive;
   resources.ApplyResources(this.layoutControlItem18, "layoutControlItem18");
   this.layoutControlItem18.Location = new System.Drawing.Point(0, 109);
   this.layoutControlItem18.Name = "layoutControlItem18";
   this.layoutControlItem18.Size = new System.Drawing.Size(916, 23);
   this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
   this.layoutControlItem18.TextToControlDistance = 0;
   this.layoutControlItem18.TextVisible = false;
   // 
   // layoutInstrumentCommunicationGroup
   // 
   resources.ApplyResources(this.layoutInstrumentCommunicationGroup, "layoutInstrumentCommunicationGroup");
   this.layoutInstrumentCommunicationGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutSupportUsbOnly,
            this.emptySpaceItem8,
            this.layoutDoUserManagementOnInstrument,
            this.layoutRemoteSystems});
   this.layoutInstrumentCommunicationGroup.Location = new System.Drawing.Point(0, 496);
   this.layoutInstrumentCommunicationGroup.Name = "layoutInstrumentCommunicationGroup";
   this.layoutInstrumentCommunicationGroup.Size = new System.Drawing.Size(940, 115);
   // 
   // layoutSupportUsbOnly
   // 
   this.layoutSupportUsbOnly.Control = this.supportUsbOnly;
   resources.ApplyResources(this.layoutSupportUsbOnly, "layoutSupportUsbOnly");
   this.layoutSupportUsbOnly.Location = new System.Drawing.Point(0, 0);
   this.layoutSupportUsbOnly.Name = "layoutSupportUsbOnly";
   this.layoutSupportUsbOnly.Size = new System.Drawing.Size(249, 24);
   this.layoutSupportUsbOnly.TextSize = new System.Drawing.Size(126, 13);
   // 
   // emptySpaceItem8
   // 
   this.emptySpaceItem8.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem8, "emptySpaceItem8");
   this.emptySpaceItem8.Location = new System.Drawing.Point(249, 0);
   this.emptySpaceItem8.Name = "emptySpaceItem8";
   this.emptySpaceItem8.Size = new System.Drawing.Size(667, 48);
   this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutDoUserManagementOnInstrument
   // 
   this.layoutDoUserManagementOnInstrument.Control = this.doUserManagementOnInstrument;
   resources.ApplyResources(this.layoutDoUserManagementOnInstrument, "layoutDoUserManagementOnInstrument");
   this.layoutDoUserManagementOnInstrument.Location = new System.Drawing.Point(0, 24);
   this.layoutDoUserManagementOnInstrument.Name = "layoutDoUserManagementOnInstrument";
   this.layoutDoUserManagementOnInstrument.Size = new System.Drawing.Size(249, 24);
   this.layoutDoUserManagementOnInstrument.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutRemoteSystems
   // 
   this.layoutRemoteSystems.Control = this.remoteSystems;
   resources.ApplyResources(this.layoutRemoteSystems, "layoutRemoteSystems");
   this.layoutRemoteSystems.Location = new System.Drawing.Point(0, 48);
   this.layoutRemoteSystems.Name = "layoutRemoteSystems";
   this.layoutRemoteSystems.Size = new System.Drawing.Size(916, 24);
   this.layoutRemoteSystems.TextSize = new System.Drawing.Size(126, 13);
   this.layoutRemoteSystems.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
   // 
   // layoutAutoLoginGroup
   // 
   resources.ApplyResources(this.layoutAutoLoginGroup, "layoutAutoLoginGroup");
   this.layoutAutoLoginGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutAutoLogin,
            this.layoutAutoLoginUser,
            this.emptySpaceItem9});
   this.layoutAutoLoginGroup.Location = new System.Drawing.Point(0, 611);
   this.layoutAutoLoginGroup.Name = "layoutAutoLoginGroup";
   this.layoutAutoLoginGroup.Size = new System.Drawing.Size(940, 90);
   // 
   // layoutAutoLogin
   // 
   this.layoutAutoLogin.Control = this.autoLogin;
   resources.ApplyResources(this.layoutAutoLogin, "layoutControlItem8");
   this.layoutAutoLogin.Location = new System.Drawing.Point(0, 0);
   this.layoutAutoLogin.Name = "layoutControlItem8";
   this.layoutAutoLogin.Size = new System.Drawing.Size(249, 23);
   this.layoutAutoLogin.TextSize = new System.Drawing.Size(0, 0);
   this.layoutAutoLogin.TextToControlDistance = 0;
   this.layoutAutoLogin.TextVisible = false;
   // 
   // layoutAutoLoginUser
   // 
   this.layoutAutoLoginUser.Control = this.autoLoginUser;
   resources.ApplyResources(this.layoutAutoLoginUser, "layoutAutoLoginUser");
   this.layoutAutoLoginUser.Location = new System.Drawing.Point(0, 23);
   this.layoutAutoLoginUser.Name = "layoutAutoLoginUser";
   this.layoutAutoLoginUser.Size = new System.Drawing.Size(249, 24);
   this.layoutAutoLoginUser.TextSize = new System.Drawing.Size(126, 13);
   // 
   // emptySpaceItem9
   // 
   this.emptySpaceItem9.AllowHotTrack = false;
   resources.ApplyResources(this.emptySpaceItem9, "emptySpaceItem9");
   this.emptySpaceItem9.Location = new System.Drawing.Point(249, 0);
   this.emptySpaceItem9.Name = "emptySpaceItem9";
   this.emptySpaceItem9.Size = new System.Drawing.Size(667, 47);
   this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
   // 
   // layoutControlGroup5
   // 
   resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
   this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layoutControlItem9,
            this.layoutControlItem14,
            this.layoutControlItem16});
   this.layoutControlGroup5.Location = new System.Drawing.Point(0, 182);
   this.layoutControlGroup5.Name = "layoutControlGroup5";
   this.layoutControlGroup5.Size = new System.Drawing.Size(940, 139);
   // 
   // layoutControlItem13
   // 
   this.layoutControlItem13.Control = this.directPrintOutputType;
   resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
   this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
   this.layoutControlItem13.Name = "layoutControlItem13";
   this.layoutControlItem13.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem13.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem9
   // 
   this.layoutControlItem9.Control = this.directPrintReportCategory;
   resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
   this.layoutControlItem9.Location = new System.Drawing.Point(0, 48);
   this.layoutControlItem9.Name = "layoutControlItem9";
   this.layoutControlItem9.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem9.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem14
   // 
   this.layoutControlItem14.Control = this._directPrintDataFolder;
   resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
   this.layoutControlItem14.Location = new System.Drawing.Point(0, 24);
   this.layoutControlItem14.Name = "layoutControlItem14";
   this.layoutControlItem14.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem14.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem16
   // 
   this.layoutControlItem16.Control = this._printFileNamePattern;
   resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
   this.layoutControlItem16.Location = new System.Drawing.Point(0, 72);
   this.layoutControlItem16.Name = "layoutControlItem16";
   this.layoutControlItem16.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem16.TextSize = new System.Drawing.Size(126, 13);
   // 
   // layoutControlItem10
   // 
   this.layoutControlItem10.Control = this.directPrintReportCategory;
   resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
   this.layoutControlItem10.Location = new System.Drawing.Point(0, 87);
   this.layoutControlItem10.Name = "layoutControlItem9";
   this.layoutControlItem10.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem10.TextSize = new System.Drawing.Size(126, 13);
   this.layoutControlItem10.TextToControlDistance = 5;
   // 
   // layoutControlItem11
   // 
   this.layoutControlItem11.Control = this.directPrintReportCategory;
   resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
   this.layoutControlItem11.Location = new System.Drawing.Point(0, 87);
   this.layoutControlItem11.Name = "layoutControlItem9";
   this.layoutControlItem11.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem11.TextSize = new System.Drawing.Size(126, 13);
   this.layoutControlItem11.TextToControlDistance = 5;
   // 
   // layoutControlItem12
   // 
   this.layoutControlItem12.Control = this.directPrintReportCategory;
   resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
   this.layoutControlItem12.Location = new System.Drawing.Point(0, 87);
   this.layoutControlItem12.Name = "layoutControlItem9";
   this.layoutControlItem12.Size = new System.Drawing.Size(916, 24);
   this.layoutControlItem12.TextSize = new System.Drawing.Size(126, 13);
   this.layoutControlItem12.TextToControlDistance = 5;
   // 
   // SystemConfigurationViewer
   // 
   resources.ApplyResources(this, "$this");
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.layoutControl);
   this.Name = "SystemConfigurationViewer";
   ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
   this.layoutControl.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.reflexDeflectionPositive.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.aepTraceSmoothing.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this._printFileNamePattern.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.reportAddress.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this._directPrintDataFolder.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.directPrintOutputType.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.directPrintReportCategory.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.remoteSystems.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.autoLoginUser.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.autoLogin.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.doUserManagementOnInstrument.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.paperFormat.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.dataModificationWarning.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.reportPictureImage.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.supportUsbOnly.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.deletionConfirmation.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.storeConfirmation.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.systemLanguage.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.trackingSystemConfiguration.Properties)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutDataModificationWarning)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutLanguageConfiguration)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutLanguageSelection)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.loadPictureButtonLayoutItem)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.restoreDefaultPictureLayoutItem)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutPageFormat)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentCommunicationGroup)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutSupportUsbOnly)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutDoUserManagementOnInstrument)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutRemoteSystems)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLoginGroup)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLogin)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutAutoLoginUser)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
   this.ResumeLayout(false);

  }
  #endregion
 }
}
