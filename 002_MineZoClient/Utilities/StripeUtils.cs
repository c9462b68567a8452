/*
 * Holds the countries offered for shipping and splits a payment link into its base address and its
 * query parameters. ShippingCountries is a shared, mutable static list, and its first entry also
 * serves as the default country code. ParsePaymentUrl removes the query from the link, keeps the
 * path and fragment, and decodes the query into a string dictionary. It returns both results
 * together in a CheckoutLink. The nested ShippingCountry and CheckoutLink types are plain data
 * holders whose members are set through object initializers.
 */
using System.Web;

namespace MineZo.Client.Utilities;

public class StripeUtils
{
    /// <summary>
    /// Reads index 0 on every call, so the default follows whatever entry is first at that moment,
    /// currently US. Reordering the list changes the default, and an emptied list makes this throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string DefaultCountryCode => ShippingCountries[0].Code;
    /// <summary>
    /// This is a public static field rather than a read-only collection, so any code can add,
    /// remove or reorder entries for the whole application. Each entry pairs a two-letter uppercase
    /// code with a display name, and the list itself does not enforce unique codes.
    /// </summary>
    public static List<ShippingCountry> ShippingCountries = new()
    {
        new ShippingCountry{Code = "US", Name = "United States"},
        new ShippingCountry{Code = "AF", Name = "Afghanistan"},
        new ShippingCountry{Code = "AG", Name = "Antigua and Barbuda"},
        new ShippingCountry{Code = "AI", Name = "Anguilla"},
        new ShippingCountry{Code = "AM", Name = "Armenia"},
        new ShippingCountry{Code = "AR", Name = "Argentina"},
        new ShippingCountry{Code = "AT", Name = "Austria"},
        new ShippingCountry{Code = "AU", Name = "Australia"},
        new ShippingCountry{Code = "AW", Name = "Aruba"},
        new ShippingCountry{Code = "BA", Name = "Bosnia and Herzegovina"},
        new ShippingCountry{Code = "BD", Name = "Bangladesh"},
        new ShippingCountry{Code = "BE", Name = "Belgium"},
        new ShippingCountry{Code = "BH", Name = "Bahrain"},
        new ShippingCountry{Code = "BI", Name = "Burundi"},
        new ShippingCountry{Code = "BM", Name = "Bermuda"},
        new ShippingCountry{Code = "BN", Name = "Brunei"},
        new ShippingCountry{Code = "BO", Name = "Bolivia"},
        new ShippingCountry{Code = "BR", Name = "Brazil"},
        new ShippingCountry{Code = "BS", Name = "Bahamas"},
        new ShippingCountry{Code = "BT", Name = "Bhutan"},
        new ShippingCountry{Code = "BW", Name = "Botswana"},
        new ShippingCountry{Code = "BZ", Name = "Belize"},
        new ShippingCountry{Code = "CA", Name = "Canada"},
        new ShippingCountry{Code = "CG", Name = "Congo - Brazzaville"},
        new ShippingCountry{Code = "CI", Name = "Côte d’Ivoire"},
        new ShippingCountry{Code = "CL", Name = "Chile"},
        new ShippingCountry{Code = "CM", Name = "Cameroon"},
        new ShippingCountry{Code = "CN", Name = "China"},
        new ShippingCountry{Code = "CO", Name = "Colombia"},
        new ShippingCountry{Code = "CR", Name = "Costa Rica"},
        new ShippingCountry{Code = "CV", Name = "Cape Verde"},
        new ShippingCountry{Code = "CY", Name = "Cyprus"},
        new ShippingCountry{Code = "CZ", Name = "Czech Republic"},
        new ShippingCountry{Code = "DE", Name = "Germany"},
        new ShippingCountry{Code = "DK", Name = "Denmark"},
        new ShippingCountry{Code = "DM", Name = "Dominica"},
        new ShippingCountry{Code = "DO", Name = "Dominican Republic"},
        new ShippingCountry{Code = "DZ", Name = "Algeria"},
        new ShippingCountry{Code = "EC", Name = "Ecuador"},
        new ShippingCountry{Code = "EE", Name = "Estonia"},
        new ShippingCountry{Code = "EG", Name = "Egypt"},
        new ShippingCountry{Code = "ES", Name = "Spain"},
        new ShippingCountry{Code = "ET", Name = "Ethiopia"},
        new ShippingCountry{Code = "FI", Name = "Finland"},
        new ShippingCountry{Code = "FR", Name = "France"},
        new ShippingCountry{Code = "GA", Name = "Gabon"},
        new ShippingCountry{Code = "GB", Name = "United Kingdom"},
        new ShippingCountry{Code = "GG", Name = "Guernsey"},
        new ShippingCountry{Code = "GH", Name = "Ghana"},
        new ShippingCountry{Code = "GM", Name = "Gambia"},
        new ShippingCountry{Code = "GN", Name = "Guinea"},
        new ShippingCountry{Code = "GP", Name = "Guadeloupe"},
        new ShippingCountry{Code = "GR", Name = "Greece"},
        new ShippingCountry{Code = "GT", Name = "Guatemala"},
        new ShippingCountry{Code = "GY", Name = "Guyana"},
        new ShippingCountry{Code = "HK", Name = "Hong Kong SAR"},
        new ShippingCountry{Code = "HR", Name = "Croatia"},
        new ShippingCountry{Code = "HT", Name = "Haiti"},
        new ShippingCountry{Code = "HU", Name = "Hungary"},
        new ShippingCountry{Code = "ID", Name = "Indonesia"},
        new ShippingCountry{Code = "IE", Name = "Ireland"},
        new ShippingCountry{Code = "IL", Name = "Israel"},
        new ShippingCountry{Code = "IM", Name = "Isle of Man"},
        new ShippingCountry{Code = "IN", Name = "India"},
        new ShippingCountry{Code = "IS", Name = "Iceland"},
        new ShippingCountry{Code = "IT", Name = "Italy"},
        new ShippingCountry{Code = "JE", Name = "Jersey"},
        new ShippingCountry{Code = "JM", Name = "Jamaica"},
        new ShippingCountry{Code = "JO", Name = "Jordan"},
        new ShippingCountry{Code = "JP", Name = "Japan"},
        new ShippingCountry{Code = "KE", Name = "Kenya"},
        new ShippingCountry{Code = "KH", Name = "Cambodia"},
        new ShippingCountry{Code = "KR", Name = "South Korea"},
        new ShippingCountry{Code = "KW", Name = "Kuwait"},
        new ShippingCountry{Code = "KY", Name = "Cayman Islands"},
        new ShippingCountry{Code = "LB", Name = "Lebanon"},
        new ShippingCountry{Code = "LI", Name = "Liechtenstein"},
        new ShippingCountry{Code = "LK", Name = "Sri Lanka"},
        new ShippingCountry{Code = "LT", Name = "Lithuania"},
        new ShippingCountry{Code = "LU", Name = "Luxembourg"},
        new ShippingCountry{Code = "LV", Name = "Latvia"},
        new ShippingCountry{Code = "MA", Name = "Morocco"},
        new ShippingCountry{Code = "MC", Name = "Monaco"},
        new ShippingCountry{Code = "MD", Name = "Moldova"},
        new ShippingCountry{Code = "MG", Name = "Madagascar"},
        new ShippingCountry{Code = "MO", Name = "Macao SAR"},
        new ShippingCountry{Code = "MT", Name = "Malta"},
        new ShippingCountry{Code = "MU", Name = "Mauritius"},
        new ShippingCountry{Code = "MV", Name = "Maldives"},
        new ShippingCountry{Code = "MX", Name = "Mexico"},
        new ShippingCountry{Code = "MY", Name = "Malaysia"},
        new ShippingCountry{Code = "MZ", Name = "Mozambique"},
        new ShippingCountry{Code = "NA", Name = "Namibia"},
        new ShippingCountry{Code = "NE", Name = "Niger"},
        new ShippingCountry{Code = "NG", Name = "Nigeria"},
        new ShippingCountry{Code = "NI", Name = "Nicaragua"},
        new ShippingCountry{Code = "NL", Name = "Netherlands"},
        new ShippingCountry{Code = "NO", Name = "Norway"},
        new ShippingCountry{Code = "NP", Name = "Nepal"},
        new ShippingCountry{Code = "NZ", Name = "New Zealand"},
        new ShippingCountry{Code = "OM", Name = "Oman"},
        new ShippingCountry{Code = "PA", Name = "Panama"},
        new ShippingCountry{Code = "PE", Name = "Peru"},
        new ShippingCountry{Code = "PH", Name = "Philippines"},
        new ShippingCountry{Code = "PL", Name = "Poland"},
        new ShippingCountry{Code = "PT", Name = "Portugal"},
        new ShippingCountry{Code = "PY", Name = "Paraguay"},
        new ShippingCountry{Code = "PR", Name = "Puerto Rico"},
        new ShippingCountry{Code = "QA", Name = "Qatar"},
        new ShippingCountry{Code = "RE", Name = "Réunion"},
        new ShippingCountry{Code = "RO", Name = "Romania"},
        new ShippingCountry{Code = "RW", Name = "Rwanda"},
        new ShippingCountry{Code = "SA", Name = "Saudi Arabia"},
        new ShippingCountry{Code = "SC", Name = "Seychelles"},
        new ShippingCountry{Code = "SE", Name = "Sweden"},
        new ShippingCountry{Code = "SG", Name = "Singapore"},
        new ShippingCountry{Code = "SI", Name = "Slovenia"},
        new ShippingCountry{Code = "SK", Name = "Slovakia"},
        new ShippingCountry{Code = "SM", Name = "San Marino"},
        new ShippingCountry{Code = "SN", Name = "Senegal"},
        new ShippingCountry{Code = "SR", Name = "Suriname"},
        new ShippingCountry{Code = "SV", Name = "El Salvador"},
        new ShippingCountry{Code = "SZ", Name = "Eswatini"},
        new ShippingCountry{Code = "TD", Name = "Chad"},
        new ShippingCountry{Code = "TG", Name = "Togo"},
        new ShippingCountry{Code = "TH", Name = "Thailand"},
        new ShippingCountry{Code = "TJ", Name = "Tajikistan"},
        new ShippingCountry{Code = "TM", Name = "Turkmenistan"},
        new ShippingCountry{Code = "TN", Name = "Tunisia"},
        new ShippingCountry{Code = "TR", Name = "Turkey"},
        new ShippingCountry{Code = "TT", Name = "Trinidad and Tobago"},
        new ShippingCountry{Code = "TW", Name = "Taiwan"},
        new ShippingCountry{Code = "TZ", Name = "Tanzania"},
        new ShippingCountry{Code = "UA", Name = "Ukraine"},
        new ShippingCountry{Code = "UG", Name = "Uganda"},
        new ShippingCountry{Code = "UY", Name = "Uruguay"},
        new ShippingCountry{Code = "VN", Name = "Vietnam"},
        new ShippingCountry{Code = "YE", Name = "Yemen"},
        new ShippingCountry{Code = "ZA", Name = "South Africa"},
        new ShippingCountry{Code = "ZM", Name = "Zambia"},
        new ShippingCountry{Code = "ZW", Name = "Zimbabwe"},
    };

