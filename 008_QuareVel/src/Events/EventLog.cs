using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using QuareVel.Annotations;

namespace QuareVel.Events
{
    /// <summary>
    /// PropertyChanged is raised only by the three navigation properties; the mapped properties
    /// raise nothing.
    /// </summary>
    public class EventLog : INotifyPropertyChanged
    {
        #region Mapped Properties

        public virtual Guid Id { get; set; }
        public virtual Guid? ReferenceId { get; set; }
        public virtual Guid? ParentId { get; set; }
        public virtual string Name { get; set; }
        [Localizable(true)]
        public virtual string Summary { get; set; }
        public virtual DateTime? Created { get; set; }
        public virtual DateTime? Modified { get; set; }

        #endregion

        #region Public Properties

        private ObservableCollection<EventInformation> _eventInformations;

        private EventLog _parentEventLog;

        private ObservableCollection<EventLog> _childEventLogs;

        /// <summary>
        /// Gets or sets the event informations.
        /// </summary>
        /// <value>
        /// The event informations.
        /// </value>
        public virtual ObservableCollection<EventInformation> EventInformations
        {
            get { return _eventInformations; }
            set
            {
                _eventInformations = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the parent event log.
        /// </summary>
        /// <value>
        /// The parent event log.
        /// </value>
        public virtual EventLog ParentEventLog
        {
            get { return _parentEventLog; }
            set
            {
                _parentEventLog = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the child event logs.
        /// </summary>
        /// <value>
        /// The child event logs.
        /// </value>
        public virtual ObservableCollection<EventLog> ChildEventLogs
        {
            get { return _childEventLogs; }
            set
            {
                // Assigning the same collection instance raises no notification. The other two
                // setters notify on every assignment, even when the value is unchanged.
                if (Equals(value, _childEventLogs))
                {
                    return;
                }
                _childEventLogs = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public EventLog()
        {
        }

        #region Property Change

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] [Localizable(false)] string propertyName = null)
        {
            // Copying the handler first means an unsubscribe between the check and the call cannot
            // cause a null reference.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

    /// <summary>
    /// An class for considering values, e.g. if an admin has to run through step-by-step 
    /// somekinds of analysis/considerations of the found values ...
    /// 
    /// This class is the plan to be a thing of a "database storable audit-trail"
    /// ... so this is for user notification "is this value okay for you?" 
    /// and the user answered "YES" or "NO", which is will be logged to the audit-trail
    /// 
    /// So, while "loop-through" different event logs, you will be able to aggregate the values information
    /// into e.g. an DataGrid and take an evaluation of the results.
    /// </summary>
    public class EventConsideration : EventInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventConsideration" /> class.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="consideration">The consideration.</param>
        public EventConsideration(EventSeverity severity, string consideration)
        {
            // Only severity and text are set. TimeStamp stays DateTime.MinValue, so in a dump this
            // entry sorts before entries created through EventLogHelper.Add.
            ESeverity = severity;
            Text = consideration;
        }
    }

    /// <summary>
    /// The debugger display shows the stored int Severity, not the enum name.
    /// </summary>
    [DebuggerDisplay("{Severity} {Text}")]
    public class EventInformation
    {
        public EventInformation() { }

        #region Mapped Properties

        public virtual long Id { get; set; }
        public virtual Guid EventLogId { get; set; }
        public virtual DateTime TimeStamp { get; set; }
        public virtual int? Severity { get; set; }
        public EventSeverity? ESeverity
        {
            get
            {
                // ESeverity is a view over the stored int Severity. Any int passes through the
                // cast, including values the enum does not define.
                return Severity.HasValue ? (EventSeverity)Severity.Value : (EventSeverity?)null;
            }
            set
            {
                Severity = value.HasValue ? (int)value.Value : (int?)null;
            }
        }
        public virtual string Text { get; set; }
        public byte[] Data { get; set; }
        public virtual DateTime? Created { get; set; }
        public virtual DateTime? Modified { get; set; }
        public virtual EventLog EventLog { get; set; }

        #endregion
    }
}
