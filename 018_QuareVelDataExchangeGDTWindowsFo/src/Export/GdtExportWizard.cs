/*
 * Runs a three-page wizard that executes the view model's export command and reports the outcome.
 * The constructor fills the radio group with the view model's source selectors and wires the
 * wizard and view-model events. Start stores the start parameters and creates the wizard's event
 * log. Moving forward onto the exporting page builds a parameter set from those parameters and the
 * chosen selector, then executes the command. The view model's ExportCompleted event, or an
 * exception from Execute, routes to the completion page; its texts depend on whether the log holds
 * errors. Suspend merges the view model's log into the wizard's own.
 */
using QuareVel.DataExchange.GDT.WindowsForms.Properties;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using QuareVel.ViewModel;

namespace QuareVel.DataExchange.GDT.WindowsForms.Export
{
	#region Class GdtExportWizard

	[ToolboxItem( false )]
	public class GdtExportWizard : UserInterfaceModule, IConsumeProgressInformation
	{
		#region Private and Internal Fields

		/// <summary>
		/// Read once in the constructor; when it is null, Start returns false and a forward move
		/// onto the exporting page does nothing.
		/// </summary>
		private readonly ICommand _exportDataCommand;
		private readonly FileDataExchangeViewModel _communicationViewModel;

		private readonly IDialogService _dialogService;

		private bool _pageChangedHandled;

		/// <summary>
		/// Replaced on each Start through SubscribeProgressInformation; receives an exception
		/// thrown by Execute and, on Suspend, the view model's entries.
		/// </summary>
		private EventLog _eventLog;
		/// <summary>
		/// Holds the Start argument when it is a CommandParameterSet, otherwise null; every export
		/// parameter set is built from it.
		/// </summary>
		private CommandParameterSet _startModuleParameters;

		#endregion Private and Internal Fields

		#region Designer Fields

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraWizard.WizardControl exportWizzardControl;
		private DevExpress.XtraWizard.WelcomeWizardPage pageSelectExportType;
		private DevExpress.XtraEditors.RadioGroup exportSelection;
		private DevExpress.XtraWizard.CompletionWizardPage pageExportCompletion;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutExportSelection;
		private DevExpress.XtraLayout.LayoutControl layoutFinishingExportControl;
		private DevExpress.XtraLayout.LayoutControlGroup layoutFinsishingExportGroup;
		private DevExpress.XtraWizard.WizardPage pageExporting;
		private DevExpress.XtraLayout.LayoutControl layoutPageExporting;
		private DevExpress.XtraEditors.LabelControl progressDetailDescription;
		private DevExpress.XtraEditors.MarqueeProgressBarControl exportingProgressBar;
		private DevExpress.XtraLayout.LayoutControlGroup layoutPageExportingGroup;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutExportProgressDetails;
		private DevExpress.XtraEditors.LabelControl completionDetailText;
		private DevExpress.XtraLayout.LayoutControlItem layoutCompletionDetailText;

		#endregion Designer Fields

		#region Constructors

		public GdtExportWizard()
			: this( new GdtDataExchangeViewModel(), new DialogService() )
		{
		}
		
