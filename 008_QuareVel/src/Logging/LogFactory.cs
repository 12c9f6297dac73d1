using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using QuareVel.Exception;
using Resources = QuareVel.Properties.Resources;

namespace QuareVel.Logging
{
    #region LogFactory

    /// <summary>
    /// Class for creating logger instances.
    /// </summary>
    public class LogFactory
    {
        #region fields

        /// <summary>
        ///     Storage for logger objects
        /// </summary>
        private readonly Dictionary<string, ILogger> loggerInventory;

        /// <summary>
        ///     The log application.
        /// </summary>
        private Type logApplication;

        #endregion

        #region Singleton

        /// <summary>
        ///     Singleton LogFactory instance
        /// </summary>
        public static LogFactory Instance { get; private set; }

        /// <summary>
        ///     Static constructor for singleton instantiation
        /// </summary>
        static LogFactory()
        {
            // Runs once, before the first use of the type, so Instance is set before any Create
            // call; the private constructor keeps this the only factory.
            Instance = new LogFactory();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the log application.
        /// </summary>
        /// <value>
        /// The log application.
        /// </value>
        public Type LogApplication
        {
            get { return logApplication; }
            // Must be a type implementing ILogger with a public constructor taking a string or a
            // public parameterless one. A change affects only names not yet cached; names already
            // created keep their earlier logger.
            set { logApplication = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Prevent outside instantiation of LogFactory
        /// </summary>
        private LogFactory()
        {
            // Keys are logger names after the generic suffix cut, and values are the cached
            // loggers. The default string comparer makes lookups ordinal and case-sensitive, so
            // "Tracking" and "tracking" get separate loggers.
            loggerInventory = new Dictionary<string, ILogger>();
        }

        #endregion

        #region logger

        /// <summary>
        /// Method for getting the specified logger instance from the logger factory
        /// </summary>
        /// <param name="loggerName">
        /// name of logger
        /// </param>
        /// <returns>
        /// logger instance
        /// </returns>
        public ILogger Create([Localizable(false)] string loggerName)
        {
            // Passes an empty revision id; a logger already cached for this name keeps whatever
            // revision id it got when first created.
            return Create(loggerName, string.Empty);
        }

        /// <summary>
        /// Method for getting the specified logger instance from the logger factory
        /// </summary>
        /// <param name="loggerName">
        /// name of logger
        /// </param>
        /// <param name="revisionId">
        /// The revision identifier.
        /// </param>
        /// <returns>
        /// logger instance
        /// </returns>
        public ILogger Create(string loggerName, [Localizable(false)] string revisionId)
        {
            // loggerName must not be null. Cuts a generic arity suffix so all constructed forms of
            // one generic type share a logger, e.g. "Ns.Repo`1[[Ns.Patient, Asm]]" becomes
            // "Ns.Repo". A match at index 0 is left whole, and only "`1" is looked for, so a name
            // holding "`2" stays unchanged.
            int index = loggerName.IndexOf("`1", StringComparison.Ordinal);
            if (index > 0)
            {
                loggerName = loggerName.Substring(0, index);
            }


            // Stays null unless a cached logger is found or a new one is built below.
            ILogger logger = null;

            // Take NetTraceLogger as default log application, if none specified.
            if (logApplication == null)
            {
                // The default is stored in the field, so it stays in force for later calls until
                // LogApplication is set again.
                logApplication = typeof(NetTraceLogger);
            }

            // Log application look up in inventory
            lock (loggerInventory)
            {
                // A cached logger is returned as is; its revision id is the one from its first
                // creation, whatever revisionId this call passes.
                loggerInventory.TryGetValue(loggerName, out logger);
            }

            // If logger instance wasn't found in inventory -> create.
            if (logger == null)
            {
                // The logger name is handed to the constructor so the new logger knows which name
                // it was created for.
                Type[] constructorParameterTypes = new[] { typeof(string) };
                object[] constructorParameter = new object[] { loggerName };
                System.Reflection.ConstructorInfo loggerConstructor = null;
                object loggerInstance = null;

                try
                {
                    // GetConstructor finds only public instance constructors. One taking the name
                    // is preferred; without it the parameterless one is used and the logger is not
                    // given its name.
                    loggerConstructor = logApplication.GetConstructor(constructorParameterTypes);
                    if (loggerConstructor != null)
                    {
                        loggerInstance = loggerConstructor.Invoke(constructorParameter);
                    }
                    else
                    {
                        // Needs a public parameterless constructor, otherwise
                        // MissingMethodException is raised.
                        loggerInstance = Activator.CreateInstance(logApplication);
                    }

                    // An object that does not implement ILogger is rejected, with the configured
                    // type in the message. This exception is of none of the types caught below, so
                    // it reaches the caller.
                    if (loggerInstance != null && !(loggerInstance is ILogger))
                    {
                        throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                Resources.ImplementILoggerException,
                                logApplication));
                    }

                    if (loggerInstance != null)
                    {
                        logger = loggerInstance as ILogger;
                    }
                    else
                    {
                        throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(
                            Resources.LogFactory_LoggerCreationFailure);
                    }
                }
                catch (ArgumentException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (NotSupportedException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (TargetInvocationException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (MethodAccessException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (MissingMethodException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (MemberAccessException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (InvalidComObjectException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (COMException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }
                catch (TypeLoadException exception)
                {
                    throw ExceptionFactory.Instance.CreateException<LoggerCreateException>(string.Empty, exception);
                }

                // Only a non-null logger with a non-empty name is cached and given the revision
                // id. An empty name therefore yields a fresh logger on every call, and its
                // RevisionId is left unset.
                if (!string.IsNullOrEmpty(loggerName) && logger != null)
                {
                    lock (loggerInventory)
                    {
                        ILogger cached;
                        if (loggerInventory.TryGetValue(loggerName, out cached))
                        {
                            logger = cached;
                        }
                        else
                        {
                            logger.RevisionId = revisionId;
                            loggerInventory.Add(loggerName, logger);
                        }
                    }
                }
            }

            return logger;
        }

        /// <summary>
        /// Method for getting the specified logger instance from the logger factory.
        /// If no logger instance was available, a new one will be created.
        /// </summary>
        /// <param name="requestedClass">
        /// Requesting class type
        /// </param>
        /// <returns>
        /// logger instance
        /// </returns>
        public ILogger Create(Type requestedClass)
        {
            // FullName is null for generic parameters and open generic forms, so Name is used
            // then. A closed generic such as Repo<Patient> gives a FullName with "`1", which the
            // string overload then cuts. requestedClass must not be null.
            string loggerName = string.IsNullOrEmpty(requestedClass.FullName)
                                    ? requestedClass.Name
                                    : requestedClass.FullName;

            return Create(loggerName, string.Empty);
        }

        /// <summary>
        /// Method for getting the specified logger instance from the logger factory.
        /// If no logger instance was available, a new one will be created.
        /// </summary>
        /// <param name="requestedClass">
        /// Requesting class type
        /// </param>
        /// <param name="revisionId">
        /// The revision identifier.
        /// </param>
        /// <returns>
        /// logger instance
        /// </returns>
        public ILogger Create(Type requestedClass, [Localizable(false)] string revisionId)
        {
            // Same naming as the overload above; revisionId is attached only when this call
            // creates and caches the logger.
            string loggerName = string.IsNullOrEmpty(requestedClass.FullName)
                                    ? requestedClass.Name
                                    : requestedClass.FullName;

            return Create(loggerName, revisionId);
        }

        #endregion
    }

    #endregion

    #region Log

    /// <summary>
    /// Static log instances available in the framework
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Log for application logging
        /// </summary>
        public static string Application = "Application";

        /// <summary>
        /// Log for tracking issues
        /// </summary>
        public static string Tracking = "Tracking";

        /// <summary>
        /// Log for tracking standard level issues in the Core Service.
        /// </summary>
        public static string Core = "CoreServices";

        /// <summary>
        /// Log for DPOAE screening Plugin
        /// </summary>
        public static string DpoaeScreeningPlugin = "DPOAE.Screening";

        /// <summary>
        /// Log for ABR screening Plugin
        /// </summary>
        public static string AbrScreeningPlugin = "ABR.Screening";

        /// <summary>
        /// Log for TEOAE screening Plugin
        /// </summary>
        public static string TeoaeScreeningPlugin = "TEOAE.Screening";

        /// <summary>
        /// Log for DataIntegrationService
        /// </summary>
        public static string DataIntegrationService = "DataIntegrationService";

        /// <summary>
        /// Log for PersistenceLayer
        /// </summary>
        public static string PersistenceLayer = "PersistencyLayer";

        /// <summary>
        /// Log for PatientManagement
        /// </summary>
        public static string PatientManagement = "PatientManagement";

        /// <summary>
        /// Log for InstrumentManagement
        /// </summary>
        public static string InstrumentManagement = "InstrumentManagement";

        /// <summary>
        /// Log for SiteFacilityManagement
        /// </summary>
        public static string SiteFacilityManagement = "SiteFacilityManagement";

        /// <summary>
        /// Log for DataExchange
        /// </summary>
        public static string DataExchange = "DataExchange";

        /// <summary>
        /// Log for UserProfileManagement
        /// </summary>
        public static string UserProfileManagement = "UserProfileManagement";

        /// <summary>
        /// Log for SystemConfiguration
        /// </summary>
        public static string SystemConfiguration = "SystemConfiguration";

        /// <summary>
        /// Log for TestPlugin
        /// </summary>
        public static string TestPlugin = "TestPlugin";

        /// <summary>
        /// Log for GdtConfiguration
        /// </summary>
        public static string GdtConfiguration = "GdtConfiguration";

        /// <summary>
        /// Log for GdtAssistant
        /// </summary>
        public static string GdtAssistant = "GdtAssistant";
    }

    #endregion

    #region LoggerCreateException

    /// <summary>
    ///     An exception that is thrown if a logger cannot be created by the LogFactory.
    /// </summary>
    public class LoggerCreateException : System.Exception
    {
        /// <summary>
        ///     Default constructor.
        /// </summary>
        public LoggerCreateException()
        {
        }

        /// <summary>
        ///     Constructor with instancing message.
        /// </summary>
        /// <param name="message">
        ///     Customized message.
        /// </param>
        public LoggerCreateException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     This method may be used the return base.InnerException class after
        ///     additional treatment of the exceptions in derived classes needs to take place.
        /// </summary>
        /// <param name="message">
        ///     Customized message.
        /// </param>
        /// <param name="inner">inner exception</param>
        public LoggerCreateException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        ///     Constructor with serialization values to create an instance based on remote call.
        /// </summary>
        /// <param name="serializationInfo">
        ///     Serialization info with message included.
        /// </param>
        /// <param name="streamingContext">
        ///     Streaming context that may alter the post deserialization process.
        /// </param>
        protected LoggerCreateException(
            System.Runtime.Serialization.SerializationInfo serializationInfo,
            System.Runtime.Serialization.StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
    #endregion
}
