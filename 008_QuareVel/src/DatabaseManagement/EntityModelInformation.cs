namespace QuareVel.DatabaseManagement
{
   using System;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.Diagnostics.CodeAnalysis;
   using System.Diagnostics.Contracts;

   /// <summary>
   /// Contains information about an Entity Framework model
   /// </summary>
   [DebuggerDisplay("{AssemblyName} - {RelativeModelName}")]
   public class EntityModelInformation
   {
      #region Fields
      /// <summary>
      /// The relative name of the entity model
      /// </summary>
      /// <remarks>
      /// If contained in the EF Connection String Builder, Internal.csdl will be added automatically.
      /// </remarks>
      private string _relativeModelName;
      /// <summary>
      /// Derived only in the RelativeModelName setter. It has no setter of its own, so it stays
      /// null until that property is set.
      /// </summary>
      private string _absoluteModelName;
      #endregion

      #region Properties
      /// <summary>
      /// Gets or sets the relative name of the entity model
      /// </summary>
      /// <remarks>
      /// If contained in the EF Connection String Builder, Internal.csdl will be added automatically.
      /// </remarks>
      public string RelativeModelName
      {
         // Returns the value exactly as set; only the absolute name is derived from it.
         get
         {
            return _relativeModelName;
         }
         set
         {
            // A null value throws in the LastIndexOf call below.
            _relativeModelName = value;

            // Set the absolute model name as well, built from the model namespace
            // and the part of the relative name starting at its last dot

            // First, get the relative name start
            int relativeNameStart = _relativeModelName.LastIndexOf('.');
            // Then, count the characters from the last dot to the end
            int relativeCharCount = _relativeModelName.Length - relativeNameStart;
            // Create new string containing the last dot and the remaining characters
            string lastNamePart = relativeNameStart < 0
               ? "." + _relativeModelName
               : _relativeModelName.Substring(relativeNameStart, relativeCharCount);

            // The setter reads ModelNamespace at the moment it runs. For example, namespace "A.B"
            // and relative name "Data.Model" give "A.B.Model". Changing ModelNamespace later does
            // not update this value.
            _absoluteModelName = String.Format("{0}{1}", ModelNamespace, lastNamePart);
         }
      }

      /// <summary>
      /// Gets the absolute name of the entity model
      /// </summary>
      public string AbsoluteModelName
      {
         get
         {
            return _absoluteModelName;
         }
      }

      /// <summary>
      /// Gets or sets the entity container.
      /// </summary>
      public string EntityContainer { get; set; }

      /// <summary>
      /// Gets or sets the name of the assembly containing the entity model.
      /// </summary>
      public string AssemblyName { get; set; }

      /// <summary>
      /// Gets or sets the model namespace
      /// </summary>
      public string ModelNamespace { get; set; }
      #endregion

      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="EntityModelInformation"/> class.
      /// </summary>
      /// <param name="modelNamespace">The namespace of the assembly and model.</param>
      /// <param name="relativeModelName">Name of the relative model.</param>
      /// <param name="entityContainer">The entity container.</param>
      /// <param name="assemblyName">Name of the assembly.</param>
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseManagement.EntityModelInformation.RelativeModelName.set(System.String)", Justification = "String only used for internal purposes")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseManagement.EntityModelInformation.ModelNamespace.set(System.String)", Justification = "String only used for internal purposes")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseManagement.EntityModelInformation.AssemblyName.set(System.String)", Justification = "String only used for internal purposes")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseManagement.EntityModelInformation.EntityContainer.set(System.String)", Justification = "String only used for internal purposes")]
      public EntityModelInformation([Localizable(false)] string modelNamespace, [Localizable(false)] string relativeModelName, [Localizable(false)] string entityContainer, [Localizable(false)] string assemblyName)
      {
         Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(modelNamespace));
         Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(relativeModelName));
         Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(entityContainer));
         Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(assemblyName));

         // ModelNamespace must be assigned before RelativeModelName, because that setter reads it
         // to build AbsoluteModelName.
         ModelNamespace = modelNamespace;
         RelativeModelName = relativeModelName;
         EntityContainer = entityContainer;
         AssemblyName = assemblyName;
      }
      #endregion
   }
}
