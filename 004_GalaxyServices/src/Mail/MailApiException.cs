/*
 * Thrown by MailApi when MAPISendMail returns an error other than a user cancel.
 */
using System;

namespace Galaxy.Services.Mail
{
    public class MailApiException : Exception
    {
        public MailApiException(string message) : base(message)
        {
        }
    }
}
