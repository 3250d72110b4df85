using System;
using System.Reflection;
using System.Collections;

namespace Util{

  /// <summary>
  /// Hilfsklasse fuer Reflection. = Inhalt eines Objektes zur Laufzeit ermitteln. 
  /// </summary>
  public class ReflectionUtil{

    
		/// <summary>
    /// Liefert den Wert eines zu reflektierenden aber ansich unbekannten Objektes.
    /// </summary>
    /// <param name="fromObject">Das zu reflektierendes Objekt, das in jedem Fall !!! nicht null sein darf, da der Wert des
    /// unbekannten Objektes von diesem Objekt abgefragt wird.</param>
    /// <param name="propertyName">Der PropertyName des unbekannten Objektes. Er darf aus einer hierachischen Kette
    /// von Propertynamen bestehen:
    /// ZB a.b.c..
    /// Ist das Objekt eine IList, koennen Indices (bei 0 beginnend verwendet werden, z.B
    /// a[0].b[4].c[2]
    /// Es koennen Sowohl Properties als auch Membervalues verwendet werden. Ueblicherweise beginnt die Kette
    /// mit dem Membervalue.
    /// 
    /// BEISPIEL:
    /// Siehe Testdokumentation.
    /// </param>
    /// <returns>Der Wert der sich in der zu reflektierenden Objekt-Kette ergibt.</returns>
    public static object GetPropteryValue(object fromObject, string propertyName){
      object retObj = null;
      try {
        if (fromObject == null || ValueUtil.IsEmptyOrDefault(propertyName))
          throw new ArgumentException(string.Format("Parameter from [{0}] and / or propertyName [{1}] was passed null", fromObject, propertyName));
        string[] hierarchy = propertyName.Split('.');
        object obj = fromObject;
        foreach (string hierarchyItem in hierarchy) {
          int index = int.MinValue;
          string propName = hierarchyItem;
          // LastIndexOf means only the final bracket pair in a segment is treated as an index.
          int firstIndex = hierarchyItem.LastIndexOf("[");
          int lastIndex = hierarchyItem.LastIndexOf("]");
          if (firstIndex != -1 && lastIndex > firstIndex) {
            string tmpIndex = hierarchyItem.Substring(firstIndex + 1, lastIndex - firstIndex - 1);
            index = Convert.ToInt32(tmpIndex);
            propName = propName.Substring(0, propName.Length - tmpIndex.Length - 2);
          }
          // Public properties declared on the exact runtime type are tried first; if none matches,
          // the lookup falls back to any public property, inherited ones included.
          PropertyInfo oInfo = obj.GetType().GetProperty(propName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
          if (oInfo == null)
            oInfo = obj.GetType().GetProperty(propName);
          if (oInfo == null)
            throw new ArgumentException(string.Format("Cannot reflect {0} within object {1} for method GetPropertyValue with params fromObject {2} and propertyName {3}", hierarchyItem, obj.ToString(), fromObject, propertyName));
          retObj = oInfo.GetValue(obj, null);
          if (index != int.MinValue)
            retObj = ((IList)retObj)[index];
          obj = retObj;
        }
      }
      catch (ArgumentException) {
        throw;
      }
      catch (TargetInvocationException) {
        throw;
      }
      return retObj;
    }


    /// <summary>
    /// Setzt den Wert eines unbekannten Objketes mit dem Wert eines bekannten Objektes.
    /// </summary>
		/// <param name="fromObject">Das zu reflektierendes Objekt, das in jedem Fall !!! nicht null sein darf, da der Wert des
		/// unbekannten Objektes von diesem Objekt abgefragt wird.</param>
		/// <param name="propertyName">Der PropertyName des unbekannten Objektes. Er darf aus einer hierachischen Kette
		/// von Propertynamen bestehen:
		/// ZB a.b.c..
		/// Ist das Objekt eine IList, koennen Indices (bei 0 beginnend verwendet werden, z.B
		/// a[0].b[4].c[2]
		/// Es koennen Sowohl Properties als auch Membervalues verwendet werden. Ueblicherweise beginnt die Kette
		/// mit dem Membervalue.
		/// 
		/// BEISPIEL:
		/// Siehe Testdokumentation.
		/// </param>
		/// <param name="value">Der Wert, der reflektiert werden soll.</param>
		public static void SetPropteryValue(object fromObject, string propertyName, object value) {
      try {
        if (fromObject == null || ValueUtil.IsEmptyOrDefault(propertyName) || value == null)
          throw new ArgumentException(string.Format("Parameter from [{0}] and / or propertyName [{1}] and / or value [{2}] was passed null", fromObject, propertyName, value));
        string[] hierarchy = propertyName.Split('.');
        object obj = fromObject;
        int itemIx = 0;
        foreach (string hierarchyItem in hierarchy) {
          //OBJECT: gibt es einen index hinter der property '[12]'
          int index = int.MinValue;
          string propName = hierarchyItem;
          int firstIndex = hierarchyItem.LastIndexOf("[");
          int lastIndex = hierarchyItem.LastIndexOf("]");
          if (firstIndex != -1 && lastIndex > firstIndex) {
            string tmpIndex = hierarchyItem.Substring(firstIndex + 1, lastIndex - firstIndex - 1);
            try {
              index = Convert.ToInt32(tmpIndex);
              // Strips "[n]" from the name, e.g. "items[12]" has a 2-digit index, so 2+2
              // characters are removed, leaving "items".
              propName = propName.Substring(0, propName.Length - tmpIndex.Length - 2);
            }
            catch (FormatException) {
              throw new ArgumentException(string.Format("Index value [{0}] is not a number for object {1} within passed parameters fromObject {2} and propertyName {3}", tmpIndex, obj.ToString(), fromObject.ToString(), propertyName));
            }
          }
          PropertyInfo oInfo = obj.GetType().GetProperty(propName);
          if (oInfo == null)
            throw new ArgumentException(string.Format("Cannot reflect {0} within object {1} for method GetPropertyValue with params fromObject {2} and propertyName {3}", hierarchyItem, obj.ToString(), fromObject.ToString(), propertyName));

          // Only the last segment is assigned; any index on the last segment is ignored.
          if (itemIx++ + 1 == hierarchy.Length) {
            oInfo.SetValue(obj, value, null);
          }
          else {
            try {
              // An intermediate segment must be an IList. When a segment has no index, index
              // remains int.MinValue and the list access throws, which is rethrown as
              // ArgumentException.
              obj = ((IList)oInfo.GetValue(obj, null))[index];
            }
            catch (Exception ex) {
              throw new ArgumentException(string.Format("Cannot get list item for index [{0}] in processing property [{1}] for GetValue with params from Object [{2}] and propertyName [{3}]. Exception was [{4}]", index, oInfo.Name, fromObject, propertyName, ex.Message));
            }
          }
        }
      }
      catch (ArgumentException) {
        throw;
      }
      catch (TargetInvocationException) {
        throw;
      }
    }
  }
}
