/*
 * Exception type for patient management errors, offering the standard constructors: none, a
 * message, or a message with an inner cause.
 */
using System;

namespace QuareVel.PatientManagement {
   public class PatientManagerException : System.Exception {
      public PatientManagerException() {
      }
      public PatientManagerException(string message) : base(message) {
      }
      public PatientManagerException(string message, System.Exception inner) : base(message, inner) {
      }
   }
}