    public static CheckoutLink? ParsePaymentUrl(string paymentLink)
    {
        // Null and empty input share this early exit, so callers must handle a null CheckoutLink.
        if (string.IsNullOrEmpty(paymentLink))
            return null;

        // The Uri constructor throws UriFormatException for relative or malformed text, including
        // whitespace-only input that passed the check above. Nothing here catches that exception,
        // so it reaches the caller.
        var uri = new Uri(paymentLink);
        // GetLeftPart with UriPartial.Path keeps the scheme, authority and path but drops both the
        // query and the fragment, so the fragment is appended back afterwards. Example: a link
        // with path /p, query a=1&b=2 and fragment #f yields a Url ending in /p#f and the
        // parameters {a: 1, b: 2}.
        var urlWithoutParams = uri.GetLeftPart(UriPartial.Path);
        // Fragment includes its leading '#' and is empty when the link has none, in which case the
        // concatenation adds nothing.
        var fragment = uri.Fragment;
        var baseUrl = urlWithoutParams + fragment;
        // ParseQueryString accepts the query with its leading '?' and percent-decodes names and
        // values. For a name repeated as a=1&a=2, the collection returns the joined value 1,2.
        var queryParams = HttpUtility.ParseQueryString(uri.Query);

        // A segment without '=', such as ?flag, is stored under a null key, and this filter drops
        // it, so its value is lost. Keys in the collection are already unique, so ToDictionary
        // cannot hit a duplicate-key error.
        Dictionary<string, string>? queryParametersDictionary = queryParams?
            .AllKeys
            .Where(key => key != null)
            .ToDictionary(key => key!, key => queryParams[key]!);

        // This guarantees QueryParameters is non-null on every result of this method. An empty
        // dictionary means the link had no usable query pairs.
        queryParametersDictionary ??= new();

        return new CheckoutLink()
        {
            Url = baseUrl,
            QueryParameters = queryParametersDictionary
        };
    }

    #region Classes
    /// <summary>
    /// Result of ParsePaymentUrl: Url is the link without its query, and QueryParameters holds the
    /// decoded query pairs.
    /// </summary>
    public class CheckoutLink
    {
        public required string Url { get; set; }
        /// <summary>
        /// This property is not marked required, so a CheckoutLink built outside ParsePaymentUrl
        /// can leave it null.
        /// </summary>
        public Dictionary<string, string> QueryParameters { get; set; }
    }

    /// <summary>
    /// One selectable shipping destination. Because both members are required, every object
    /// initializer must set both.
    /// </summary>
    public class ShippingCountry
    {
        public required string Code { get; set; }
        public required string Name { get; set; }
    }
    #endregion
}