		public GdtExportWizard( FileDataExchangeViewModel communicationViewModel, IDialogService dialogService )
		{
			Contract.Requires<ArgumentNullException>( communicationViewModel != null, "communicationViewModel != null" );
			Contract.Requires<ArgumentNullException>( dialogService != null, "dialogService != null" );

			_dialogService = dialogService;

			// Must come before the wiring below, because the designer fields it creates are null
			// until it runs.
			InitializeComponent();

			_communicationViewModel = communicationViewModel;
			_communicationViewModel.PropertyChanged += OnViewModelPropertyChanged;
			_communicationViewModel.ExportCompleted += OnExportCompleted;

			_exportDataCommand = _communicationViewModel.ExportDataCommand;

			exportWizzardControl.SelectedPageChanging += OnWizardPageChanging;
			exportWizzardControl.SelectedPageChanging += OnWizardPageChanged;
			VisibleChanged += OnVisibilityChanged;
			exportWizzardControl.UseCancelButton = false;
			exportWizzardControl.FinishClick += OnWizardFinishClick;
			exportWizzardControl.CancelClick += OnWizardCancelClick;

			// Clearing drops the item the designer loads from resources, so only the view model's
			// selectors are offered, each item carrying the selector itself as its value.
			exportSelection.Properties.Items.Clear();
			foreach( DataExchangeSourceSelector selector in _communicationViewModel.DataExchangeSourceSelectors )
			{
				exportSelection.Properties.Items.Add( new RadioGroupItem( selector, selector.Name ) );
			}

			// With three selectors, index 2 (the last) starts selected; an empty list leaves
			// nothing selected.
			if( exportSelection.Properties.Items.Count > 0 )
			{
				exportSelection.SelectedIndex = exportSelection.Properties.Items.Count - 1;
			}
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Succeeds only when both the view model and its export command exist.
		/// </summary>
		public override bool Start( object obj = null )
		{
			_startModuleParameters = obj as CommandParameterSet;

			if( _communicationViewModel != null && _exportDataCommand != null )
			{
				SubscribeProgressInformation( _communicationViewModel );

				return true;
			}

			return false;
		}

		/// <summary>
		/// Copies the view model's log entries into the wizard's log before detaching and
		/// suspending the base module.
		/// </summary>
		public override bool Suspend( bool force = false )
		{
			if( _communicationViewModel.EventLog != null )
			{
				EventLogHelper.Add( _eventLog, _communicationViewModel.EventLog );
			}

			UnsubscribeProgressInformation( _communicationViewModel );

			return base.Suspend( force );
		}

		public void SubscribeProgressInformation( IProvideProgressInformation provider )
		{
			// A null provider leaves the current event log in place.
			if( provider == null )
			{
				return;
			}

			_eventLog = EventLogHelper.Create();
		}

		public void UnsubscribeProgressInformation( IProvideProgressInformation provider )
		{
		}

		private void OnViewModelPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
		}

		private void OnExportCompleted( object sender, EventArgs e )
		{
			RouteToCompletionPage( _communicationViewModel.EventLog );
		}

		/// <summary>
		/// Picks the texts first, then applies them and switches page inside one delegate so the
		/// updates happen together.
		/// </summary>
		private void RouteToCompletionPage( EventLog eventLog )
		{
			string title;
			string detail;

			// If two errors are logged, the first one's text becomes the detail under the failed
			// title.
			List<EventInformation> errors = EventLogHelper.Entries( eventLog, EventSeverity.Error ).ToList();
			if( errors.Any() )
			{
				title = Resources.GdtExportAssistant_ExportFailedText;
				detail = errors.First().Text;
			}
			else
			{
				title = Resources.GdtExportAssistant_ExportCompleteText;
				detail = Resources.GdtExportAssistant_ExportSuccessfulText;
			}

			VoidDelegate updateDelegate = ( ) =>
			{
				pageExportCompletion.Text = title;
				completionDetailText.Text = detail;
				exportWizzardControl.SelectedPage = pageExportCompletion;
			};

			// When a handle exists, BeginInvoke queues the update on the UI thread and it runs
			// after the current handler returns; otherwise it runs at once.
			if( InvokeRequired || IsHandleCreated )
			{
				BeginInvoke( updateDelegate );
			}
			else
			{
				updateDelegate();
			}
		}

		/// <summary>
		/// Locks navigation by target page: no Back from the first or completion page, and neither
		/// Back nor Next while exporting.
		/// </summary>
		private void OnWizardPageChanging( object sender, WizardPageChangingEventArgs e )
		{
			if( _pageChangedHandled )
			{
				return;
			}

			if( e.Page == pageSelectExportType )
			{
				pageSelectExportType.AllowBack = false;
			}

			if( e.Page == pageExporting )
			{
				pageExporting.AllowBack = false;
				pageExporting.AllowNext = false;
			}

			if( e.Page == pageExportCompletion )
			{
				pageExportCompletion.AllowBack = false;
			}
		}

