/*
 * Brings the application's SQL Server database up to the tables, columns, indexes and reference
 * rows the rest of the code expects. MaintainDatabaseUpdate is the single entry point and does
 * work only for level 1. It first renames legacy tables, then maintains columns and indexes
 * through the inherited MaintainTable helper, runs hand-written CREATE TABLE scripts guarded by
 * existence checks, and seeds permissions, configuration and tracking roles. Last, it imports
 * firmware, speech and resource data from folders or streams that ConfigurationMaintenanceManager
 * supplies. Most steps catch their own exceptions, log them to Logger and add a localized error to
 * the shared EventLog, so the remaining steps still run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Maintenance;

namespace QuareVel.PersistenceLayer
{
	/// <summary>
	/// This class updates the QuareVel platform&apos;s SQL Server database.
	/// </summary>
	public class ApplicationModelDatabaseUpdater : DatabaseUpdaterBase<ApplicationModelDatabaseUpdater>
	{
		/// <summary>
		/// Receives the full exception text from every catch block, while EventLog receives only a
		/// localized one-line failure message naming the table.
		/// </summary>
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

		#region Methods

		/// <summary>
		/// Updates the database across several initialisation steps
		/// </summary>
		/// <param name="level">Step number.</param>
		public override void MaintainDatabaseUpdate(int level)
		{
			// Any level other than 1 returns without touching the database. The call order inside
			// is load-bearing, because later steps insert into, or add foreign keys to, tables
			// created by earlier ones.
			if (level == 1)
			{
				// The three renames must run before MaintainFirmwareImageTable,
				// MaintainInstrumentLicenseTable and MaintainSpeechImages. If they ran later,
				// those steps would find no FirmwareImage, InstrumentLicense or SpeechImage table
				// and create empty ones, and the legacy-named tables would no longer be renamed.
				this.RenameType1077FirmwareImageTable();
				this.RenameType1077SpeechImageTable();
				this.RenameType1077InstrumentLicenseTable();
				// ResourceSets has to exist before MaintainAccessPermissions, which inserts its
				// resource text rows into it.
				this.MaintainResourceSetTable();
				this.MaintainUserTable();
				this.MaintainSiteTable();
				this.MaintainFacilityTable();
				this.MaintainLocationTypeTable();
				this.MaintainInstrumentTable();
				this.MaintainFirmwareImageTable();
				this.MaintainPatientTable();
				// Contact is maintained before MaintainContactTypeTable, whose CREATE script
				// declares a foreign key to Contact(Id) and which adds the Organisation column to
				// Contact.
				this.MaintainContactTable();
				this.MaintainAudiologyTestInformationTable();
				// Runs before MaintainSystemConfiguration and after ResourceSets. Its failures are
				// reported under the ResourceSets name, not AccessPermission.
				this.MaintainAccessPermissions();
				this.MaintainSystemConfiguration();
				this.MaintainPredefinedCommentAssociationTable();
				this.MaintainFreeTextCommentTable();
				this.MaintainRaceTypeTable();
				this.MaintainNurseryTypeTable();
				this.MaintainContactTypeTable();
				// DataExchangeTransmission is created before DataExchangeEntity, because the
				// entity table references it through FK_DEE_DataExchangeTransmission.
				this.MaintainDataExchangeTransmissionTable();
				this.MaintainDataExchangeEntityTable();
				// EventLog has to exist before EventInformation, whose FK_EventLog constraint
				// references EventLog(Id).
				this.MaintainEventLogTable();
				this.MaintainEventInformationTable();
				this.MaintainInstrumentLicenseTable();
				// The SpeechImage table is ensured here, before MaintainSpeechFiles imports
				// archives into it and updates its Language values.
				this.MaintainSpeechImages();
				this.MaintainTrackingRoleTable();
				// The data imports run last, after every table they write to has been created or
				// renamed.
				this.MaintainFirmwareImages();
				this.MaintainSpeechFiles();
				this.MaintainResourceFiles();
			}
		}

		/// <summary>
		/// Creates or updates the User table.
		/// </summary>
		private void MaintainUserTable()
		{
			// Each entry maps a column name to the SQL type text handed to MaintainTable. Order in
			// the dictionary carries no meaning.
			var columns = new Dictionary<string, string>
            {
                {
                    "OrderNumber", DataTypeInt
                },
                {
                    "SiteId", DataTypeUniqueidentifier
                },
                {
                    "Email", DataTypeNvarchar255
                },
                {
                    "Phone", DataTypeNvarchar255
                },
                {
                    "Mobile", DataTypeNvarchar255
                },
                {
                    "Fax", DataTypeNvarchar255
                },
                {
                    "DobSelectionValue", DataTypeInt
                }
            };

			// Names of columns to index on User. LoginName is not in the columns dictionary above,
			// so it is not added by this method.
			var indices = new List<string>
            {
                "LoginName"
            };

			// Table name, columns and index columns all go to the inherited MaintainTable, which
			// decides how to create or extend User.
			this.MaintainTable("User", columns, indices);
		}

		/// <summary>
		/// Creates or updates the Site table.
		/// </summary>
		private void MaintainSiteTable()
		{
			var columns = new Dictionary<string, string>
            {
                {
                    "Address", DataTypeNvarchar255
                },
                {
                    "Zip", DataTypeNvarchar255
                },
                {
                    "City", DataTypeNvarchar255
                },
                {
                    "Phone", DataTypeNvarchar255
                },
                {
                    "Fax", DataTypeNvarchar255
                },
                {
                    "Type", DataTypeUniqueidentifier
                },
                {
                    "Email", DataTypeNvarchar255
                },
                {
                    "ContactPerson", DataTypeNvarchar255
                },
                {
                    "ClinicCode", DataTypeNvarchar255
                }
            };

			// Site is given columns only; passing null means no index list is supplied for it.
			this.MaintainTable("Site", columns, null);
		}

		/// <summary>
		/// Creates or updates the Facility table.
		/// </summary>
		private void MaintainFacilityTable()
		{
			// Mirrors the Site column set, plus OrderNumber and minus Type.
			var columns = new Dictionary<string, string>
            {
                {
                    "OrderNumber", DataTypeInt
                },
                {
                    "Address", DataTypeNvarchar255
                },
                {
                    "Zip", DataTypeNvarchar255
                },
                {
                    "City", DataTypeNvarchar255
                },
                {
                    "Phone", DataTypeNvarchar255
                },
                {
                    "Fax", DataTypeNvarchar255
                },
                {
                    "Email", DataTypeNvarchar255
                },
                {
                    "ContactPerson", DataTypeNvarchar255
                },
                {
                    "ClinicCode", DataTypeNvarchar255
                }
            };

			this.MaintainTable("Facility", columns, null);
		}

		/// <summary>
		/// Creates or updates the LocationType table.
		/// </summary>
		private void MaintainLocationTypeTable()
		{
			var columns = new Dictionary<string, string>
            {
                {
                    "OrderNumber", DataTypeInt
                }
            };

			// Only OrderNumber is provided for LocationType; any other columns come from
			// elsewhere.
			this.MaintainTable("LocationType", columns, null);
		}

		/// <summary>
		/// Creates or updates the Instrument table.
		/// </summary>
		private void MaintainInstrumentTable()
		{
			// Manufacturer and IntendedUse are stored as smallint values.
			var columns = new Dictionary<string, string>
            {
                {
                    "Manufacturer", DataTypeSmallint
                },
                {
                    "IntendedUse", DataTypeSmallint
                }
            };

			this.MaintainTable("Instrument", columns, null);
		}

		/// <summary>
		/// Rename the Type1077FirmwareImageTable to FirmwareImage (old database called Type1077FirmwareImageTable)
		/// </summary>
		private void RenameType1077FirmwareImageTable()
		{
			try
			{
				// The rename happens only when the legacy table exists and the target does not. A
				// database that already has FirmwareImage is left alone even if
				// Type1077FirmwareImage is still present, and reruns are harmless.
				if (DatabaseUpdater.DoesTableExist("Type1077FirmwareImage") && !DatabaseUpdater.DoesTableExist("FirmwareImage"))
				{
					DatabaseUpdater.RenameTable("Type1077FirmwareImage", "FirmwareImage");
				}
				// There is no success log for renaming the table.
			}
			catch (System.Exception exception)
			{
				// A failed rename is logged and reported but not rethrown, so the following steps
				// still run.
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while renaming firmware table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "Type1077FirmwareImage"));
			}
		}

		/// <summary>
		/// Creates or updates the FirmwareImage table.
		/// </summary>
		private void MaintainFirmwareImageTable()
		{
			// UrgentBelow is a bigint column on FirmwareImage.
			var columns = new Dictionary<string, string>
            {
                {
                    "UrgentBelow", DataTypeBigint
                }
            };

			// FirmwareImage has to exist before MaintainFirmwareImages imports archives into it.
			this.MaintainTable("FirmwareImage", columns, null);
		}

		/// <summary>
		/// Inserts available firmware image into the database from the system resources.
		/// </summary>
		private void MaintainFirmwareImages()
		{
			// remove obsolete firmware images / remove obselete language packs
			using (var dataArchive = new UnitOfWork())
			{
				// The cleanup service works inside its own UnitOfWork, separate from the imports
				// below, and is given the unit through Context.
				var firmwareImageCleanUpService = new FirmwareImageCleanUpService
				{
					Context = dataArchive
				};

				// Makes one RemoveObsoleteFirmwareImage call per product id key in
				// Signatures.InstrumentLanguagePackReplacements, passing that product's
				// replacement set and the shared EventLog.
				foreach (var pair in Signatures.InstrumentLanguagePackReplacements)
				{
					var productId = pair.Key;
					var replacements = pair.Value;
					firmwareImageCleanUpService.RemoveObsoleteFirmwareImage(productId, replacements, this.EventLog);
				}

				// A single Save covers the removals for every product in the loop.
				dataArchive.Save();
			}

			// Only the import part of this method sits inside this try; the cleanup block above it
			// is outside.
			try
			{
				IEnumerable<Func<object>> maintainedValues;
				// When no parameters are registered under FirmwareImageFolder, the method ends
				// without importing anything. Otherwise each registered factory is invoked to get
				// a folder.
				if (ConfigurationMaintenanceManager.Instance.TryGetMaintenanceParameters("FirmwareImageFolder", out maintainedValues))
				{
					foreach (var maintainValue in maintainedValues)
					{
						// Null factories are skipped. A factory is called only at this point, so
						// its value is read during the update and not at registration.
						if (maintainValue != null)
						{
							// A factory that returns something other than a string gives null
							// here, and that null is passed to the importer as it is.
							var folder = maintainValue() as string;

							// Each folder gets its own UnitOfWork and its own Save. If a later
							// folder throws, earlier folders have already been saved, and the
							// remaining folders are skipped because the try encloses the whole
							// loop.
							using (var dataArchive = new UnitOfWork())
							{
								var firmwareImporter = new FirmwareImageImporter { Context = dataArchive };

								// All zipped firmware archives in the folder are imported, with
								// per-archive messages going to the shared EventLog.
								firmwareImporter.ImportAllZippedFirmwareArchives(folder, this.EventLog);

								dataArchive.Save();
							}
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating firmware images into database");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "FirmwareImage"));
			}
		}

		/// <summary>
		/// Rename the Type1077SpeechImage to SpeechImage (old database called Type1077SpeechImageTable)
		/// </summary>
		private void RenameType1077SpeechImageTable()
		{
			try
			{
				// Same guarded rename as the firmware table: it acts only when Type1077SpeechImage
				// exists and SpeechImage does not.
				if (DatabaseUpdater.DoesTableExist("Type1077SpeechImage") && !DatabaseUpdater.DoesTableExist("SpeechImage"))
				{
					DatabaseUpdater.RenameTable("Type1077SpeechImage", "SpeechImage");
				}
				// There is no success log for renaming the table.
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while renaming speech table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "Type1077SpeechImage"));
			}
		}

		/// <summary>
		/// Creates or updates the SpeechImage table.
		/// </summary>
		private void MaintainSpeechImages()
		{
			try
			{
				// The CREATE runs only for a missing table. The information event below is added
				// in both cases, whether the table was created now or already existed.
				if (!DatabaseUpdater.DoesTableExist("SpeechImage"))
				{
					// Language and Version are bracketed in the script; the primary key is on Id
					// alone.
					var sql = new StringBuilder()
						.Append("CREATE TABLE SpeechImage")
						.Append(" ([Id] UNIQUEIDENTIFIER NOT NULL")
						.Append(" ,ModuleName NVARCHAR(255)")
						.Append(" ,[Language] NVARCHAR(255)")
						.Append(" ,[Version] BigInt")
						.Append(" ,[Image] Image")
						.Append(" ,[Created]  DATETIME NOT NULL")
						.Append(" ,[Modified]  DATETIME NOT NULL")
						.Append(" ,CONSTRAINT [PK_Type1077SpeechImage] PRIMARY KEY ([ID]))");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}

				// Reports that SpeechImage maintenance succeeded, without distinguishing creation
				// from an existing table.
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "SpeechImage"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating Speech Image table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "SpeechImage"));
			}
		}

		/// <summary>
		/// Adds or updates tracking role table
		/// </summary>
		private void MaintainTrackingRoleTable()
		{
			try
			{
				// A new TrackingRole table gets Number, Description, State and OrderNumber, keyed
				// by Id.
				if (!DatabaseUpdater.DoesTableExist("TrackingRole"))
				{
					var sql = new StringBuilder()
						.AppendFormat("CREATE TABLE {0}", "TrackingRole")
						.Append(" ([Id] UNIQUEIDENTIFIER NOT NULL")
						.Append(" ,[Number] Int")
						.Append(" ,[Description] NVARCHAR(255)")
						.Append(" ,[State] Int")
						.Append(" ,[OrderNumber] Int")
						.Append(" ,[Created]  DATETIME NOT NULL")
						.Append(" ,[Modified]  DATETIME NOT NULL")
						.Append(" ,CONSTRAINT [PK_TrackingRole] PRIMARY KEY ([ID]))");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}

				// Runs on every pass, including for a TrackingRole table that already existed. A
				// table created just above already declares OrderNumber.
				DatabaseUpdater.ProvideColumn("TrackingRole", "OrderNumber", DataTypeInt);

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "TrackingRole"));

				// The four default roles are seeded only into an empty table. If any row exists,
				// none of them are added, so a table holding only some of the roles is not
				// completed.
				if (!DatabaseUpdater.DoesAnyRowExist("TrackingRole"))
				{
					// Each role has a fixed Id, so the same roles carry the same keys in every
					// database. Number runs 100, 200, 300, 400, and OrderNumber 1, 10, 20, 30 sets
					// their display order, with gaps left between them.
					var level1 = new Dictionary<string, object>
					{
						{ "ID", new System.Guid("E16A69E7-DACD-4CF6-8EB7-7B54591F8D00") },
						{ "Number", 100 },
						{ "Description", "Level 1 Test" },
						{ "State", 0 },
						{ "OrderNumber", 1 },
						{ "Created", new DateTime(2014, 4, 11) },
						{ "Modified", new DateTime(2014, 4, 11) }
					};

					var followup1 = new Dictionary<string, object>
					{
						{ "ID", new System.Guid("9CF653CA-BE30-4F0C-B2B6-BFB8B529C270") },
						{ "Number", 200 },
						{ "Description", "Follow Up 1" },
						{ "State", 0 },
						{ "OrderNumber", 10 },
						{ "Created", new DateTime(2014, 4, 11) },
						{ "Modified", new DateTime(2014, 4, 11) }
					};

					var followup2 = new Dictionary<string, object>
					{
						{ "ID", new System.Guid("31ADC044-58E8-473A-84E2-86E21B7AC6B3") },
						{ "Number", 300 },
						{ "Description", "Follow Up 2" },
						{ "State", 0 },
						{ "OrderNumber", 20 },
						{ "Created", new DateTime(2014, 4, 11) },
						{ "Modified", new DateTime(2014, 4, 11) }
					};

					var telemedicine = new Dictionary<string, object>
					{
						{ "ID", new System.Guid("408C7F0E-E457-4CE2-9836-7BFC126B4EB9") },
						{ "Number", 400 },
						{ "Description", "Telemedicine" },
						{ "State", 0 },
						{ "OrderNumber", 30 },
						{ "Created", new DateTime(2014, 4, 11) },
						{ "Modified", new DateTime(2014, 4, 11) }
					};

					// The rows are inserted one at a time. A failure partway through leaves the
					// earlier roles in place, and the table is no longer empty on the next run, so
					// seeding is not retried.
					DatabaseUpdater.InsertRow("TrackingRole", level1);
					DatabaseUpdater.InsertRow("TrackingRole", followup1);
					DatabaseUpdater.InsertRow("TrackingRole", followup2);
					DatabaseUpdater.InsertRow("TrackingRole", telemedicine);
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating TrackingRole table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "TrackingRole"));
			}
		}

		/// <summary>
		/// Rename the Type1077InstrumentLicense to InstrumentLicense (old database called Type1077InstrumentLicenseTable)
		/// </summary>
		private void RenameType1077InstrumentLicenseTable()
		{
			try
			{
				// Guarded rename of the legacy license table; it does nothing once
				// InstrumentLicense exists.
				if (DatabaseUpdater.DoesTableExist("Type1077InstrumentLicense") && !DatabaseUpdater.DoesTableExist("InstrumentLicense"))
				{
					DatabaseUpdater.RenameTable("Type1077InstrumentLicense", "InstrumentLicense");
				}
				// There is no success log for renaming the table.
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while renaming license table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "Type1077InstrumentLicense"));
			}
		}

		/// <summary>
		/// Creates or updates the InstrumentLicense table.
		/// </summary>
		private void MaintainInstrumentLicenseTable()
		{
			try
			{
				// The CREATE runs only for a missing table. InstrumentTypeSignature is mandatory,
				// while serial, timestamp, module, code and firmware build may be null.
				if (!DatabaseUpdater.DoesTableExist("InstrumentLicense"))
				{
					// The primary key is on Id alone, so several licenses for the same instrument
					// serial are allowed.
					var sql = new StringBuilder()
						.Append("CREATE TABLE InstrumentLicense")
						.Append(" ([Id] UNIQUEIDENTIFIER NOT NULL")
						.Append(", [InstrumentTypeSignature] UNIQUEIDENTIFIER NOT NULL")
						.Append(", InstrumentSerial BigInt")
						.Append(", LicenseTimeStamp BigInt")
						.Append(", ModuleName NVARCHAR(255)")
						.Append(", LicenseCode NVARCHAR (255)")
						.Append(", RequiredFirmwareBuild BigInt")
						.Append(", [Created] DATETIME NOT NULL")
						.Append(", [Modified] DATETIME NOT NULL")
						.Append(", CONSTRAINT[PK_InstrumentLicense] PRIMARY KEY ([ID]))");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "InstrumentLicense"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating license table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "InstrumentLicense"));
			}
		}

		/// <summary>
		/// Inserts available speech files into the database from the system resources.
		/// </summary>
		private void MaintainSpeechFiles()
		{
			try
			{
				// Each registered SpeechFilesFolder factory yields a folder that is imported in
				// its own UnitOfWork and saved separately, as with firmware.
				IEnumerable<Func<object>> maintainedValues;
				if (ConfigurationMaintenanceManager.Instance.TryGetMaintenanceParameters("SpeechFilesFolder", out maintainedValues))
				{
					foreach (var maintainValue in maintainedValues)
					{
						if (maintainValue != null)
						{
							// A non-string result becomes a null folder and is passed on
							// unchanged.
							var folder = maintainValue() as string;

							using (var dataArchive = new UnitOfWork())
							{
								var speechDataImporter = new SpeechDataImporter { Context = dataArchive };

								speechDataImporter.ImportAllZippedSpeechArchives(folder, this.EventLog);

								dataArchive.Save();
							}
						}
					}
				}

				// These two updates run on every call after the import, upper-casing the Language
				// value of version 2 MH speech rows for sl and it. If the import throws, the
				// updates are skipped, because both share this try.
				var sql = new StringBuilder()
					.Append("UPDATE SpeechImage")
					.Append(" SET Language='SL'")
					.Append(" WHERE Language='sl' AND ModuleName='MH' AND Version=2");

				DatabaseUpdater.ExecuteSql(sql.ToString());

				// Whether rows that are already upper-case match again depends on the column
				// collation. Either way they end up with the same value, so repeated runs do not
				// change the data.
				sql = new StringBuilder()
					.Append("UPDATE SpeechImage")
					.Append(" SET [Language]='IT'")
					.Append(" WHERE [Language]='it' AND ModuleName='MH' AND Version=2");

				DatabaseUpdater.ExecuteSql(sql.ToString());
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while inserting speech files into database");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "SpeechImage"));
			}
		}

		/// <summary>
		/// Creates or updates the ResourceSets table.
		/// </summary>
		private void MaintainResourceSetTable()
		{
			try
			{
				// ResourceID is an identity column and the primary key. Nothing in this script
				// makes ResourceSetName, Culture and ResourceName unique, so duplicates of that
				// combination are only avoided by the callers' own checks.
				if (!DatabaseUpdater.DoesTableExist("ResourceSets"))
				{
					// ResourceText is limited to 4000 characters and Culture to 10.
					var sql = new StringBuilder()
						.Append("CREATE TABLE ResourceSets (")
						.Append("  [ResourceID] int IDENTITY (1, 1) NOT NULL ")
						.Append(", [ResourceSetName] NVARCHAR (1024) NOT NULL")
						.Append(", [Culture] NVARCHAR(10) NULL")
						.Append(", [ResourceName] NVARCHAR(255) NOT NULL")
						.Append(", [ResourceText] NVARCHAR(4000)")
						.Append(", [ResourceImage] Image")
						.Append(", [ResourceType] NVARCHAR(250)")
						.Append(", CONSTRAINT [PK_ResourceSets] PRIMARY KEY (ResourceID)")
						.Append(")");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "ResourceSets"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating ResourceSets table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "ResourceSets"));
			}
		}

		/// <summary>
		/// Inserts resource into the database from the maintained resources.
		/// </summary>
		private void MaintainResourceFiles()
		{
			try
			{
				// A missing transformer raises InvalidOperationException, which the catch below
				// turns into a logged ResourceSets failure instead of letting it leave the method.
				if (SystemConfigurationManager.Instance.ResourceTransformer == null)
				{
					throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<InvalidOperationException>("The resource updater hasn't been configured so we can't update resources.");
				}

				IEnumerable<Func<object>> maintainedValues;
				// Nothing happens when no ResourcesUpdates parameters are registered.
				if (ConfigurationMaintenanceManager.Instance.TryGetMaintenanceParameters("ResourcesUpdates", out maintainedValues))
				{
					foreach (var maintainValue in maintainedValues)
					{
						if (maintainValue != null)
						{
							// Each factory must return a Dictionary<string, Stream>. Any other
							// result, or an empty dictionary, is skipped.
							var resources = maintainValue() as Dictionary<string, Stream>;

							if (resources != null && resources.Any())
							{
								foreach (var item in resources)
								{
									// Entries with a null or empty key or a null stream are
									// ignored. This method neither disposes nor rewinds the
									// streams it passes on.
									if (!string.IsNullOrEmpty(item.Key) && item.Value != null)
									{
										// The key and stream go to the configured
										// ResourceTransformer, which receives the shared EventLog
										// for its own messages.
										SystemConfigurationManager.Instance.ResourceTransformer.Transform(item.Key, item.Value, this.EventLog);
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while inserting resources into database");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "ResourceSets"));
			}
		}

		/// <summary>
		/// Creates or updates the Patient table.
		/// </summary>
		private void MaintainPatientTable()
		{
			// Most types come from the shared constants. HasComment, BirthOrder and the two
			// timestamp columns use literal type text, bit, nvarchar(1) and DateTime, instead.
			var columns = new Dictionary<string, string>
            {
                {
                    "HospitalId",
					DataTypeNvarchar255
                },
                {
                    "RaceTypeId",
					DataTypeUniqueidentifier
                },
                {
                    "PhysicianId",
					DataTypeUniqueidentifier
                },
                {
                    "AudiologistId",
					DataTypeUniqueidentifier
                },
                {
                    "BirthSiteId",
					DataTypeUniqueidentifier
                },
                {
                    "BirthFacilityId",
					DataTypeUniqueidentifier
                },
                {
                    "BirthLocationTypeId",
					DataTypeUniqueidentifier
                },
                {
                    "OverallRiskIndicator",
					DataTypeBigint
                },
                {
                    "HasComment", "bit"
                },
                {
                    "NurseryTypeId", DataTypeUniqueidentifier
                },
                {
                    "BirthOrder", "nvarchar(1)"
                },
                {
                    "TrackingConsent", DataTypeInt
                },
                {
                    "ScreeningConsent", DataTypeInt
                },
                {
                    "HearingAid", DataTypeInt
                },
                {
                    "CochlearImplant", DataTypeInt
                },
                {
                    "CentralRegister", DataTypeInt
                },
                {
                    "EarlyHearingTraining", DataTypeInt
                },
                {
                    "DeceasedTimeStamp", "DateTime"
                },
                {
                    "DischargeTimeStamp", "DateTime"
                },
                {
                    "PatientType", DataTypeInt
                }
            };

			// Created, Modified and PatientRecordNumber are indexed but not among the columns
			// above, so they must already exist on Patient.
			var indices = new List<string>
            {
                "Created",
				"Modified",
				"PatientRecordNumber"
            };

			this.MaintainTable("Patient", columns, indices);
		}

		/// <summary>
		/// Creates or updates the Contact table.
		/// </summary>
		private void MaintainContactTable()
		{
			// Contact is given only indexes, on Surname, Forename1 and DateOfBirth. Its
			// Organisation column is added by MaintainContactTypeTable.
			var indices = new List<string>
            {
                "Surname",
				"Forename1",
				"DateOfBirth"
            };

			this.MaintainTable("Contact", null, indices);
		}

		/// <summary>
		/// Creates or updates the AudiologyTestInformation table.
		/// </summary>
		private void MaintainAudiologyTestInformationTable()
		{
			// TestName is added, and PatientId is indexed but must already exist.
			var columns = new Dictionary<string, string>
            {
                {
                    "TestName", DataTypeNvarchar255
                }
            };

			var indices = new List<string>
            {
                "PatientId"
            };

			this.MaintainTable("AudiologyTestInformation", columns, indices);
		}

		/// <summary>
		/// Creates or updates the RaceType table
		/// </summary>
		private void MaintainRaceTypeTable()
		{
			try
			{
				// RaceType and NurseryType share the same shape: Name is required, and Code,
				// OrderNumber and IsActive are optional.
				if (!DatabaseUpdater.DoesTableExist("RaceType"))
				{
					var raceTypeSql = new StringBuilder()
						.Append("CREATE TABLE RaceType ")
						.Append("( Id uniqueIdentifier NOT NULL")
						.Append(", Name NVARCHAR(255) NOT NULL")
						.Append(", Code NVARCHAR(255)")
						.Append(", OrderNumber int")
						.Append(", IsActive bit")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_RaceType PRIMARY KEY (Id))");

					DatabaseUpdater.ExecuteSql(raceTypeSql.ToString());
				}

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "RaceType"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating race type table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "RaceType"));
			}
		}

		/// <summary>
		/// Creates or updates the NurseryType table
		/// </summary>
		private void MaintainNurseryTypeTable()
		{
			try
			{
				// The CREATE runs only for a missing table. The success event is added whether or
				// not the table was created now.
				if (!DatabaseUpdater.DoesTableExist("NurseryType"))
				{
					var nurseryTypeSql = new StringBuilder()
						.Append("CREATE TABLE NurseryType ")
						.Append("( Id uniqueIdentifier NOT NULL")
						.Append(", Name NVARCHAR(255) NOT NULL")
						.Append(", Code NVARCHAR(255)")
						.Append(", OrderNumber int")
						.Append(", IsActive bit")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_NurseryType PRIMARY KEY (Id))");

					DatabaseUpdater.ExecuteSql(nurseryTypeSql.ToString());
				}

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "NurseryType"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating nursery type table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "NurseryType"));
			}
		}

		/// <summary>
		/// Creates or updates the ContactType table and provides the organisation column of the contact table
		/// </summary>
		private void MaintainContactTypeTable()
		{
			try
			{
				// The composite key (ContactId, Type) allows one row per contact per type value.
				// The foreign key requires Contact to exist when this script runs.
				if (!DatabaseUpdater.DoesTableExist("ContactType"))
				{
					var contactTypeSql = new StringBuilder()
						.Append("CREATE TABLE ContactType")
						.Append(" ( ContactId uniqueIdentifier NOT NULL")
						.Append(", Type SmallInt NOT NULL")
						.Append(", Code NVARCHAR(255)")
						.Append(", OrderNumber SmallInt")
						.Append(", IsActive bit")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_ContactType PRIMARY KEY (ContactId, Type)")
						.Append(", CONSTRAINT FK_ContactType_Contact FOREIGN KEY (ContactId) REFERENCES Contact(Id))");

					DatabaseUpdater.ExecuteSql(contactTypeSql.ToString());
				}

				// Runs on every pass, even when ContactType already existed, and puts Organisation
				// on the Contact table, not on ContactType.
				DatabaseUpdater.ProvideColumn("Contact", "Organisation", DataTypeNvarchar255);

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "ContactType"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating contact type table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "ContactType"));
			}
		}

		/// <summary>
		/// Creates or updates the FreeTextComment table.
		/// </summary>
		private void MaintainFreeTextCommentTable()
		{
			// FreeTextComment and PredefinedCommentAssociation both get an index on ReferenceId
			// only.
			var indices = new List<string>
            {
                "ReferenceId"
            };

			this.MaintainTable("FreeTextComment", null, indices);
		}

		/// <summary>
		/// Creates or updates the PredefinedCommentAssociation table.
		/// </summary>
		private void MaintainPredefinedCommentAssociationTable()
		{
			var indices = new List<string>
            {
                "ReferenceId"
            };

			this.MaintainTable("PredefinedCommentAssociation", null, indices);
		}

		/// <summary>
		/// Evaluates whether if all known access permissions are stored in the database and imports unknown access permissions
		/// </summary>
		private void MaintainAccessPermissions()
		{
			try
			{
				// ProvideAccessPermission does nothing when the permission id is already stored.
				// Each call writes a name and a description resource, the permission row, and the
				// profile links in one go.
				this.ProvideAccessPermission(
					PatientManagementPermissions.ModifyTests,
					Signatures.ComponentPatientTestManagement,
					"QuareVel.PatientManagement.Core",
					"Modify tests",
					new System.Guid("C7F6E2C9-001D-4F83-AA98-305E013ACD57"),
					"Allow a user to modify tests",
					new System.Guid("A3497D97-CE2E-4934-B6A0-67EC823560DE"),
					false);

				// With checkExistence set, this adds the description text for ModifyTests only if
				// that row is absent. When ProvideAccessPermission has just inserted it, this call
				// finds it and returns.
				InsertResourceSetRow(
					"QuareVel.PatientManagement.Core",
					"Allow a user to modify tests",
					new System.Guid("A3497D97-CE2E-4934-B6A0-67EC823560DE").ToString(),
					true);

				// The resource name is the component GUID's standard text form followed by .Name,
				// giving the component a display name under the QuareVel.Type1077 resource set.
				// The existence check prevents duplicates on reruns.
				InsertResourceSetRow(
					"QuareVel.Type1077",
					"PATH Device Management",
					Signatures.ComponentCorePathInstruments + ".Name",
					true);

				// This and the following permissions share one component and resource set. Only
				// Modem Transfer passes true, so it alone is also granted to the standard user
				// profile.
				this.ProvideAccessPermission(
					Signatures.InstrumentPermissionConfigureTestPresets,
					Signatures.ComponentCorePathInstruments,
					"QuareVel.Type1077",
					"Edit Presets",
					new System.Guid("B26965F7-3434-4595-BDB5-7AB955C24832"),
					"Allow a user to create presets on the instrument",
					new System.Guid("C634701C-571A-4DE3-BA14-8BEBC5C38AF9"),
					false);

				this.ProvideAccessPermission(
					Signatures.InstrumentPermissionConfigureInstrument,
					Signatures.ComponentCorePathInstruments,
					"QuareVel.Type1077",
					"Edit Settings",
					new System.Guid("8C357019-4655-4185-B08D-240AA4072E61"),
					"Allow a user to enter settings menu on the instrument",
					new System.Guid("9AFE46A8-F428-49C5-82D2-FBE37E673FBA"),
					false);

				this.ProvideAccessPermission(
					Signatures.InstrumentPermissionExecuteModemTransfer,
					Signatures.ComponentCorePathInstruments,
					"QuareVel.Type1077",
					"Modem Transfer",
					new System.Guid("0497004D-1996-49B4-8E11-E4CB730F22E5"),
					"Allow a user to transfer data via modem to the tracking server",
					new System.Guid("3B9DB61E-8411-4EF4-B677-F767950CB6DA"),
					true);

				this.ProvideAccessPermission(
					Signatures.InstrumentPermissionEditPatientStatus,
					Signatures.ComponentCorePathInstruments,
					"QuareVel.Type1077",
					"Edit Patient Status",
					new System.Guid("F1840AA2-6530-4D38-8A1C-ABB8E717F82E"),
					"Allow a user to change the tracking result (follow up)",
					new System.Guid("9D572A1B-7643-4CF7-AFC5-0039BF1DFDB7"),
					false);

				this.ProvideAccessPermission(
					Signatures.InstrumentPermissionDiagnosePatient,
					Signatures.ComponentCorePathInstruments,
					"QuareVel.Type1077",
					"Diagnose Patient",
					new System.Guid("0FF240CD-CF18-43AC-BD21-B148D27D4841"),
					"Allow a user to diagnose a patient",
					new System.Guid("6ABE4179-3E3C-4DA6-91F9-2BA4F2589A37"),
					false);

				// Runs on every pass and forces ExecuteAllTestPresets enabled for the standard
				// profile. A flag someone turned off is switched back on each time this step runs.
				this.SetAccessPermissionAssociation(
					Signatures.StandardUserProfileId,
					Signatures.InstrumentPermissionExecuteAllTestPresets,
					true /* enable */);
			}
			catch (System.Exception exception)
			{
				// Every failure in this method is reported under the ResourceSets name, and the
				// remaining permissions after a failing call are skipped.
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while inserting Access Permissions Resources");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "ResourceSets"));
			}
		}

		/// <summary>
		/// Evaluates whether the known access permission (including resources) are stored in the database and imports the access permission if it is not yet present.
		/// </summary>
		/// <param name="permissionId">The access permission id</param>
		/// <param name="componentId">The component (or assembly) id</param>
		/// <param name="resourceSetName">The resource set name</param>
		/// <param name="resourceText">The resource text</param>
		/// <param name="resourceTextId">The resource text id</param>
		/// <param name="resourceDescription">The resource description</param>
		/// <param name="resourceDescriptionId">The resource description id</param>
		/// <param name="includeStandardUserProfile">Evaluate whether the profile id is also part of the standard user profile</param>
		private void ProvideAccessPermission(
			System.Guid permissionId,
			System.Guid componentId,
			string resourceSetName,
			string resourceText,
			System.Guid resourceTextId,
			string resourceDescription,
			System.Guid resourceDescriptionId,
			bool includeStandardUserProfile = false)
		{
			// The permission id alone decides everything. If the permission row exists, its
			// resources and profile links are not checked or repaired here.
			if (!DatabaseUpdater.DoesAccessPermissionExist(permissionId))
			{
				// Resource rows are written without an existence check, since the permission being
				// absent is taken to mean they are absent too. Both are stored for culture en.
				InsertResourceSetRow(resourceSetName, resourceText, resourceTextId);
				InsertResourceSetRow(resourceSetName, resourceDescription, resourceDescriptionId);
				// The permission row refers to the two resources by the ids just written, so it is
				// inserted after them.
				InsertAccessPermissionRow(permissionId, componentId, resourceTextId, resourceDescriptionId);

				// The administrative profile always receives the new permission. The standard user
				// profile receives it only when includeStandardUserProfile is true.
				var profileIds = new List<System.Guid>();
				profileIds.Add(Signatures.AdministrativeProfileId);

				if(includeStandardUserProfile)
				{
					profileIds.Add(Signatures.StandardUserProfileId);
				}

				foreach (var profileId in profileIds)
				{
					// Every link is created enabled. A link that already exists for the new
					// permission would be inserted again, because no check is made here.
					InsertAccessPermissionAssociationRow(profileId, permissionId, true);
				}
			}
		}

		/// <summary>
		/// Insert data access permission into the database.
		/// </summary>
		/// <param name="permissionId">The access permission id</param>
		/// <param name="componentId">The component (or assembly) id</param>
		/// <param name="nameId">The resource name id</param>
		/// <param name="descriptionId">The resource description id</param>
		private void InsertAccessPermissionRow(
			System.Guid permissionId,
			System.Guid componentId,
			System.Guid nameId,
			System.Guid descriptionId)
		{
			// The name and description ids are stored as Guid.ToString() text, the same form
			// InsertResourceSetRow writes to ResourceName, so the values match textually.
			var newRow = new Dictionary<string, object>
				{
					{ "ID", permissionId },
					{ "ComponentID", componentId },
					{ "NameLanguageID", nameId.ToString() },
					{ "DescriptionLanguageID", descriptionId.ToString() }
				};

			// Inserted as a plain row with no existence check; ProvideAccessPermission calls it
			// only after confirming the id is absent.
			DatabaseUpdater.InsertRow("AccessPermission", newRow);
		}

		/// <summary>
		/// Maintains the access permission and profile association
		/// </summary>
		/// <param name="profileId">The profile id</param>
		/// <param name="permissionId">The access permission id</param>
		/// <param name="enabled">True if enabled otherwise false for disabled</param>
		private void InsertAccessPermissionAssociationRow(
			System.Guid profileId,
			System.Guid permissionId,
			bool enabled)
		{
			// One association row links a profile to a permission with the enabled flag.
			var newRow = new Dictionary<string, object>
				{
					{ "AccessPermissionID", permissionId },
					{ "ProfileID", profileId },
					{ "AccessPermissionFlag", enabled }
				};

			DatabaseUpdater.InsertRow("ProfileAccessPermissionAssociation", newRow);
		}

		/// <summary>
		/// Updates the access permission and profile association in the database.
		/// </summary>
		/// <param name="profileId">The profile id</param>
		/// <param name="permissionId">The access permission id</param>
		/// <param name="enabled">True if enabled otherwise false for disabled</param>
		private void SetAccessPermissionAssociation(
			System.Guid profileId,
			System.Guid permissionId,
			bool enabled)
		{
			// The pair of permission and profile ids identifies the association row to update or
			// create.
			var key = new Dictionary<string, object>
				{
					{ "AccessPermissionID", permissionId },
					{ "ProfileID", profileId }
				};

			var newRow = new Dictionary<string, object>
				{
					{ "AccessPermissionFlag", enabled }
				};

			// Acts as an upsert: an existing association has only its flag updated, and a missing
			// one is inserted with the key columns and the flag.
			if (DatabaseUpdater.DoesRowExist("ProfileAccessPermissionAssociation", key, false))
			{
				DatabaseUpdater.UpdateRow("ProfileAccessPermissionAssociation", newRow, key);
			}
			else
			{
				// Uses the overload taking key columns and extra columns separately, unlike
				// InsertAccessPermissionAssociationRow, which passes one merged row.
				DatabaseUpdater.InsertRow("ProfileAccessPermissionAssociation", key, newRow);
			}
		}

		/// <summary>
		/// Inserts resource set rows into the database.
		/// </summary>
		/// <param name="resourceSetName">The resource set name</param>
		/// <param name="resourceText">The resource text</param>
		/// <param name="resourceTextId">The resource text id</param>
		private void InsertResourceSetRow(
			string resourceSetName,
			string resourceText,
			System.Guid resourceTextId,
			bool checkExistence = false)
		{
			// Converts the GUID with ToString() and defers to the string overload, so GUID-based
			// and string-based resource names share one format.
			this.InsertResourceSetRow(resourceSetName, resourceText, resourceTextId.ToString(), checkExistence);
		}

		/// <summary>
		/// Inserts resource set rows into the database.
		/// </summary>
		/// <param name="resourceSetName">The resource set name</param>
		/// <param name="resourceText">The resource text</param>
		/// <param name="resourceTextId">The resource text id</param>
		private void InsertResourceSetRow(
			string resourceSetName,
			string resourceText,
			string resourceTextId,
			bool checkExistence = false)
		{
			// Resource rows are always written for culture en. The three key columns are the same
			// ones used for the existence check.
			var key = new Dictionary<string, object>
				{
					{ "ResourceSetName", resourceSetName },
					{ "Culture", "en" },
					{ "ResourceName", resourceTextId }
				};

			// With checkExistence false, no lookup happens, and a second call with the same key
			// adds another row, since the ResourceSets schema created in this file has no unique
			// constraint on these columns.
			if (checkExistence && DatabaseUpdater.DoesRowExist("ResourceSets", key, true))
			{
				return;
			}

			// ResourceText is added to the same dictionary after the check, so the lookup never
			// compares text and an existing row with different text still counts as present.
			key.Add("ResourceText", resourceText);

			DatabaseUpdater.InsertRow("ResourceSets", key);
		}

		/// <summary>
		/// Inserts configuration parameters, communication setup and box interface parameters.
		/// </summary>
		private void MaintainSystemConfiguration()
		{
			try
			{
				Dictionary<string, object> keyColumns;
				// These keys are copied from the old system-configuration component to the current
				// one when the current component lacks them. Migration runs before the defaults
				// below, so migrated values take precedence over defaults inserted only when
				// missing.
				var configurationMigrations = new[]
				{
					"DefaultReportPicture",
					"PageFormat",
					"DefaultSystemLanguage",
					"ReportPicture",
					"ImportStoreStrategy",
					"DisplayMessageAfterSuccessfullyStorage",
					"DisplayMessageAfterSuccessfullyDeletion",
					"DisplayDataModificationWarning",
					"SupportUsbOnly",
					"UserManagementOnInstrument",
					"TryAutoLoginUser",
					"AutoLoginUserId",
					"WirelessConfigSyncAccuScreen",
					"WirelessConfigSyncSentiero",
					"CheckInterval",
					"TrackingSystem"
				};

				foreach (var configurationMigration in configurationMigrations)
				{
					// Only DefaultReportPicture and PageFormat may fall back to a lookup by key
					// across all components.
					var checkGlobalComponent = configurationMigration.Equals("DefaultReportPicture") || configurationMigration.Equals("PageFormat");

					// Each key is migrated independently. One that is missing in both places
					// simply gets no row here.
					this.MigrateSysConfigEntry(
						configurationMigration,
						Signatures.ComponentOldMiraSystemConfiguration,
						Signatures.ComponentPathSystemConfiguration,
						checkGlobalComponent);
				}

				// Create configuration entries
				keyColumns = new Dictionary<string, object>
				{
					{ "ComponentId", Signatures.ComponentPathSystemConfiguration },
					{ "Key", "SupportUsbOnly" }
				};

				// A missing SupportUsbOnly entry is created as No. An existing Yes, including one
				// just copied by the migration loop, is reset to No, while any other existing
				// value is left unchanged.
				if (!DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
				{
					var optionalColumns = new Dictionary<string, object>
					{
						{ "Value", "No" },
						{ "Id", System.Guid.NewGuid() }
					};

					DatabaseUpdater.InsertRow("SystemConfiguration", keyColumns, optionalColumns);
				}
				else
				{
					// Only the exact value Yes triggers the reset, the event entry and the
					// user-facing system message.
					if (DatabaseUpdater.DoesSystemConfigurationValueExist(
						Signatures.ComponentPathSystemConfiguration,
						"SupportUsbOnly",
						"Yes"))
					{
						var optionalColumns = new Dictionary<string, object>
							{
								{ "Value", "No" }
							};

						DatabaseUpdater.UpdateRow("SystemConfiguration", optionalColumns, keyColumns);

						EventLogHelper.Add(
							this.EventLog,
							QuareVel.Events.EventSeverity.Information,
							QuareVel.Properties.AppResources.SystemConfiguration_ChangedDefaultCommunicationTypeToUsb);

						// Besides the event log, the change is queued as a system message through
						// SystemConfigurationManager.
						SystemConfigurationManager.Instance.AddSystemMessage(
								QuareVel.Properties.AppResources.SystemConfiguration_ChangedDefaultCommunicationTypeToUsb);
					}
				}

				keyColumns = new Dictionary<string, object>
				{
					{ "ComponentId", Signatures.ComponentPathSystemConfiguration },
					{ "Key", "UserManagementOnInstrument" }
				};

				// UserManagementOnInstrument gets a default of No only when neither the migration
				// nor an earlier run created it; an existing value is never changed here.
				if (!DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
				{
					var optionalColumns = new Dictionary<string, object>
					{
						{ "Value", "No" },
						{ "Id", System.Guid.NewGuid() }
					};

					DatabaseUpdater.InsertRow("SystemConfiguration", keyColumns, optionalColumns);
				}

				// For the PathTrack system, the default picture is overwritten on every startup,
				// which replaces any migrated or user-chosen value.
				if (SystemConfigurationManager.Instance.ApplicationSystem == QuareVel.SystemConfiguration.ApplicationSystem.PathTrack)
				{
					// Overwrite the default report picture with the PATH logo
					var imageString = GlobalSystemConfiguration.ImageToBase64(QuareVel.Properties.AppResources.pathLogo);

					// The logo is stored as a Base64 string produced by ImageToBase64. The row is
					// inserted when missing and updated otherwise, and only the update adds an
					// event entry.
					keyColumns = new Dictionary<string, object>
					{
						{ "ComponentId", Signatures.ComponentPathSystemConfiguration },
						{ "Key", "DefaultReportPicture" }
					};

					// The inserted row receives a fresh Id; the update keeps the existing row's
					// Id.
					if (!DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
					{
						var optionalColumns = new Dictionary<string, object>
						{
							{ "Value", imageString },
							{ "Id", System.Guid.NewGuid() }
						};

						DatabaseUpdater.InsertRow("SystemConfiguration", keyColumns, optionalColumns);
					}
					else
					{
						var optionalColumns = new Dictionary<string, object>
							{
								{ "Value", imageString }
							};

						DatabaseUpdater.UpdateRow("SystemConfiguration", optionalColumns, keyColumns);

						EventLogHelper.Add(
						this.EventLog,
						QuareVel.Events.EventSeverity.Information,
						QuareVel.Properties.AppResources.SystemConfiguration_ChangedDefaultLogo);
					}
				}

				// Folder and SpoolFolder both default to a gdt subfolder joined onto
				// ApplicationDataDirectory with Path.Combine.
				string defaultGdtFolder = System.IO.Path.Combine(SystemConfigurationManager.Instance.ApplicationDataDirectory, "gdt");

				// Default settings for the GDT data exchange component. All values are stored as
				// strings, and ReportId is the text form of SingleTestDetailReportSelector.
				var parameters = new Dictionary<string, string>
				{
					{ "SenderId", "mir" },
					{ "ReceiverId", "noh" },
					{ "Folder", defaultGdtFolder },
					{ "SpoolFolder", defaultGdtFolder },
					{ "Encoding", "2" },
					{ "GdtMapping", "1" },
					{ "ReportId", Signatures.SingleTestDetailReportSelector.ToString() }
				};


				// Each parameter is inserted only when its key is missing for the GDT component,
				// so values a user has changed are kept.
				foreach (var parameter in parameters)
				{
					keyColumns = new Dictionary<string, object>
					{
						{ "ComponentId", Signatures.ComponentGdtDataExchange },
						{ "Key", parameter.Key },
					};

					if (!DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
					{
						var optionalColumns = new Dictionary<string, object>
						{
							{ "Value", parameter.Value },
							{ "Id", System.Guid.NewGuid() }
						};

						DatabaseUpdater.InsertRow("SystemConfiguration", keyColumns, optionalColumns);
					}
				}

				// If InstrumentDisplayTimeout exists for the instrument management component, its
				// value is emptied on every run and an event is added each time; when it is
				// missing, nothing is created.
				keyColumns = new Dictionary<string, object>
				{
					{ "ComponentId", Signatures.ComponentInstrumentManagement },
					{ "Key", "InstrumentDisplayTimeout" }
				};

				if (DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
				{
					var optionalColumns = new Dictionary<string, object>
						{
							{ "Value", string.Empty }
						};

					DatabaseUpdater.UpdateRow("SystemConfiguration", optionalColumns, keyColumns);

					EventLogHelper.Add(
						this.EventLog,
						QuareVel.Events.EventSeverity.Information,
						QuareVel.Properties.AppResources.SystemConfiguration_ClearedDisyplayTimeout);
				}

				keyColumns = new Dictionary<string, object>
				{
					{ "ComponentId", Signatures.ComponentInstrumentManagement },
					{ "Key", "InstrumentPowerTimeout" }
				};

				// InstrumentPowerTimeout is handled the same way: it is emptied whenever the row
				// exists and never inserted.
				if (DatabaseUpdater.DoesRowExist("SystemConfiguration", keyColumns))
				{
					var optionalColumns = new Dictionary<string, object>
						{
							{ "Value", string.Empty }
						};

					DatabaseUpdater.UpdateRow("SystemConfiguration", optionalColumns, keyColumns);

					EventLogHelper.Add(
						this.EventLog,
						QuareVel.Events.EventSeverity.Information,
						QuareVel.Properties.AppResources.SystemConfiguration_ClearedPowerTimeout);
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while inserting data into SystemConfiguration table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "SystemConfiguration"));
			}
		}

		/// <summary>
		/// Migrates confguration entries from the old instance to the PATH MWB2 system
		/// </summary>
		/// <param name="key">The configuration key</param>
		/// <param name="fromComponentId">The migration origin</param>
		/// <param name="toComponentId">The migration target</param>
		/// <param name="checkAll">True if keys accross the complete configuration table should be checked otherwise false</param>
		private void MigrateSysConfigEntry(string key, System.Guid fromComponentId, System.Guid toComponentId, bool checkAll)
		{
			// Key lookup in the source component. The same dictionary is reused, without
			// ComponentId, for the fallback search below.
			var genuineKeyColumns = new Dictionary<string, object>
			{
				{ "ComponentId", fromComponentId },
				{ "Key", key }
			};

			// Target key: the same configuration key under the new component.
			var newKeyColumns = new Dictionary<string, object>
			{
				{ "ComponentId", toComponentId },
				{ "Key", key }
			};

			// Migration happens only once; an existing target row is never overwritten, even when
			// the source has a different value.
			if (!DatabaseUpdater.DoesRowExist("SystemConfiguration", newKeyColumns))
			{
				// Reads the Value column of the source row; a null result means no usable value
				// was found there.
				var genuineValue = DatabaseUpdater.GetValue(
					"SystemConfiguration",
					"Value",
					genuineKeyColumns,
					false);

				// HACK: Check other component ids if the first query returns nothing
				if (genuineValue == null & checkAll)
				{
					// With ComponentId removed, the second lookup matches the key under any
					// component, for example a DefaultReportPicture stored under a global
					// component instead of the old one.
					genuineKeyColumns.Remove("ComponentId");

					genuineValue = DatabaseUpdater.GetValue(
						"SystemConfiguration",
						"Value",
						genuineKeyColumns,
						false);
				}

				// Only string values are copied. A null or non-string result inserts nothing,
				// leaving the key to the defaults set later in MaintainSystemConfiguration.
				if (genuineValue is string)
				{
					var newValueColumns = new Dictionary<string, object>
							{
								{ "Value", genuineValue },
								{ "Id", System.Guid.NewGuid() }
							};

					// The copied row gets a fresh Id and the new component id; the source row is
					// kept.
					DatabaseUpdater.InsertRow("SystemConfiguration", newKeyColumns, newValueColumns);
				}
			}
		}

		/// <summary>
		/// Creates or updates the DataExchangeTransmission table
		/// </summary>
		private void MaintainDataExchangeTransmissionTable()
		{
			try
			{
				if (!DatabaseUpdater.DoesTableExist("DataExchangeTransmission"))
				{
					// The initial script has no ComponentId or ComponentEntityReferenceId; both
					// tables, new and existing, receive these columns through ProvideColumns
					// below.
					var detSql = new StringBuilder()
						.Append("CREATE TABLE DataExchangeTransmission")
						.Append("( Id uniqueIdentifier NOT NULL")
						.Append(", DataExchangePluginId uniqueIdentifier NOT NULL")
						.Append(", DataExchangeType smallint")
						.Append(", Information nvarchar(255)")
						.Append(", UserId uniqueIdentifier NOT NULL")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_DataExchangeTransmission PRIMARY KEY (Id))");

					DatabaseUpdater.ExecuteSql(detSql.ToString());
				}

				// Both added columns are uniqueidentifier, and nullable types are not declared
				// here.
				var columns = new Dictionary<string, string>
				{
					{ 
						"ComponentId",
						DataTypeUniqueidentifier
					},
					{
						"ComponentEntityReferenceId",
						DataTypeUniqueidentifier
					}
				};

				// Runs on every pass, after the optional CREATE, so older tables gain the same
				// columns as new ones.
				DatabaseUpdater.ProvideColumns("DataExchangeTransmission", columns);

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "DataExchangeTransmission"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating data exchange transmission table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "DataExchangeTransmission"));
			}
		}

		/// <summary>
		/// Creates or updates the DataExchangeEntity table
		/// </summary>
		private void MaintainDataExchangeEntityTable()
		{
			try
			{
				if (!DatabaseUpdater.DoesTableExist("DataExchangeEntity"))
				{
					// Each entity belongs to one transmission through a foreign key, so
					// DataExchangeTransmission must exist first.
					var deeSql = new StringBuilder()
						.Append("CREATE TABLE DataExchangeEntity")
						.Append("( Id uniqueIdentifier NOT NULL")
						.Append(", DataExchangeTransmissionId uniqueIdentifier NOT NULL")
						.Append(", ReferenceId uniqueIdentifier NOT NULL")
						.Append(", EntitySignature uniqueIdentifier NOT NULL")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_DataExchangeEntity PRIMARY KEY (Id)")
						.Append(", CONSTRAINT FK_DEE_DataExchangeTransmission FOREIGN KEY (DataExchangeTransmissionId) REFERENCES DataExchangeTransmission(Id))");

					DatabaseUpdater.ExecuteSql(deeSql.ToString());
				}

				// in case the creation failed (or bad backup usage started the process)
				DatabaseUpdater.ProvideIndex("DataExchangeEntity", "ReferenceId", "IX_DEE_ReferenceId");

				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Information,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance, "DataExchangeEntity"));
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating data exchange entity table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "DataExchangeEntity"));
			}
		}

		/// <summary>
		/// Creates or updates the EventLog table
		/// </summary>
		private void MaintainEventLogTable()
		{
			try
			{
				// Create the EventLog table
				if (!DatabaseUpdater.DoesTableExist("EventLog"))
				{
					// EventLog rows can point to a parent entry through ParentId and to another
					// record through ReferenceId; Summary holds up to 4000 characters.
					var sql = new StringBuilder()
						.Append("CREATE TABLE EventLog")
						.Append("( [Id] [uniqueIdentifier] NOT NULL")
						.Append(", [ParentId] [uniqueIdentifier] NULL")
						.Append(", [Summary] [nvarchar](4000) NULL")
						.Append(", [ReferenceId] [uniqueIdentifier] NULL")
						.Append(", [Name] [nvarchar](255) NULL")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_EventLog PRIMARY KEY (Id))");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating EventLog table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "EventLog"));
			}
		}

		/// <summary>
		/// Creates or updates the EventInformation table
		/// </summary>
		private void MaintainEventInformationTable()
		{
			try
			{
				if (!DatabaseUpdater.DoesTableExist("EventInformation"))
				{
					// A new EventInformation table has a bigint identity Id and a primary key on
					// Id alone, with each entry tied to an EventLog row.
					var sql = new StringBuilder()
						.Append("CREATE TABLE EventInformation")
						.Append("( [Id] [bigint] IDENTITY(1,1) NOT NULL")
						.Append(", [EventLogId] [uniqueidentifier] NOT NULL")
						.Append(", [Severity] [int] NULL")
						.Append(", [Text] [nvarchar](4000) NULL")
						.Append(", [Data] [image] NULL")
						.Append(", [TimeStamp] [datetime] NULL")
						.Append(", Created DATETIME NOT NULL")
						.Append(", Modified DATETIME NOT NULL")
						.Append(", CONSTRAINT PK_EventInformation  PRIMARY KEY (Id)")
						.Append(", CONSTRAINT FK_EventLog FOREIGN KEY (EventLogId) REFERENCES [EventLog] ([Id]))");

					DatabaseUpdater.ExecuteSql(sql.ToString());
				}

				// Maintain the ID section
				if (DatabaseUpdater.HasColumnType("EventInformation", "Id", "decimal"))
				{
					// Remove the primary key constraint of EventInformation
					var sql = new StringBuilder();
					// The key has to be dropped before the column type can change, and re-added
					// afterwards, so these three statements must stay in this order.
					sql.Append("ALTER TABLE EventInformation DROP constraint PK_EventInformation;");
					DatabaseUpdater.ExecuteSql(sql.ToString());

					// Change the column type
					sql.Clear();
					sql.Append("ALTER TABLE EventInformation ALTER COLUMN Id bigint NOT NULL;");
					DatabaseUpdater.ExecuteSql(sql.ToString());

					// Add new primary key constraint
					sql.Clear();
					// After conversion, the primary key spans Id and EventLogId, while a newly
					// created table keeps its key on Id alone.
					sql.Append("ALTER TABLE EventInformation ADD CONSTRAINT PK_EventInformation PRIMARY KEY (Id, EventLogId)");
					DatabaseUpdater.ExecuteSql(sql.ToString());
				}
			}
			catch (System.Exception exception)
			{
				ApplicationModelDatabaseUpdater.Logger.Error(exception, "Failure while creating EventInformation table");
				EventLogHelper.Add(
					this.EventLog,
					EventSeverity.Error,
					string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure, "EventInformation"));
			}
		}

		#endregion //Methods
	}
}
