/*
 * Holds the currently selected Mire result for the user interface as a singleton model. A
 * SingleSelectionModelHelper loads entities through TestInformationAdapter and reports its changes
 * to OnModelChanged. OnModelChanged republishes them to Changed subscribers as SelectionChanged
 * events carrying the selected item. The selection is replaced by the first loaded item whenever a
 * patient-manager change for a Mire test is handled or Refresh runs.
 */
using System.Linq;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
namespace QuareVel.Mire
{
  public class MireTestManager : IModel
  {
    #region Logger

    private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(MireTestManager));

    #endregion

    private readonly SingleSelectionModelHelper<MireTestInformation, TestInformationAdapter> detailDataModelHelper;

    #region Singleton 

    public static MireTestManager Instance
    {
      get
      {
        return Singleton.Singleton<MireTestManager>.Instance;
      }
    }

    #endregion 

    #region Construction 

    private MireTestManager()
    {
      // The helper's callback is OnModelChanged, so every helper change reaches the Changed
      // subscribers.
      this.detailDataModelHelper = new SingleSelectionModelHelper<MireTestInformation, TestInformationAdapter>(this.OnModelChanged);
    }

    #endregion 

    #region Event Handling 

    private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
    {
      // Only events about an AudiologyTestInformation whose signature is the Mire test signature
      // are handled; all others are ignored.
      if (e != null && e.Type.Equals(typeof(AudiologyTestInformation)))
      {
        if (e.ChangedObject is AudiologyTestInformation)
        {
          AudiologyTestInformation audiologyTest = e.ChangedObject as AudiologyTestInformation;
          if (audiologyTest.TestTypeSignature == MireTestInformation.TestTypeSignature)
          {
            // Mire rows whose AudiologyTestId equals the test's TestDetailId are loaded. The first
            // match becomes the selection, or null if there is none.
            detailDataModelHelper.LoadItems((adapter) => { return adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId); });
            detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
          }
        }
      }
    }

    private void OnModelChanged(object sender, ModelChangedEventArgs e)
    {
      if (this.ModelChanged != null && e.Type.Equals(typeof(MireTestInformation)))
      {
        this.ModelChanged(sender, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
      }
    }

    #endregion

    #region IModel Members

    private event System.EventHandler<ModelChangedEventArgs> ModelChanged;

    public event System.EventHandler<ModelChangedEventArgs> Changed
    {
      add
      {
        // A new subscriber is called at once with the current selection, possibly null, before it
        // is added, so it needs no separate initial read.
        value(this, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
        this.ModelChanged += value;
      }
      remove
      {
        this.ModelChanged -= value;
      }
    }

    #endregion IModel Members

    public void Refresh()
    {
      // Reload data
      if (this.detailDataModelHelper.SelectedItem != null)
      {
        MireTestInformation currentDetailTest = this.detailDataModelHelper.SelectedItem;

        // Reloads by the selected item's AudiologyTestId and then selects the first match or null.
        // With no selection, nothing is reloaded.
        this.detailDataModelHelper.LoadItems((adapter) => { return adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId); });
        this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
      }
    }

  }
}