		private void OnWizardPageChanged( object sender, WizardPageChangingEventArgs e )
		{
			// Only a forward move onto the exporting page starts an export.
			if( e.Page != pageExporting || e.Direction != Direction.Forward )
			{
				return;
			}

			if( _exportDataCommand == null )
			{
				return;
			}

			// Cancel stays off during the export and comes back, with Back, only when CanExecute
			// refuses.
			pageExporting.AllowCancel = false;

			var exportCommandParameters = new CommandParameterSet( _startModuleParameters );
			exportCommandParameters.Add( "FileName", string.Empty );
			// The selected item's value is the DataExchangeSourceSelector added in the
			// constructor.
			exportCommandParameters.Add( "SourceSelector", exportSelection.Properties.Items[ exportSelection.SelectedIndex ].Value as DataExchangeSourceSelector );

			// NOTE:This code provides some event handling i such cases where the command could not
			//      be called because of an exception. Because Exceptions are difficult to control
			//      in BackgroundMethods, which all commands normally use.
			if( _exportDataCommand.CanExecute( exportCommandParameters ) )
			{
				try
				{
					_exportDataCommand.Execute( exportCommandParameters );
				}
				catch( System.Exception ex )
				{
					// Logging the exception as an error makes RouteToCompletionPage show the
					// failed title with this message.
					EventLogHelper.Add( _eventLog, EventSeverity.Error, string.Format( QuareVel.Properties.AppResources.Export_FailureWhileExportingData, ex.Message ), ex );
					RouteToCompletionPage( _eventLog );
				}
			}
			else
			{
				// The user stays on the exporting page and may go back or cancel.
				pageExporting.AllowBack = true;
				pageExporting.AllowCancel = true;
			}
		}

		/// <summary>
		/// Closes the host only when the wizard's direct parent is a Form.
		/// </summary>
		private void OnWizardFinishClick( object sender, CancelEventArgs e )
		{
			var enclosingForm = Parent as Form;
			if( enclosingForm != null )
			{
				enclosingForm.Close();
			}
		}

		private void OnWizardCancelClick( object sender, CancelEventArgs e )
		{
		}

