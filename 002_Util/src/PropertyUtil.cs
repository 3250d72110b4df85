using System;
using System.Collections.Generic;
using System.IO;

namespace Util{
	/// <summary>
	/// Diese Klasse dient der Behandlung von Properties im java-Stil.
	/// 
	/// Es werden zwei Formen von Properties unterschieden:
	/// Properties im engeren Sinne (auch Key-Value-Properties genannt)
	/// sind im Format KEY(SEPARATOR)VALUE (z.B. NAME = PETER) anzutreffen, wobei
	/// in dieser Form nur einmal der Separator anzutreffen sein kann und KEY nicht
	/// leer sein darf.
	/// Die Datengrundlage dafuer kann nur aus einer Entity oder einer Datei bestehen,
	/// wobei letztere zeilenweise Key-Value-Properties beinhalten darf.
	/// Die Property (allerdings nicht im Datei-Format) wird hier, da von uns so definiert,
	/// als PropertyKeyValue bezeichnet.
	/// Die zweite Property-Form beinhaltet eine Liste von Werten, wobei hier keinerlei
	/// Syntax-Bediengungen gelten. Es ist nur darauf zu achten, das eine Verwendung
	/// des Separators mehrfach in einer Property, im weiteren als Value oder Values
	/// bezeichnet, auftreten kann.
	/// </summary>
	public class PropertyUtil{
		
		public const char SEPARATOR = '=';

		/// <summary>
		/// Splits on SEPARATOR and trims both halves, so " NAME = PETER " yields key "NAME" and
		/// value "PETER". Null or empty input throws ArgumentException.
		/// </summary>
		public static PropertyKeyValue Parse(string value){
			PropertyKeyValue retValue = null;
			try{
				if(ValueUtil.IsEmptyOrDefault(value))
					throw new ArgumentException("Parameter value was passed null or empty");

				// Ueberpruefung: genau EIN Separator auf value !!
				string[] values = value.Split(SEPARATOR);
				// Exactly one separator is required: "A=B=C" splits into 3 parts and "A" into 1,
				// and both throw. An empty key such as "=X" still passes, giving key "".
				if (values == null || values.Length != 2)
					throw new ArgumentException(string.Format("Parameter value '{0}' does not exactely contan 1 separator '{1}'", value, SEPARATOR));
				retValue = new PropertyKeyValue(values[0].Trim(), values[1].Trim());
			}
			catch{
				throw;
			}
			return retValue;
		}

		/// <summary>
		/// Liefert einen Value aus einer Liste PropertyKeyValue.
		/// </summary>
		/// <param name="parsedKeyValues">Die Liste <see cref="PropertyKeyValue"></see>.</param>
		/// <param name="key">Der gesuchte key.</param>
		/// <returns>Den Value. Ist Value <see cref="string.Empty"/></returns>
		public static string GetValue(IList<PropertyKeyValue> parsedKeyValues, string key){
			return GetValue(parsedKeyValues, key, false);
		}

		/// <summary>
		/// Joins all values in list order with the separator, e.g. values "a","b" with ";" give
		/// "a;b".
		/// </summary>
		public static string GetValues(IList<PropertyKeyValue> propertyKeyValues,
																	 string separator){
			return ParseString(propertyKeyValues, separator, true);
		}


		/// <summary>
		/// Joins all keys in list order with the separator, in the same way as GetValues.
		/// </summary>
		public static string GetKeys(IList<PropertyKeyValue> propertyKeyValues,
		                             string separator){
			return ParseString(propertyKeyValues, separator, false);
		}


