using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;

namespace QuareVel.Events
{
    /// <summary>
    /// Static helpers for EventLog. The mutating methods require non-null arguments and
    /// collections. The query methods accept null and return false, 0 or null instead.
    /// </summary>
    public static class EventLogHelper
    {
        /// <summary>
        /// Adds a new event information.
        /// </summary>
        /// <param name="eventLog">A new event log</param>
        /// <param name="severity">The severity.</param>
        /// <param name="text">The event message text.</param>
        /// <param name="exception">The exception (optional).</param>
        public static void Add(this EventLog eventLog, EventSeverity severity, [Localizable(true)]string text,  System.Exception exception  = null)
        {
            // With Code Contracts rewriting enabled, a broken precondition throws
            // ArgumentNullException.
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(eventLog.EventInformations != null);
            Contract.Requires<ArgumentNullException>(text != null);

            // The main entry always gets an empty array for Data, never null.
            var data = new byte[] {};

            // create a new event and copy the important exception informations
            if (exception != null)
            {
                var e = new EventInformation
                {
                    ESeverity = EventSeverity.Detail,
                    Text = exception.Message,
                    EventLogId = eventLog.Id,
                    TimeStamp = DateTime.Now
                };
                eventLog.EventInformations.Add(e);
            }
            var eventInfo = new EventInformation
            {
                ESeverity = severity,
                Text = text,
                Data = data,
                EventLogId = eventLog.Id,
                TimeStamp = DateTime.Now
            };
            eventLog.EventInformations.Add(eventInfo);
        }

        public static void AddRange(this EventLog eventLog, IEnumerable<EventInformation> eventInformation)
        {
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(eventLog.EventInformations != null);
            Contract.Requires<ArgumentNullException>(eventInformation != null);

            // Null items are skipped. The others are added unchanged, so their EventLogId and
            // TimeStamp are not reassigned.
            foreach (var e in eventInformation)
            {
                if (e != null)
                {
                    eventLog.EventInformations.Add(e);
                }
            }
        }

        /// <summary>
        /// Determines whether the specified event log any entries.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        /// <returns></returns>
        public static bool Any(EventLog eventLog)
        {
            // A null log or a null collection counts as having no entries.
            return eventLog != null && eventLog.EventInformations != null && eventLog.EventInformations.Any();
        }

        /// <summary>
        /// Determines whether the specified event log contains at least one entry which matches the severity level.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        /// <param name="severityLevel">The severity level.</param>
        /// <returns></returns>
        public static bool Contains(EventLog eventLog, EventSeverity severityLevel)
        {
            // An entry whose ESeverity is null never matches.
            return eventLog != null && eventLog.EventInformations != null &&
                eventLog.EventInformations.Any(e => e.ESeverity == severityLevel);
        }

        /// <summary>
        /// Numbers the of event informations of this severity.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        /// <param name="severityLevel">The severity level.</param>
        /// <returns></returns>
        public static int NumberOf(EventLog eventLog, EventSeverity severityLevel)
        {
            return eventLog != null && eventLog.EventInformations != null ?
                eventLog.EventInformations.Count(e => e.ESeverity == severityLevel) : 0;
        }

        /// <summary>
        /// Gets all event informations of this type.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        /// <param name="severityLevel">The severity level.</param>
        /// <returns></returns>
        public static IEnumerable<EventInformation> Entries(EventLog eventLog, EventSeverity severityLevel)
        {
            // Returns null, not an empty sequence, when the log or its collection is null, so
            // callers must check. The Where is deferred, so entries added later appear when the
            // result is enumerated.
            return eventLog != null && eventLog.EventInformations != null ?
                eventLog.EventInformations.Where(e => e.ESeverity == severityLevel) : null;
        }

        /// <summary>
        /// Adds the specified parent and child event log ids.
        /// </summary>
        /// <param name="parentEventLog">The parent event log.</param>
        /// <param name="childEventLog">The child event log.</param>
        public static void Add(EventLog parentEventLog, EventLog childEventLog)
        {
            Contract.Requires<ArgumentNullException>(parentEventLog != null);
            Contract.Requires<ArgumentNullException>(parentEventLog.ChildEventLogs != null);
            Contract.Requires<ArgumentNullException>(childEventLog != null);

            // Only ParentId is set; the child's ParentEventLog is left as it was. Adding the same
            // child twice puts it in the collection twice.
            childEventLog.ParentId = parentEventLog.Id;
            parentEventLog.ChildEventLogs.Add(childEventLog);
        }

        /// <summary>
        /// Creates a new Event Log instance.
        /// </summary>
        /// <returns></returns>
        public static EventLog Create()
        {
            // Both collections start empty so the preconditions of the Add methods hold. Created,
            // Modified and ParentId stay null.
            return new EventLog
            {
                Id = Guid.NewGuid(),
                EventInformations = new System.Collections.ObjectModel.ObservableCollection<EventInformation>(),
                ChildEventLogs = new System.Collections.ObjectModel.ObservableCollection<EventLog>()
            };
        }

        /// <summary>
        /// Dumps the specified Event Log as text.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        public static string Dump(EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // Entries of the root and of all its child logs are merged into one list sorted by
            // time stamp, with no grouping by log.
            return new EventLogDumpList(eventLog).GetAsText();
        }

