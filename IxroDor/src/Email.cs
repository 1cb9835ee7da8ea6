/*
 * Sends one plain-text, UTF-8 email over SMTP in a single static call. Recipients are filtered by
 * a pattern, the server defaults to localhost, and credentials are set only when a login is given.
 */
using System.Text;
using System.Web;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace IxroDor
{
    public class Email
    {
        public static bool SendEmail(string from, string[] sendToAddress, string subject, string body, string smtpServer, string smtpServerLogin, string smtpServerPassword)
        {
            MailMessage msg = new MailMessage();
            foreach(string s in sendToAddress)
            {
                // IsMatch is not anchored, so an address is added when any part of it matches the
                // pattern; entries that do not match are dropped without notice.
                if (Regex.IsMatch(s, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", RegexOptions.Compiled))
                {
                    msg.To.Add(s);
                }
            }
            msg.From = new MailAddress(from);
            msg.SubjectEncoding = Encoding.UTF8;
            msg.BodyEncoding = Encoding.UTF8;

            msg.Subject = subject;
            msg.Body = body;
            msg.IsBodyHtml = false;
            if (string.IsNullOrEmpty(smtpServer))
            {
                smtpServer = "localhost";
            }
            SmtpClient client = new SmtpClient(smtpServer);
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            if (!string.IsNullOrEmpty(smtpServerLogin))
            {
                client.Credentials = new System.Net.NetworkCredential(smtpServerLogin, smtpServerPassword);
            }

            client.Send(msg);


            // This line is reached only when Send returns, so callers never get false; a failure
            // surfaces as an exception instead.
            return true;

        }
    }
}
