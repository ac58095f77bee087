/*
 * Plain data holder pairing a price id and product and purchase types with a validity, amount and
 * currency.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class ProductPriceInfo
    {
        public int ProductPriceId { get; set; }
        public string ProductType { get; set; }
        public string PurchaseType { get; set; }
        public int Validity { get; set; }
        /// <summary>
        /// Decimal keeps base-ten amounts exact, unlike double.
        /// </summary>
        public decimal Amount { get; set; }
        public CurrencyInfo.CurrencyEnum Currency { get; set; }
    }
}