		/// <summary>
		/// Every visibility change, whether showing or hiding, returns the wizard to the selection
		/// page.
		/// </summary>
		private void OnVisibilityChanged( object sender, EventArgs e )
		{
			if( exportWizzardControl != null )
			{
				exportWizzardControl.SelectedPage = pageSelectExportType;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GdtExportWizard ) );
			exportWizzardControl = new DevExpress.XtraWizard.WizardControl();
			pageSelectExportType = new DevExpress.XtraWizard.WelcomeWizardPage();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			exportSelection = new DevExpress.XtraEditors.RadioGroup();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutExportSelection = new DevExpress.XtraLayout.LayoutControlItem();
			pageExportCompletion = new DevExpress.XtraWizard.CompletionWizardPage();
			layoutFinishingExportControl = new DevExpress.XtraLayout.LayoutControl();
			completionDetailText = new DevExpress.XtraEditors.LabelControl();
			layoutFinsishingExportGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutCompletionDetailText = new DevExpress.XtraLayout.LayoutControlItem();
			pageExporting = new DevExpress.XtraWizard.WizardPage();
			layoutPageExporting = new DevExpress.XtraLayout.LayoutControl();
			progressDetailDescription = new DevExpress.XtraEditors.LabelControl();
			exportingProgressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			layoutPageExportingGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutExportProgressDetails = new DevExpress.XtraLayout.LayoutControlItem();
			( (System.ComponentModel.ISupportInitialize)exportWizzardControl ).BeginInit();
			exportWizzardControl.SuspendLayout();
			pageSelectExportType.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)layoutControl1 ).BeginInit();
			layoutControl1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)exportSelection.Properties ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutControlGroup1 ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutExportSelection ).BeginInit();
			pageExportCompletion.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)layoutFinishingExportControl ).BeginInit();
			layoutFinishingExportControl.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)layoutFinsishingExportGroup ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutCompletionDetailText ).BeginInit();
			pageExporting.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)layoutPageExporting ).BeginInit();
			layoutPageExporting.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)exportingProgressBar.Properties ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutPageExportingGroup ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutControlItem1 ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)layoutExportProgressDetails ).BeginInit();
			SuspendLayout();
			// 
			// exportWizzardControl
			// 
			exportWizzardControl.Appearance.PageTitle.Options.UseTextOptions = true;
			exportWizzardControl.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			exportWizzardControl.Controls.Add( pageSelectExportType );
			exportWizzardControl.Controls.Add( pageExportCompletion );
			exportWizzardControl.Controls.Add( pageExporting );
			resources.ApplyResources( exportWizzardControl, "exportWizzardControl" );
			exportWizzardControl.Name = "exportWizzardControl";
			exportWizzardControl.Pages.AddRange( new DevExpress.XtraWizard.BaseWizardPage[] { pageSelectExportType, pageExporting, pageExportCompletion } );
			exportWizzardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
			// 
			// pageSelectExportType
			// 
			pageSelectExportType.Controls.Add( layoutControl1 );
			pageSelectExportType.Name = "pageSelectExportType";
			resources.ApplyResources( pageSelectExportType, "pageSelectExportType" );
			// 
			// layoutControl1
			// 
			layoutControl1.Controls.Add( exportSelection );
			resources.ApplyResources( layoutControl1, "layoutControl1" );
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
			layoutControl1.Root = layoutControlGroup1;
			// 
			// exportSelection
			// 
			resources.ApplyResources( exportSelection, "exportSelection" );
			exportSelection.Name = "exportSelection";
			exportSelection.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem( resources.GetObject( "exportSelection.Properties.Items" ), resources.GetString( "exportSelection.Properties.Items1" ) ) } );
			exportSelection.StyleController = layoutControl1;
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources( layoutControlGroup1, "layoutControlGroup1" );
			layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] { layoutExportSelection } );
			layoutControlGroup1.Location = new System.Drawing.Point( 0, 0 );
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Size = new System.Drawing.Size( 340, 158 );
			layoutControlGroup1.TextVisible = false;
			// 
			// layoutExportSelection
			// 
			layoutExportSelection.Control = exportSelection;
			resources.ApplyResources( layoutExportSelection, "layoutExportSelection" );
			layoutExportSelection.Location = new System.Drawing.Point( 0, 0 );
			layoutExportSelection.MaxSize = new System.Drawing.Size( 0, 86 );
			layoutExportSelection.MinSize = new System.Drawing.Size( 54, 86 );
			layoutExportSelection.Name = "layoutExportSelection";
			layoutExportSelection.Size = new System.Drawing.Size( 320, 138 );
			layoutExportSelection.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutExportSelection.TextSize = new System.Drawing.Size( 0, 0 );
			layoutExportSelection.TextToControlDistance = 0;
			layoutExportSelection.TextVisible = false;
			// 
			// pageExportCompletion
			// 
			pageExportCompletion.Controls.Add( layoutFinishingExportControl );
			pageExportCompletion.Name = "pageExportCompletion";
			resources.ApplyResources( pageExportCompletion, "pageExportCompletion" );
			// 
			// layoutFinishingExportControl
			// 
			layoutFinishingExportControl.Controls.Add( completionDetailText );
			resources.ApplyResources( layoutFinishingExportControl, "layoutFinishingExportControl" );
			layoutFinishingExportControl.Name = "layoutFinishingExportControl";
			layoutFinishingExportControl.OptionsView.UseDefaultDragAndDropRendering = false;
			layoutFinishingExportControl.Root = layoutFinsishingExportGroup;
			// 
			// completionDetailText
			// 
			resources.ApplyResources( completionDetailText, "completionDetailText" );
			completionDetailText.Name = "completionDetailText";
			completionDetailText.StyleController = layoutFinishingExportControl;
			// 
			// layoutFinsishingExportGroup
			// 
			resources.ApplyResources( layoutFinsishingExportGroup, "layoutFinsishingExportGroup" );
			layoutFinsishingExportGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutFinsishingExportGroup.GroupBordersVisible = false;
			layoutFinsishingExportGroup.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] { layoutCompletionDetailText } );
			layoutFinsishingExportGroup.Location = new System.Drawing.Point( 0, 0 );
			layoutFinsishingExportGroup.Name = "layoutFinsishingExportGroup";
			layoutFinsishingExportGroup.Size = new System.Drawing.Size( 340, 158 );
			layoutFinsishingExportGroup.TextVisible = false;
			// 
			// layoutCompletionDetailText
			// 
			layoutCompletionDetailText.Control = completionDetailText;
			resources.ApplyResources( layoutCompletionDetailText, "layoutCompletionDetailText" );
			layoutCompletionDetailText.Location = new System.Drawing.Point( 0, 0 );
			layoutCompletionDetailText.Name = "layoutCompletionDetailText";
			layoutCompletionDetailText.Size = new System.Drawing.Size( 320, 138 );
			layoutCompletionDetailText.TextSize = new System.Drawing.Size( 0, 0 );
			layoutCompletionDetailText.TextToControlDistance = 0;
			layoutCompletionDetailText.TextVisible = false;
			// 
			// pageExporting
			// 
			pageExporting.Controls.Add( layoutPageExporting );
			pageExporting.Name = "pageExporting";
			resources.ApplyResources( pageExporting, "pageExporting" );
			// 
			// layoutPageExporting
			// 
			layoutPageExporting.Controls.Add( progressDetailDescription );
			layoutPageExporting.Controls.Add( exportingProgressBar );
			resources.ApplyResources( layoutPageExporting, "layoutPageExporting" );
			layoutPageExporting.Name = "layoutPageExporting";
			layoutPageExporting.OptionsView.UseDefaultDragAndDropRendering = false;
			layoutPageExporting.Root = layoutPageExportingGroup;
			// 
			// progressDetailDescription
			// 
			resources.ApplyResources( progressDetailDescription, "progressDetailDescription" );
			progressDetailDescription.Name = "progressDetailDescription";
			progressDetailDescription.StyleController = layoutPageExporting;
			// 
			// exportingProgressBar
			// 
			resources.ApplyResources( exportingProgressBar, "exportingProgressBar" );
			exportingProgressBar.Name = "exportingProgressBar";
			exportingProgressBar.StyleController = layoutPageExporting;
			// 
			// layoutPageExportingGroup
			// 
			resources.ApplyResources( layoutPageExportingGroup, "layoutPageExportingGroup" );
			layoutPageExportingGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutPageExportingGroup.GroupBordersVisible = false;
			layoutPageExportingGroup.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutExportProgressDetails } );
			layoutPageExportingGroup.Location = new System.Drawing.Point( 0, 0 );
			layoutPageExportingGroup.Name = "layoutPageExportingGroup";
			layoutPageExportingGroup.Size = new System.Drawing.Size( 340, 158 );
			layoutPageExportingGroup.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = exportingProgressBar;
			resources.ApplyResources( layoutControlItem1, "layoutControlItem1" );
			layoutControlItem1.Location = new System.Drawing.Point( 0, 0 );
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size( 320, 22 );
			layoutControlItem1.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem1.TextToControlDistance = 0;
			layoutControlItem1.TextVisible = false;
			// 
			// layoutExportProgressDetails
			// 
			layoutExportProgressDetails.Control = progressDetailDescription;
			resources.ApplyResources( layoutExportProgressDetails, "layoutExportProgressDetails" );
			layoutExportProgressDetails.Location = new System.Drawing.Point( 0, 22 );
			layoutExportProgressDetails.Name = "layoutExportProgressDetails";
			layoutExportProgressDetails.Size = new System.Drawing.Size( 320, 116 );
			layoutExportProgressDetails.TextSize = new System.Drawing.Size( 0, 0 );
			layoutExportProgressDetails.TextToControlDistance = 0;
			layoutExportProgressDetails.TextVisible = false;
			// 
			// GdtExportWizard
			// 
			resources.ApplyResources( this, "$this" );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add( exportWizzardControl );
			Name = "GdtExportWizard";
			( (System.ComponentModel.ISupportInitialize)exportWizzardControl ).EndInit();
			exportWizzardControl.ResumeLayout( false );
			pageSelectExportType.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)layoutControl1 ).EndInit();
			layoutControl1.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)exportSelection.Properties ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutControlGroup1 ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutExportSelection ).EndInit();
			pageExportCompletion.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)layoutFinishingExportControl ).EndInit();
			layoutFinishingExportControl.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)layoutFinsishingExportGroup ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutCompletionDetailText ).EndInit();
			pageExporting.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)layoutPageExporting ).EndInit();
			layoutPageExporting.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)exportingProgressBar.Properties ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutPageExportingGroup ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutControlItem1 ).EndInit();
			( (System.ComponentModel.ISupportInitialize)layoutExportProgressDetails ).EndInit();
			ResumeLayout( false );
		}

		/// <summary>
		/// Parameterless signature for the completion-page update handed to BeginInvoke.
		/// </summary>
		private delegate void VoidDelegate();

		#endregion Methods
	}

	#endregion Class GdtExportWizard
}
