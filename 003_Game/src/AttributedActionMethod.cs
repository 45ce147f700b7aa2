/*
 * Declares the method attributes that mark action-node methods for the editor, passing an id, a
 * category, an editor name and any older names to the engine's base attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
  public class THHActionMethodAttribute : ActionNodeMethodAttribute
  {
    /// <summary>
    /// The node define type is not given by the caller; it is looked up from the id through
    /// BuiltinActionDefineID.
    /// </summary>
    public THHActionMethodAttribute(
      int id,
      string category,
      string editorName,
      params string[] obsoleteNames)
      : base(id, category, editorName, BuiltinActionDefineID.getNodeDefineType(id), obsoleteNames)
    {
    }
  }

  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
  public class ObsoletedKeyMethodAttribute : THHActionMethodAttribute
  {
    /// <summary>
    /// Appends editorName to the obsolete names, so the current editor name is also matched as an
    /// old key.
    /// </summary>
    public ObsoletedKeyMethodAttribute(
      int id,
      string category,
      string editorName,
      params string[] obsoleteNames)
      : base(id, category, editorName, obsoleteNames.Append(editorName).ToArray())
    {
    }
  }
}
