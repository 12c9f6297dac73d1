using System;

namespace QuareVel.Annotations
{
  /// <summary>
  /// Indicates that a parameter is a path to a file or a folder within a web project; the base
  /// of the ASP.NET MVC view attributes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute
  {
  }
}
