using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Util
{
	public class IOUtil
	{
		#region Constants
		
		/// <summary>
		/// Returns namely the \ sign which is required for
		/// several file operations
		/// </summary>
		public static readonly string FILE_SEPARATOR;
		
		#endregion

		#region Static Constructor

		/// <summary>
		/// Static constructor retrieving the current environment directory separator char
		/// </summary>
		static IOUtil()
		{
			char separator = Path.DirectorySeparatorChar;
			FILE_SEPARATOR = separator.ToString();
		}
		
		#endregion

		#region Delete method

		/// <summary>
		/// Deletes the file defined by qFile - returns true if the given file exists
		/// and is deleted
		/// </summary>
		/// <param name="qFile"></param>
		/// <returns></returns>
		public static bool DeleteFile(string qFile)
		{
			bool toReturn = false;

			try
			{
				if(ValueUtil.IsNotEmptyOrDefault(qFile) && File.Exists(qFile))
				{
					File.Delete(qFile);
					toReturn = true;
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
			catch(UnauthorizedAccessException)
			{
				throw;
			}

			return toReturn;
		}

		/// <summary>
		/// Deletes all files as specified in fileInfos
		/// </summary>
		/// <param name="fileInfos"></param>
		public static void DeleteFiles(FileInfo[] fileInfos)
		{
			try
			{
				// If parameter fileInfo was passed null throw exception
				if(fileInfos == null)
				{
					throw new ArgumentException("Parameter fileInfo was passed null");
				}

				// Loop each file info
				foreach(FileInfo current in fileInfos)
				{
					IOUtil.DeleteFile(current.FullName);
				}

			}
			catch(ArgumentException)
			{
				throw;
			}
		}

		/// <summary>
		/// Tries to delete the directory as specified in qDirectory
		/// If found returns true
		/// </summary>
		/// <param name="qDirectory"></param>
		/// <returns></returns>
		public static bool DeleteDirectory(string qDirectory)
		{
			bool toReturn = false;

			try
			{
				if(ValueUtil.IsNotEmptyOrDefault(qDirectory) && Directory.Exists(qDirectory))
				{
					// Second parameter recursive
					Directory.Delete(qDirectory, true);
					toReturn = true;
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
			catch(UnauthorizedAccessException)
			{
				throw;
			}

			return toReturn;
		}
		#endregion

		#region Replace Methods
		
		/// <summary>
		/// Wrapping method which replaces key with the given value in the file specified by qInputFile 
		/// This methods calls the ReplaceInFile with par qInputfile and qOutputFile
		/// being the same file, means that the content of the ouput file will be replaced, despite qInputFile and qOutputfile
		/// would not be the same
		/// </summary>
		/// <param qInputFile="qInputFile"></param>
		/// <param key="key"></param>
		/// <param value="value"></param>
		public static void ReplaceInFile(string qInputFile, string key, string value)
		{
			IOUtil.ReplaceInFile(qInputFile, key, value, qInputFile);
		}
		
		/// <summary>
		/// Wrapping method which replaces key with the given value in the file specified by qInputFile and writes the result to qOutputfile
		/// </summary>
		/// <param qInputFile="qInputFile"></param>
		/// <param key="key"></param>
		/// <param value="value"></param>
		/// <param qOutputFile="qOutputFile"></param>
		public static void ReplaceInFile(string qInputFile, string key, string value, string qOutputFile)
		{
			// Key value pair will be replaced here
			if(ValueUtil.IsNotEmptyOrDefault(key, value))
			{
				Dictionary<string, string> keyValuePairs = new Dictionary<string,string>();
				keyValuePairs[key] = value;		

				IOUtil.ReplaceInFile(qInputFile, keyValuePairs, qOutputFile);
			}
		}

		/// <summary>
		/// Wrapping method which replaces all occurences of keys with the corresponding values in the file specified by qInputFile 
		/// This methods calls the ReplaceInFile with par qInputfile and qOutputFile
		/// being the same file, means that the content of the ouput file will be replaced, despite qInputFile and qOutputfile
		/// would not be the same
		/// </summary>
		/// <param qInputFile="qInputFile"></param>
		/// <param key="keyValuePairs"></param>
		public static void ReplaceInFile(string qInputFile, Dictionary<string, string> keyValuePairs)
		{
			IOUtil.ReplaceInFile(qInputFile, keyValuePairs, qInputFile);
		}
		
		/// <summary>
		/// Replaces all key occurences in the file as defined by qInputFile with the corresponding value of the key and saves the result to the file 
		/// as specified by qOutputFile
		/// </summary>
		/// <param qInputFile="qInputfile"></param>
		/// <param key="keyValuePairs"></param>
		/// <param qOutputFile="qOutputFile"></param>
		public static void ReplaceInFile(string qInputFile, Dictionary<string, string> keyValuePairs, string qOutputFile)
		{
			try
			{
				// Only continue if parameter qInputFile and qOutputfile are set
				if(ValueUtil.IsNotEmptyOrDefault(qInputFile, qOutputFile))
				{
                    // If keyValuePairs is not null and file exists
                    if (keyValuePairs != null && File.Exists(qInputFile))
                    {
                        string toReplace = File.ReadAllText(qInputFile);

                        // If the current file is not null or empty String (which should not happen, but - ...) 
                        if (ValueUtil.IsNotEmptyOrDefault(toReplace))
                        {
                            // Iterates the the defined keyValuePairs and replaces them against
                            // the current file
                            foreach (string current in keyValuePairs.Keys)
                            {
                                // Gets the replacee
                                string replacee = keyValuePairs[current];

                                // Then replaces the file content
                                toReplace = toReplace.Replace(current, replacee);
                            }
                            // Write the file output
                            File.WriteAllText(qOutputFile, toReplace, Encoding.UTF8);
                        }
                    }
				}
				// Otherwise throw exception
				else
				{					
					throw new ArgumentException("Null or empty path value - qInputFile [" + qInputFile + "], qOutputFile [" + qOutputFile + "]");
				}
			}
			catch(ArgumentException )
			{
				throw;
			}
			catch(System.IO.IOException)
			{
				throw;
			}
			catch(System.Security.SecurityException)
			{
				throw;
			}
			catch(System.UnauthorizedAccessException)
			{
				throw;
			}
			catch(System.NotSupportedException)
			{
				throw;
			}			
		}
		#endregion	

		#region Expression methods

		/// <summary>
		/// Returns true if the given directory contains an file that equals
		/// the specifed expression
		/// </summary>
		/// <param name="qPath"></param>
		/// <param name="expression"></param>
		/// <returns></returns>
		public static bool ExistsByExpression(string qPath, string expression)
		{
			return IOUtil.GetFileByExpression(qPath, expression) != null;
		}

		/// <summary>
		/// Looks up the directory and searches for a file whose name matches the expression.
		/// If such file exists, returns it
		/// </summary>
		/// <param name="qPath"></param>
		/// <param name="expression"></param>
		/// <returns></returns>
		public static FileInfo GetFileByExpression(string qPath, string expression)
		{
			FileInfo toReturn = null;

			try
			{
				// If qPath is empty throw exception
				if(ValueUtil.IsEmptyOrDefault(qPath))
				{
					throw new ArgumentException("Parameter qPath was passed null or empty");
				}

				// If expression is empty throw exception
				if(ValueUtil.IsEmptyOrDefault(expression))
				{
					throw new ArgumentException("Parameter expression was passed null or empty");
				}

				
				// If the given path points to an directory
				if(Directory.Exists(qPath))
				{
					// Check each file if it contains the specified expression
					DirectoryInfo directoryInfo = new DirectoryInfo(qPath);
					FileInfo[] fileInfos = directoryInfo.GetFiles();
					
					foreach(FileInfo current in fileInfos)
					{
						// Fetches the current file name
						string fileFullName = current.Name;

						// Creates the regex
						Regex regex = new Regex(expression);
				
						// Takes the first match
						if(regex.IsMatch(fileFullName))
						{
							toReturn = current;
							break;
						}
					}
				}
			}
			catch(ArgumentException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new IOException(exception.Message, exception);
			}
			
			return toReturn;
		}
		#endregion

        #region IO

        public static void CopyDirectory(string rootSource, string rootDest)
        {
            try
            {
                // If root dest or root source is null or empty throw exception
                if (ValueUtil.IsEmptyOrDefault(rootDest, rootSource))
                {
                    throw new ArgumentException("Parameter rootDest and / or root Source was passed null or empty");
                }

                // Otherwise continue - create a DirectoryInfo for root source               
                DirectoryInfo source = new DirectoryInfo(rootSource);
                // If the destination does not exist
                if (!Directory.Exists(rootDest))
                {
                    // Create it
                    Directory.CreateDirectory(rootDest);
                }

                // Copy the files
                FileInfo[] fileInfos = source.GetFiles();

                // Only proceed if the amount of returned files is greater than 0
                if (fileInfos != null && fileInfos.Length > 0)
                {
                    foreach (FileInfo current in fileInfos)
                    {
                        current.CopyTo(Path.Combine(rootDest, current.Name), true);
                    }
                }

                // Copy the directories recursively
                DirectoryInfo[] directoryInfos = source.GetDirectories();

                // Only proceed if the amount of returned dirs is greater than 0
                if (directoryInfos != null && directoryInfos.Length > 0)
                {
                    foreach (DirectoryInfo current in directoryInfos)
                    {
                        IOUtil.CopyDirectory(current.FullName, Path.Combine(rootDest, current.Name));
                    }
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IOException(exception.Message, exception);
            }

        }
        #endregion
    }
}
