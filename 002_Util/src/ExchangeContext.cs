using System;
using System.Collections.Generic;

namespace Util
{
	public class ExchangeContext
	{
		#region Fields
		
		/// <summary>
		/// Separates the userId from the timestamp within the identifier
		/// </summary>
		private static readonly string KEY_SEPARATOR = " |-| ";

		/// <summary>
		/// Hold the UserId
		/// </summary>
		private object userId;

		/// <summary>
		/// A unique identifier
		/// </summary>
		private string identifier = string.Empty;
		
		/// <summary>
		/// Gets / Sets IsLoggedOn
		/// </summary>
		private bool isLoggedOn;
		#endregion

		#region ctor

		#region public ExchangeContext(object userId)

		public ExchangeContext(object userId)
		{
			this.userId = userId;
			this.identifier = this.userId + KEY_SEPARATOR + DateTime.Now.ToString() + "," + DateTime.Now.Millisecond.ToString("000");
		}

		#endregion

		#region public ExchangeContext(object id, bool isIdentifier)

		public ExchangeContext(object id, bool isIdentifier)
		{
			// Set the combined key
			if(!isIdentifier)
			{	
				userId			= id;
				this.identifier = userId + KEY_SEPARATOR + DateTime.Now.ToString() + "," + DateTime.Now.Millisecond.ToString("000");
			}
			// Otherwise simply set the al identifier
			else
			{
				this.identifier	= id.ToString();			
				userId			= id.ToString().Substring(0, id.ToString().IndexOf(KEY_SEPARATOR));
			}
		}

		#endregion

		#endregion

		#region Getters / Setters

		#region public object UserId

		/// <summary>
		/// Gets the <see cref="userId"/>.
		/// </summary>
		/// <value></value>
		public object UserId
		{
			get { return this.userId; }
		}

		#endregion

		#region public string Identifier

		/// <summary>
		/// Gets the <see cref="identifier"/>.
		/// </summary>
		/// <value></value>
		public string Identifier
		{
			get { return this.identifier; }
		}

		#endregion

		#region public bool IsLoggedOn

		/// <summary>
		/// Gets the <see cref="isLoggedOn"/>.
		/// </summary>
		/// <value></value>
		public bool IsLoggedOn
		{
			get { return this.isLoggedOn; }
			set { this.isLoggedOn = value; }
		}
		
		#endregion

		#endregion

		#region Static Methods

		/// <summary>
		/// Validates the given exchange context object - if something is not correctly
		/// set - adds an error message 
		/// </summary>
		/// <param name="exchangeContext"></param>
		/// <returns></returns>
		public static List<string> Validate(ExchangeContext exchangeContext)
		{
			List<string> toReturn = null;

			string preMessage = "Error in " + typeof(ExchangeContext) + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - ";
			
			// If given exchange context is not null
			if(exchangeContext != null)
			{
				// If the required flags are not set, check again if toReturn is still
				// null
				bool userIdNotSet = false;
				bool identifierNotSet = false;

				// Check userId
				if(exchangeContext.UserId == null)
				{
					userIdNotSet = true;
				}
				// Check identifier
				if(string.IsNullOrEmpty(exchangeContext.Identifier))
				{
					identifierNotSet = true;
				}

				// If one of those
				if(userIdNotSet || identifierNotSet)
				{
					toReturn = new List<string>();

					// Add a failure message and return the List
					// if a validation error level was set
					if(userIdNotSet)
					{
						toReturn.Add(preMessage + "Cannot find mandatory UserId");
					}
					// If identifier was not set as well
					if(identifierNotSet)
					{
						toReturn.Add(preMessage + "Cannot find mandatory Identifier");
					}
				}
			}
			// Otherwise the given object is null
			else
			{
				toReturn = new List<string>();
				toReturn.Add(preMessage + "Object is null");
			}

			return toReturn;
		}

		public static ExchangeContext GetLazyDefault()
		{
			ExchangeContext toReturn = new ExchangeContext(RandomUtil.GetNumber(int.MinValue, (int.MaxValue - 1)));

			return toReturn;
		}

		#endregion
	}
}
