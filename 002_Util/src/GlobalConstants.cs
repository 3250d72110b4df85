/*
 * Shared constants: character sets, bit flags for kinds of characters, and an application type
 * enum.
 */
using System;

namespace Util {
	public class GlobalConstants{

		public static readonly string Q_FRAMEWORK_2_0_HOME = @"C:\WINDOWS\Microsoft.NET\Framework\v2.0";

		public static readonly string ASCII_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
		public static readonly string NUMBERS = "0123456789";
		public static readonly string SPECIAL_CHARS = "@€-_.:,;#<>| µäÄöÖüÜ+*~´`ß?\\=})]([/{&%$§!^°²³ºñÑçÇ¿¡";
		
		/// <summary>
		/// The flags are distinct bits, so they combine with |; for example, ASCII | NUMBER gives
		/// 3.
		/// </summary>
		public static readonly int CHAR_FLAG_ASCII = 0x01;
		public static readonly int CHAR_FLAG_NUMBER = 0x02;
		public static readonly int CHAR_FLAG_SPECIAL = 0x04;

		public enum ApplicationType{
			None, Console, Web, Library, Windows
		}
	}
}