        /// <summary>
        /// An internal class to make a flat list dump from complex EventInformation with sub EventLogs.
        /// </summary>
        private class EventLogDumpList
        {
            /// <summary>
            /// Each dump line gets its own wrapper, and the HashSet compares wrappers by reference.
            /// An EventInformation reached twice therefore yields two lines.
            /// </summary>
            private class EventLogDumpEntry
            {
                /// <summary>
                /// Gets or sets the time stamp.
                /// </summary>
                /// <value>
                /// The time stamp.
                /// </value>
                public DateTime TimeStamp { get; set; }

                /// <summary>
                /// Gets or sets the entry.
                /// </summary>
                /// <value>
                /// The entry.
                /// </value>
                public EventInformation Entry { get; set; }

                /// <summary>
                /// Gets or sets the nested level.
                /// </summary>
                /// <value>
                /// The nested level.
                /// </value>
                public int NestedLevel { get; set; }
            }

            /// <summary>
            /// The the entries to dump.
            /// </summary>
            private HashSet<EventLogDumpEntry> Entries { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="EventLogDumpList"/> class.
            /// </summary>
            /// <param name="eventLog">The event log.</param>
            public EventLogDumpList(EventLog eventLog)
            {
                Contract.Requires<ArgumentNullException>(eventLog != null);

                Entries = new HashSet<EventLogDumpEntry>();
                // A root with no entries of its own is not dumped at all, even if its child logs
                // have entries.
                if (eventLog.EventInformations == null || !eventLog.EventInformations.Any())
                {
                    return;
                }
                Add(eventLog);
            }

            /// <summary>
            /// Adds all event informations.
            /// </summary>
            /// <param name="eventInformationList">The event information list.</param>
            private void AddRange(IEnumerable<EventInformation> eventInformationList)
            {
                Contract.Requires<ArgumentNullException>(eventInformationList != null);

                if (!eventInformationList.Any())
                {
                    return;
                }

                // This order is not kept by the HashSet; GetAsText sorts again.
                var orderedByTimeStamp = eventInformationList.OrderBy(e => e.TimeStamp);
                foreach (var ei in orderedByTimeStamp)
                {
                    if (ei != null)
                    {
                        Add(ei);
                    }
                }
            }

            /// <summary>
            /// Adds the specified event information.
            /// </summary>
            /// <param name="eventInfo">The event information.</param>
            private void Add(EventInformation eventInfo)
            {
                Contract.Requires<ArgumentNullException>(eventInfo != null);

                var entry = new EventLogDumpEntry
                {
                    TimeStamp = eventInfo.TimeStamp, 
                    Entry = eventInfo
                };
                Entries.Add(entry);
            }

            /// <summary>
            /// Adds the range.
            /// </summary>
            /// <param name="childEventLogs">The child event logs.</param>
            private void AddRange(IEnumerable<EventLog> childEventLogs)
            {
                Contract.Requires<ArgumentNullException>(childEventLogs != null);

                if (!childEventLogs.Any())
                {
                    return;
                }
                foreach (var el in childEventLogs)
                {
                    if (el != null)
                    {
                        // Recurses through Add(EventLog), so recursion depth equals nesting depth.
                        // The child logs must not form a cycle, or the recursion never ends.
                        Add(el);
                    }
                }
            }

            /// <summary>
            /// Adds the specified event log.
            /// </summary>
            /// <param name="eventLog">The event log.</param>
            private void Add(EventLog eventLog)
            {
                Contract.Requires<ArgumentNullException>(eventLog != null);

                if ((eventLog.EventInformations == null || !eventLog.EventInformations.Any()) &&
                    (eventLog.ChildEventLogs == null || !eventLog.ChildEventLogs.Any()))
                {
                    return;
                }
                if (eventLog.EventInformations != null && eventLog.EventInformations.Any())
                {
                    AddRange(eventLog.EventInformations);
                }
                if (eventLog.ChildEventLogs != null && eventLog.ChildEventLogs.Any())
                {
                    AddRange(eventLog.ChildEventLogs);
                }
            }

            /// <summary>
            /// Gets the string as text.
            /// </summary>
            /// <returns></returns>
            public string GetAsText()
            {
                if (Entries == null)
                {
                    return string.Empty;
                }
                // The HashSet keeps no order, so this sort alone decides the output order.
                var orderedEvents = Entries.OrderBy(e => e.TimeStamp).ToList();
                var sb = new StringBuilder();
                foreach (var entry in orderedEvents)
                {
                    if (entry == null || entry.Entry == null) continue;
                    // PadRight pads to a total width, so a level of 0 or 1 gives one space and a
                    // level of 3 gives three.
                    var nestedIndention = " ".PadRight(entry.NestedLevel);
                    // A null severity prints as an empty string, and the time stamp uses the
                    // current culture's format.
                    sb.AppendFormat("{0}: {1} {2} {3}", nestedIndention, Convert.ToString(entry.Entry.ESeverity), entry.Entry.TimeStamp, entry.Entry.Text);
                    sb.AppendLine();
                }
                return sb.ToString();
            }
        }
    }
}
