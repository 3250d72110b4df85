/*
 * Fetches localized strings from resources through a ResourceManager, with overloads that supply
 * defaults for the assembly, culture, formatting arguments and trimming. Every overload ends in
 * the six-argument method. That method checks its input, resolves the assembly and culture, looks
 * up the key, optionally applies string.Format, and then trims.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

namespace Util
{
    public class ResourceUtil
    {
        public static string GetString(string resource, string key)
        {
            return GetString(resource, key, null, null, null, true);
        }
        public static string GetString(string resource, string key, CultureInfo cultureInfo)
        {
            return GetString(resource, key, null, null, cultureInfo, true);
        }
        /// <summary>
        /// The argument order differs here: the assembly name comes second and the key third,
        /// unlike the other overloads.
        /// </summary>
        public static string GetString(string resource, string assemblyName, string key)
        {
            return GetString(resource, key, null, assemblyName, null, true);
        }
        public static string GetString(string resource, string key, object[] args, string assemblyName, CultureInfo cultureInfo, bool trim)
        {
            string result = string.Empty;
            Assembly assembly = null;
            ResourceManager resourceManager = null;
            try
            {
                if (ValueUtil.IsEmptyOrDefault(resource))
                {
                    throw new ArgumentException("Parameter resource was passed null or empty");
                }
                if (ValueUtil.IsEmptyOrDefault(key))
                {
                    throw new ArgumentException("Parameter key was passed null or empty");
                }
                if (ValueUtil.IsEmptyOrDefault(assemblyName))
                {
                    // Without an assembly name, the resources are looked up in the process's entry
                    // assembly.
                    assembly = Assembly.GetEntryAssembly();
                }
                else
                {
                    try
                    {
                        assembly = Assembly.Load(assemblyName);
                    }
                    catch (Exception e)
                    {
                        throw new ArgumentException(string.Format("Cannot load assembly '{0}' because of '{1}'", assemblyName, e.Message));
                    }
                }
                if (cultureInfo == null)
                {
                    // Defaults to the thread's CurrentCulture rather than its CurrentUICulture.
                    cultureInfo = Thread.CurrentThread.CurrentCulture;
                }
                resourceManager = new ResourceManager(resource, assembly);
                // ResourceManager.GetString returns null when the key is absent from the culture
                // and its fallbacks.
                result = resourceManager.GetString(key, cultureInfo);
                if (args != null)
                {
                    try
                    {
                        // For example, a resource value "Total {0}" with args {5} yields "Total
                        // 5"; a placeholder beyond the supplied args raises FormatException, which
                        // is rewrapped below as ArgumentException.
                        result = string.Format(result, args);
                    }
                    catch (FormatException e)
                    {
                        throw new ArgumentException(string.Format("Cannot perform String.Format out of value '{0}' because of '{1}'", result, e.Message));
                    }
                }
                if (trim && ValueUtil.IsNotEmptyOrDefault(result))
                {
                    result = result.Trim();
                }
            }
            catch
            {
                // Rethrows unchanged, so checked and wrapped errors reach the caller as
                // ArgumentException.
                throw;
            }
            return result;
        }
    }
}
