/*
 * Holds a word list used for keyword checks, plus two Base64 helpers. The static constructor fills
 * the list once before the class is first used, and IsCSharpKeyword then looks words up in it.
 * EncodeTo64 and DecodeFrom64 are inverses: text goes to UTF-8 bytes and then to Base64, and back
 * the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Runtime.InteropServices;

namespace Util {
	public class SystemUtil{

    /// <summary>
    /// Liste der C# Keywords. s.a. http://de.wikipedia.org/wiki/C_Sharp
    /// </summary>
    public static readonly List<string> C_SHARP_KEYWORDS;


    /// <summary>
    /// Runs once, before the first access to any static member, so the list is complete whenever
    /// IsCSharpKeyword reads it.
    /// </summary>
    static SystemUtil() {
      C_SHARP_KEYWORDS = new List<string>();
      // Lowercase C# keywords. Lookup is case-sensitive, so only this exact spelling matches them.
      C_SHARP_KEYWORDS.Add("abstract");
      C_SHARP_KEYWORDS.Add("event");
      C_SHARP_KEYWORDS.Add("new");
      C_SHARP_KEYWORDS.Add("struct");
      C_SHARP_KEYWORDS.Add("as");
      C_SHARP_KEYWORDS.Add("explicit");
      C_SHARP_KEYWORDS.Add("null");
      C_SHARP_KEYWORDS.Add("switch");
      C_SHARP_KEYWORDS.Add("base");
      C_SHARP_KEYWORDS.Add("extern");
      C_SHARP_KEYWORDS.Add("object");
      C_SHARP_KEYWORDS.Add("this");
      
      C_SHARP_KEYWORDS.Add("bool");
      C_SHARP_KEYWORDS.Add("false");
      C_SHARP_KEYWORDS.Add("operator");
      C_SHARP_KEYWORDS.Add("throw");
      
      C_SHARP_KEYWORDS.Add("break");
      C_SHARP_KEYWORDS.Add("finally");
      C_SHARP_KEYWORDS.Add("out");
      C_SHARP_KEYWORDS.Add("true");
      
      C_SHARP_KEYWORDS.Add("byte");
      C_SHARP_KEYWORDS.Add("fixed");
      C_SHARP_KEYWORDS.Add("override");
      C_SHARP_KEYWORDS.Add("try");
      
      C_SHARP_KEYWORDS.Add("case");
      C_SHARP_KEYWORDS.Add("float");
      C_SHARP_KEYWORDS.Add("params");
      C_SHARP_KEYWORDS.Add("typeof");
      
      C_SHARP_KEYWORDS.Add("catch");
      C_SHARP_KEYWORDS.Add("for");
      C_SHARP_KEYWORDS.Add("private");
      C_SHARP_KEYWORDS.Add("uint");
      
      C_SHARP_KEYWORDS.Add("char");
      C_SHARP_KEYWORDS.Add("foreach");
      C_SHARP_KEYWORDS.Add("protected");
      C_SHARP_KEYWORDS.Add("ulong");
      
      C_SHARP_KEYWORDS.Add("checked");
      C_SHARP_KEYWORDS.Add("goto");
      C_SHARP_KEYWORDS.Add("public");
      C_SHARP_KEYWORDS.Add("unchecked");
      
      C_SHARP_KEYWORDS.Add("class");
      C_SHARP_KEYWORDS.Add("if");
      C_SHARP_KEYWORDS.Add("readonly");
      C_SHARP_KEYWORDS.Add("unsafe");
      
      C_SHARP_KEYWORDS.Add("const");
      C_SHARP_KEYWORDS.Add("implicit");
      C_SHARP_KEYWORDS.Add("ref");
      C_SHARP_KEYWORDS.Add("ushort");
      
      C_SHARP_KEYWORDS.Add("continue");
      C_SHARP_KEYWORDS.Add("in");
      C_SHARP_KEYWORDS.Add("return");
      C_SHARP_KEYWORDS.Add("using");
      
      C_SHARP_KEYWORDS.Add("decimal");
      C_SHARP_KEYWORDS.Add("int");
      C_SHARP_KEYWORDS.Add("sbyte");
      C_SHARP_KEYWORDS.Add("virtual");
      
      C_SHARP_KEYWORDS.Add("default");
      C_SHARP_KEYWORDS.Add("interface");
      C_SHARP_KEYWORDS.Add("sealed");
      C_SHARP_KEYWORDS.Add("volatile");
      
      C_SHARP_KEYWORDS.Add("delegate");
      C_SHARP_KEYWORDS.Add("internal");
      C_SHARP_KEYWORDS.Add("short");
      C_SHARP_KEYWORDS.Add("void");
      
      C_SHARP_KEYWORDS.Add("do");
      C_SHARP_KEYWORDS.Add("is");
      C_SHARP_KEYWORDS.Add("sizeof");
      C_SHARP_KEYWORDS.Add("while");
      
      C_SHARP_KEYWORDS.Add("double");
      C_SHARP_KEYWORDS.Add("lock");
      C_SHARP_KEYWORDS.Add("stackalloc");
      
      C_SHARP_KEYWORDS.Add("else");
      C_SHARP_KEYWORDS.Add("long");
      C_SHARP_KEYWORDS.Add("static");
      C_SHARP_KEYWORDS.Add("enum");
      C_SHARP_KEYWORDS.Add("namespace");
      
      
      // The second block adds capitalized words, many of which differ from a first-block entry
      // only in case (Class, Else, While). With case-sensitive lookup both spellings count as
      // keywords, but CLASS does not.
      C_SHARP_KEYWORDS.Add("Alias");
      C_SHARP_KEYWORDS.Add("AddHandler");
      C_SHARP_KEYWORDS.Add("Ansi");
      C_SHARP_KEYWORDS.Add("As");
      C_SHARP_KEYWORDS.Add("Assembly");
      C_SHARP_KEYWORDS.Add("Auto");
      C_SHARP_KEYWORDS.Add("Binary");
      C_SHARP_KEYWORDS.Add("ByRef");
      C_SHARP_KEYWORDS.Add("ByVal");
      C_SHARP_KEYWORDS.Add("Case");
      C_SHARP_KEYWORDS.Add("Catch");
      C_SHARP_KEYWORDS.Add("Class");
      C_SHARP_KEYWORDS.Add("Custom");
      C_SHARP_KEYWORDS.Add("Default");
      C_SHARP_KEYWORDS.Add("DirectCast");
      C_SHARP_KEYWORDS.Add("Each");
      C_SHARP_KEYWORDS.Add("Else");
      C_SHARP_KEYWORDS.Add("ElseIf");
      C_SHARP_KEYWORDS.Add("End");
      C_SHARP_KEYWORDS.Add("Error");
      C_SHARP_KEYWORDS.Add("False");
      C_SHARP_KEYWORDS.Add("Finally");
      C_SHARP_KEYWORDS.Add("For");
      C_SHARP_KEYWORDS.Add("Friend");
      C_SHARP_KEYWORDS.Add("Global");
      C_SHARP_KEYWORDS.Add("Handles");
      C_SHARP_KEYWORDS.Add("Implements");
      C_SHARP_KEYWORDS.Add("In");
      C_SHARP_KEYWORDS.Add("Is");
      // The only lowercase entry in the second block; it is a C# keyword placed among the
      // capitalized words.
      C_SHARP_KEYWORDS.Add("string");
      C_SHARP_KEYWORDS.Add("Lib");
      C_SHARP_KEYWORDS.Add("Loop");
      C_SHARP_KEYWORDS.Add("Me");
      C_SHARP_KEYWORDS.Add("Module");
      C_SHARP_KEYWORDS.Add("MustInherit");
      C_SHARP_KEYWORDS.Add("MustOverride");
      C_SHARP_KEYWORDS.Add("MyBase");
      C_SHARP_KEYWORDS.Add("MyClass");
      C_SHARP_KEYWORDS.Add("Narrowing");
      C_SHARP_KEYWORDS.Add("New");
      C_SHARP_KEYWORDS.Add("Next");
      C_SHARP_KEYWORDS.Add("Nothing");
      C_SHARP_KEYWORDS.Add("NotInheritable");
      C_SHARP_KEYWORDS.Add("NotOverridable");
      C_SHARP_KEYWORDS.Add("Of");
      C_SHARP_KEYWORDS.Add("Off");
      C_SHARP_KEYWORDS.Add("On");
      C_SHARP_KEYWORDS.Add("Optional");
      C_SHARP_KEYWORDS.Add("Option");
      C_SHARP_KEYWORDS.Add("Overloads");
      C_SHARP_KEYWORDS.Add("Overridable");
      C_SHARP_KEYWORDS.Add("Overrides");
      C_SHARP_KEYWORDS.Add("ParamArray");
      C_SHARP_KEYWORDS.Add("Partial");
      C_SHARP_KEYWORDS.Add("Preserve");
      C_SHARP_KEYWORDS.Add("Private");
      C_SHARP_KEYWORDS.Add("Protected");
      C_SHARP_KEYWORDS.Add("Public");
      C_SHARP_KEYWORDS.Add("RaiseEvent");
      C_SHARP_KEYWORDS.Add("ReadOnly");
      C_SHARP_KEYWORDS.Add("Resume");
      C_SHARP_KEYWORDS.Add("Shadows");
      C_SHARP_KEYWORDS.Add("Shared");
      C_SHARP_KEYWORDS.Add("Static");
      C_SHARP_KEYWORDS.Add("Step");
      C_SHARP_KEYWORDS.Add("Structur");
      C_SHARP_KEYWORDS.Add("Text");
      C_SHARP_KEYWORDS.Add("Then");
      C_SHARP_KEYWORDS.Add("To");
      C_SHARP_KEYWORDS.Add("True");
      C_SHARP_KEYWORDS.Add("TryCast");
      C_SHARP_KEYWORDS.Add("Unicode");
      C_SHARP_KEYWORDS.Add("Until");
      C_SHARP_KEYWORDS.Add("When");
      C_SHARP_KEYWORDS.Add("While");
      C_SHARP_KEYWORDS.Add("Widening");
      C_SHARP_KEYWORDS.Add("WithEvents");
      C_SHARP_KEYWORDS.Add("WriteOnly");
    }

    /// <summary>
    /// Liefert <code>true</code> falls das uebergebene Wort ein C# Keyword ist.
    /// </summary>
    /// <param name="word">Das zu ueberpruefende Wort.</param>
    /// <returns><code>true</code> isKeyword.</returns>
    public static bool IsCSharpKeyword(string word) {
      bool retValue = false;
      // null and empty return false without touching the list.
      if(!string.IsNullOrEmpty(word)) {
        // List.Contains scans linearly using default string equality, which is ordinal and
        // case-sensitive. The field is readonly but the list is not, so entries added at run time
        // change this result.
        retValue = C_SHARP_KEYWORDS.Contains(word);
      }
      return retValue;
    }


    /// <summary>
    /// Enodiert einen String nach bas64.
    /// </summary>
    /// <param name="toEncode">Der zu encodierende String.</param>
    /// <returns>Der 64 encodierte String</returns>
    public static string EncodeTo64(string toEncode) {
      // null and empty input are returned unchanged, so null stays null rather than becoming an
      // empty string.
      string retValue = toEncode;
      if(!string.IsNullOrEmpty(toEncode)) {
        // UTF-8 keeps non-ASCII text such as ä intact across the round trip with DecodeFrom64.
        byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
        // Example: "abc" gives bytes 61 62 63 and encodes to "YWJj". Every 3 bytes become 4
        // characters, with = padding when the byte count is not a multiple of 3.
        retValue = System.Convert.ToBase64String(toEncodeAsBytes);
      }
      return retValue;
    }

    /// <summary>
    /// Dekodiert einen base64 encodierten String.
    /// </summary>
    /// <param name="encoded">Der nach base64 encodierte String.</param>
    /// <returns>Der decodierte String.</returns>
    public static string DecodeFrom64(string encoded) {
      // Mirrors EncodeTo64: null and empty come back unchanged.
      string retValue = encoded;
      if(!string.IsNullOrEmpty(encoded)) {
        // Throws FormatException when the input is not valid Base64, for example a wrong length or
        // characters outside the Base64 alphabet.
        byte[] encodedAsBytes = System.Convert.FromBase64String(encoded);
        // Bytes that are not valid UTF-8 are replaced with U+FFFD rather than raising an error. As
        // a result, decoding data not produced by EncodeTo64 can return altered text.
        retValue = System.Text.Encoding.UTF8.GetString(encodedAsBytes);
      }
      return retValue;
    }
  }
}
