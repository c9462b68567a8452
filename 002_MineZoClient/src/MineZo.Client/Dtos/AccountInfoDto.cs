namespace MineZo.Client.Dtos
{
    public class AccountInfoDto
    {
        public string Username { get; set; } = null!;
        public string Password { get; set; } = null!;
        public string Email { get; set; } = null!;
    }
}
