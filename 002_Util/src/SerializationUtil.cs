using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using System.Text;


namespace Util
{
	public class SerializationUtil
	{
		#region XML Serialization methods

		/// <summary>
		/// Serializes the given object to the location as defined by qToFile - typically
		/// /tmp/file.xml 
		/// </summary>
		/// <param name="qToFile"></param>
		/// <param name="toSerialize"></param>
		public static void SerializeXml(string qToFile, object toSerialize)
		{
			XmlTextWriter writer = null;
			try
			{
				if(toSerialize == null)
				{
					throw new ArgumentException("Parameter toSerialize was passed null");
				}
				
				if(ValueUtil.IsEmptyOrDefault(qToFile))
				{
					throw new ArgumentException("Parameter qToFile was passed null or empty");
				}

				// Register the XmlSerializer namespaces		 
				XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
				XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
				namespaces.Add(string.Empty, string.Empty);

				writer = new XmlTextWriter(qToFile, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				xmlSerializer.Serialize(writer, toSerialize, namespaces);				
			}
			catch(ArgumentException)
			{
				throw;
			}
			catch(SerializationException)
			{
				throw;
			}
			finally
			{
				if(writer != null)
				{
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Deserialize file qFromFile as specified by generic parameter T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="qFromFile"></param>
		/// <returns></returns>
		public static T DeserializeXml<T>(string qFromFile)
		{
			T toReturn = default(T);
			FileStream stream = null;
			try
			{
				if(ValueUtil.IsEmptyOrDefault(qFromFile))
				{
					throw new ArgumentException("Parameter qFromFile was passed null or empty");
				}
				
				stream = new FileStream(qFromFile, FileMode.Open);
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

				// Do not resolve DTDs or external entities
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;

				using(XmlReader reader = XmlReader.Create(stream, settings))
				{
					toReturn = (T) xmlSerializer.Deserialize(reader);
				}
			}
			catch(ArgumentException)
			{
				throw;
			}
			catch(System.IO.IOException)
			{
				throw;
			}
			catch(SerializationException)
			{
				throw;
			}
			finally
			{
				if(stream != null)
				{
					stream.Close();
				}
			}

			return toReturn;
		}

		#endregion

        #region Binary Serialization methods
		/// <summary>
		/// Serializes the given object to the location as defined by qToFile - typically
		/// /tmp/file.xml 
		/// </summary>
		/// <param name="qToFile"></param>
		/// <param name="toSerialize"></param>
		public static void SerializeBinary(string qToFile, object toSerialize)
		{
			BinaryFormatter formatter	= new BinaryFormatter();
			FileStream stream			= null;
			
			try
			{
				// If qToFile is not null or empty
				if(ValueUtil.IsNotEmptyOrDefault(qToFile))
				{
					// If toSerialize is not null
					if(toSerialize != null)
					{					
						stream = new FileStream(qToFile, FileMode.Create);
						formatter.Serialize(stream, toSerialize);
					}
					// If toSerialize was passed null throw exception
					else
					{
						throw new ArgumentException("Parameter toSerialize was passed null");
					}
				}
				// Otherwise throw exception, because of qFile was not passed
				else
				{
					throw new ArgumentException("Parameter qFile was passed null or empty");
				}
			}
			catch(SerializationException)
			{
				throw;
			}
			catch(ArgumentException)
			{
				throw;
			}
			finally
			{
				// Make sure to close the stream
				if(stream != null)
				{
					stream.Close();
				}
			}
		}

		/// <summary>
		/// Deserialize file qFromFile as specified by generic parameter T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="qFromFile"></param>
		/// <returns></returns>
		public static T DeserializeBinary<T>(string qFromFile)
		{
			T toReturn		= default(T);
			FileStream stream			= null;
			
			try{
				if(ValueUtil.IsNotEmptyOrDefault(qFromFile))
				{
					stream						= new FileStream(qFromFile, FileMode.Open);
					BinaryFormatter formatter	= new BinaryFormatter();
				
					toReturn						= (T) formatter.Deserialize(stream);				
				}
				else
				{
					throw new ArgumentException("Parameter qFromFile was passed null or empty");
				}
			}
			catch(ArgumentException)
			{
				throw;
			}
            catch (SerializationException)
            {
                throw;
            }
			catch(System.IO.IOException)
			{				
				throw;
			}
			finally
			{
				if(stream != null)
				{
					stream.Close();
				}
			}

			return toReturn;
		}
		#endregion
    }
}
