using System;
using System.Reflection;

namespace Util{
	/// <summary>
	/// Hilfsklasse fr Werte: ob etwas 'leer', etc.
	/// </summary>
	public class ValueUtil {

    /// <summary>
    /// Leeres Objekt fuer Methodenaufrufe.
    /// </summary>
    public static readonly object EMPTY_OBJECT = Missing.Value;

    public static readonly DateTime DATE_DEFAULT = new DateTime(1970, 1, 1);
    /// <summary>
    /// The lo, mid and hi words are all -1 (all bits set) with the sign flag set, which makes this
    /// the most negative decimal, equal to decimal.MinValue.
    /// </summary>
    public static readonly decimal DECIMAL_EMPTY = new decimal(-1, -1 , -1 , true, 0);


    /// <summary>
    /// Liefert <c>true</c> fuer einen leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="value1">der erste Werte, der ueberprueft werden soll.</param>
    /// <param name="value2">der zweite Werte, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsEmptyOrDefault(string value1, string value2) {
      return IsEmptyOrDefault(new string[] {value1, value2});
    }


    /// <summary>
    /// Liefert <c>true</c> fuer einen leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="value">der Wert, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsEmptyOrDefault(string value) {
      return string.IsNullOrEmpty(value);
    }


    /// <summary>
    /// Liefert <c>true</c> fuer einen leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="values">die Werte, die ueberprueft werden sollen.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsEmptyOrDefault(params string[] values) {
      bool retValue = true;
      if(values != null) {
        foreach(string value in values) {
          if(!string.IsNullOrEmpty(value)) {
            retValue = false;
            break;
          }
        }
      }
      return retValue;
    }

    
    /// <summary>
    /// Liefert <c>true</c> fuer EINEN NICHT leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="values">die Werte, die ueberprueft werden sollen.</param>
    /// <returns>Flag: Leer oder default.</returns>
    public static bool IsNotEmptyOrDefault(string[] values) {
      return !IsEmptyOrDefault(values);
    }


    /// <summary>
    /// Liefert <c>true</c> fuer EINEN NICHT leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="value1">der erste Werte, der ueberprueft werden soll.</param>
    /// <param name="value2">der zweite Werte, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsNotEmptyOrDefault(string value1, string value2) {
      return !IsEmptyOrDefault(value1, value2);
    }


    /// <summary>
    /// Liefert <c>true</c> fuer EINEN NICHT leeren oder default Wert aller uebergebenen Werte sonst <c>false</c>.
    /// </summary>
    /// <param name="value">der erste Werte, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsNotEmptyOrDefault(string value) {
      return !string.IsNullOrEmpty(value);
    }


    /// <summary>
    /// Liefert <c>true</c> fuer EINEN NICHT leeren oder default Wert aller uebergebenen Werte sonst <c>false</c> 
    /// nachdem die Werte mit <c>Trim()</c> bearbeitet wurden.
    /// </summary>
    /// <param name="value">der erste Werte, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsNotEmptyOrDefaultAfterTrim(string value) {
      bool retValue = false;
      if(IsNotEmptyOrDefault(value)) {
        retValue = IsNotEmptyOrDefault(value.Trim());
      }
      return retValue;
    }

    /// <summary>
    /// Liefert <c>true</c> fuer einen leeren oder default Wert aller uebergebenen Werte 
    /// nachdem die Werte mit <c>Trim()</c> bearbeitet wurden SONST <c>false</c>.
    /// </summary>
    /// <param name="value">der erste Werte, der ueberprueft werden soll.</param>
    /// <returns>Flag: leer oder default.</returns>
    public static bool IsEmptyOrDefaultAfterTrim(string value) {
      return !IsNotEmptyOrDefaultAfterTrim(value);
    }
  }
}
