/*
 * Holds a currency enumeration for euro and US dollar; the class has no other members.
 */
namespace Util
{
	public class CurrencyUtil
	{
		#region enums
        public enum Currency
        {
            Euro,
            UsDollar
        }
		#endregion

		#region constructors
		public CurrencyUtil()
		{
		}
		#endregion
	}
}
