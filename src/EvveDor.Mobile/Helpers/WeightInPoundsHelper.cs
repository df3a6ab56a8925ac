/*
 * Converts a remaining amount into a weight using a conversion value and the substance's type.
 */
using System;

namespace EvveDor.Mobile.Helpers
{
    public static class WeightInPoundsHelper
    {
        /// <summary>
        /// Returns null when type is null or empty or conversionValue is missing. Otherwise it
        /// multiplies conversionValue by amountRemaining, then multiplies that by specificGravity
        /// times 8.33 for "Liquid" or by vaporDensity for "Gas"; these type matches are
        /// case-sensitive. For example, conversion 2, amount 3, "Liquid" and gravity 1.5 give 6 ×
        /// 12.495 = 74.97.
        /// </summary>
        public static decimal? CalculateWeightInPounds(decimal amountRemaining, string type, decimal? conversionValue, decimal specificGravity, decimal vaporDensity)
        {
            decimal? calculatedValue;

            if (!string.IsNullOrEmpty(type) && conversionValue.HasValue)
            {
                calculatedValue = conversionValue * amountRemaining;

                if (type == "Liquid")
                {
                    calculatedValue *= (specificGravity * Convert.ToDecimal(8.33));
                }
                else if (type == "Gas")
                {
                    calculatedValue *= vaporDensity;
                }

                return calculatedValue;

            }

            return null;
        }
    }
}
