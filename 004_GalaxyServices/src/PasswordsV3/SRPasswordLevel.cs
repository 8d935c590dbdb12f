/*
 * Password levels as numeric values rising by tens, with 41 and 42 following Development.
 */
namespace Galaxy.Services.PasswordsV3
{
    public enum SRPasswordLevel
    {
        All = 0,
        Customer = 10,
        ServicePartner = 20,
        Intern = 30,
        Development = 40,
        FutureUse1 = 41,
        FutureUse2 = 42
    }
}
