/*
 * Reports an amount held in one currency type.
 */
using System.Text.Json.Serialization;

namespace MineZo.Shared.Models.Accounts
{
    public sealed record CurrencyResponse
    {
        /// <summary>
        /// Serialized as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public required CurrencyType CurrencyType { get; set; }
        public required int Amount { get; set; }
    }
}
