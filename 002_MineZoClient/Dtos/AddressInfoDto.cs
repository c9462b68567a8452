/*
 * Postal address form data with a primary flag. The string fields are initialised with null!, so
 * they start null despite their non-nullable types.
 */
namespace MineZo.Client.Dtos
{
    public class AddressInfoDto
    {
        public bool IsPrimary { get; set; }
        public string Name { get; set; } = null!;
        public string Address1 { get; set; } = null!;
        public string City { get; set; } = null!;
        public string State { get; set; } = null!;
        public string Zipcode { get; set; } = null!;
    }
}
