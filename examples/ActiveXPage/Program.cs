// The page's part, for the browser control that Internet Explorer would host: it creates the
// control, hands it the service URL and its event callback, signs in with the first personal
// certificate, posts a letter to itself with one attachment (prepared, then uploaded by parts and
// confirmed) and reads the attachment back decrypted.
// Run: mono examples/ActiveXPage/bin/net48/ActiveXPage.exe http://127.0.0.1:<port>/NORROTO/Service.asmx
using System;
using System.Linq;
using System.Reflection;
using NORROTO.ToJavascript;

namespace ActiveXPage
{
    /// <summary>The script function a page sets as OnEvent: the control calls its default member with the event's name and data.</summary>
    [DefaultMember("Call")]
    public class PageEvents
    {
        public void Call(string name, object data)
        {
            var auth = data as AuthInfo;
            Console.WriteLine("event {0}: {1}", name, auth != null ? "id_User=" + auth.id_User : data);
        }
    }

    static class Program
    {
        const string Message =
            "<MessageDetails xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
            "<Subject>Акт сверки</Subject><State>u</State><To><Users><RecipientUser><id_User>{0}</id_User></RecipientUser></Users></To>" +
            "<Body>Акт во вложении</Body>" +
            "<Attachments><Attachment xsi:type=\"AbsAttachment\"><Name>акт</Name><FileName>:акт.txt</FileName></Attachment></Attachments>" +
            "</MessageDetails>";

        static int Main(string[] args)
        {
            var control = new NORROTO.ActiveX2();
            control.SetServiceApiUrl(args[0]);
            control.OnEvent = new PageEvents();
            try
            {
                var certificates = control.GetPersonalCertificatesWithPrivateKeyIfTrusted(false).Cast<Certificate>().ToList();
                foreach (var c in certificates)
                    Console.WriteLine("certificate {0} {1}", c.Thumbprint, c.SubjectName);
                AuthInfo auth = control.Authenticate(certificates.First().Thumbprint);
                if (auth == null)
                    return 1;

                string dir = control.PrepMessage(string.Format(Message, auth.id_User), true);
                control.PrepAttachment("акт.txt", "Сверка на 1 декабря: долгов нет.", true, dir);
                string id_Message = control.PostMessage(dir);
                Console.WriteLine("posted {0}", id_Message);

                var file = control.GetAttachmentsToPostInfo(id_Message).Cast<FileToPostInfo>().Single();
                for (var part = new PostResult { NextPosition = "0" }; part.NextPosition != file.Length; )
                {
                    part = control.PostPartOfTheAttachment(id_Message, "0", part.NextPosition);
                    if (part.ErrorMessage != null)
                        throw new Exception(part.ErrorMessage);
                }
                ConfirmResult confirmed = control.TryToConfirmMessage(id_Message);
                Console.WriteLine("confirmed {0} {1}", confirmed.Result, confirmed.Error);

                Console.WriteLine("attachment: {0}", control.LoadDecryptMessageAttachment(id_Message, 0));
                return confirmed.Result ? 0 : 1;
            }
            finally
            {
                // As the page does when it leaves: the control's worker thread ends.
                control.StopAsyncThread();
            }
        }
    }
}
