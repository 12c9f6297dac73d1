using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace QuareVel.InstrumentManagement.Contracts.ViewModels
{
    /// <summary>
    /// Present an overview of instruments associated with an organization.
    /// </summary>
    public interface IClientSearchViewModel
    {
        #region properties
        /// <summary>
         /// Gets the Instrument search results.
         /// </summary>
        /// <value> The search results. </value>
        ObservableCollection<IClient> SearchResults { get; }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        string SearchText { get; set; }

        /// <summary>
        /// Not nullable, unlike ApplicationClient.SiteId, so it always holds a Guid, possibly
        /// Guid.Empty.
        /// </summary>
        Guid SiteId { get; set; }

        /// <summary>
        /// A Guid, not the InstrumentTypes enum, so filter values are compared as signatures, not
        /// as numeric codes.
        /// </summary>
        Guid InstrumentType { get; set; }
        #endregion

        #region commands
        /// <summary>
        /// Gets the search command.
        /// Search within the database for client data.
        /// </summary>
        /// <value>The search command.</value>
        ICommand SearchCommand { get; }

        /// <summary>
        /// Gets the reset search command.
        /// </summary>
        /// <value>
        /// The reset search command.
        /// </value>
        ICommand ResetSearchCommand { get; }

        /// <summary>
        /// Unlike the two search commands, this one acts on a single client rather than on the
        /// result list.
        /// </summary>
        ICommand ShowInstrumentDetailsCommand { get; }

        #endregion
    }
}
