/*
 * Access to the MAPI mail helper and a check for a default mail program.
 */
namespace Galaxy.Services.Mail
{
    public interface IMailService
    {
        MailApi MailApi { get; }

        bool HasDefaultMailClient();
    }
}