		private static string ParseString(IList<PropertyKeyValue> propertyKeyValues,
																	    string separator,
																	    bool values){
			string retValue = string.Empty;

			if(separator == null)
				throw new ArgumentException("Parameter separator was passed null");
			if(propertyKeyValues == null)
				throw new ArgumentException("Parameter parsedKeyValues was passed null");

			foreach(PropertyKeyValue pkv in propertyKeyValues){
				// The separator is inserted only once the accumulated text is non-empty, so
				// leading entries whose text is empty are dropped without a separator in front of
				// them.
				if(ValueUtil.IsNotEmptyOrDefault(retValue))
					retValue += separator;
				retValue +=  (values) ? pkv.Value : pkv.Key;
			}
			return retValue;
		}


		/// <summary>
		/// Liefert den Value anhand des key zurueck.
		/// </summary>
		/// <param name="parsedKeyValues">Der key/value-Parsed-Datensatz 
		/// per <see cref="Parse">Parse</see></param>
		/// <param name="key">Der Key, nachdem gesucht werden soll</param>
		/// <param name="ignoreCase">Flag: Gross-Kleinschreibung ignorieren</param>
		/// <returns></returns>
		public static string GetValue(IList<PropertyKeyValue> parsedKeyValues,
		                              string key,
		                              bool ignoreCase){
			string retValue = string.Empty;

			if(ValueUtil.IsEmptyOrDefault(key))
				throw new ArgumentException("Parameter key was passed null or empty");
			if(parsedKeyValues == null)
				throw new ArgumentException("Parameter parsedKeyValues was passed null");

			foreach(PropertyKeyValue pkv in parsedKeyValues){
				if(ValueUtil.IsNotEmptyOrDefault(pkv.Key)){
					if(pkv.Key.Equals(key, (ignoreCase) ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture)){
						retValue = pkv.Value;
						break;
					}
				}
			}
			return retValue;
		}


		/// <summary>
		/// Parsed eine Datei, die nur <see cref="PropertyKeyValue"/>'s beinhalten darf.
		/// </summary>
		/// <param name="qKeyValueFile"></param>
		/// <returns></returns>
		public static IList<PropertyKeyValue> ParseFile(string qKeyValueFile){
			IList<PropertyKeyValue> retList = null; 
			TextReader tReader = null;
			string data = null;
			PropertyKeyValue pkValue = null;

			try{
				if(ValueUtil.IsEmptyOrDefault(qKeyValueFile))
					throw new ArgumentException("Parameter qKeyValueFile was passed null or empty");
				if(!File.Exists(qKeyValueFile))
					throw new ArgumentException(string.Format("Passed file '{0}' does not exist", qKeyValueFile));

				tReader = new StreamReader(qKeyValueFile);
				while((data = tReader.ReadLine()) != null){
					pkValue = PropertyUtil.Parse(data);
					if(retList == null)
						retList = new List<PropertyKeyValue>();
					retList.Add(pkValue);
				}
			}
			catch{
				throw;
			}
			finally{
				if(tReader != null){
					// Close is wrapped so that a failure while closing cannot replace an exception
					// already in flight.
					try{ tReader.Close(); }catch{}
				}
			}
			return retList;
		}
	}

	/// <summary>
	/// Diese Klasse implementiert einen Key/Value-Container.
	/// </summary>
	public class PropertyKeyValue{

		private string key = string.Empty;
		private string value = string.Empty;

		public PropertyKeyValue(string key, string value){
			this.key = key;
			this.value = value;
		}

		public string Key{
			get { return key; }
			set { this.key = value; }
		}

		public string Value{
			get { return this.value; }
			set { this.value = value; }
		}


		/// <summary>
		/// Empty parts are left out, e.g. key "A" with an empty value gives "KEY[A]".
		/// </summary>
		public override string ToString() {
			string retValue = string.Empty;
			if (ValueUtil.IsNotEmptyOrDefault(key))
				retValue = "KEY[" + key + "]";
			if (ValueUtil.IsNotEmptyOrDefault(value)) {
				if (ValueUtil.IsNotEmptyOrDefault(retValue))
					retValue += " - ";
				retValue += "VALUE[" + value + "]";
			}
			return retValue;
		}
	}
}
