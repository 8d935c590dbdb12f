/*
 * Hands a mail to the default mail program through Simple MAPI. Callers add recipients and
 * attachments, then call SendMailPopup. It copies the recipients and files into unmanaged arrays
 * of ANSI structures, calls MAPISendMail with the compose dialog requested, and frees the arrays
 * afterwards. The recipient and attachment lists are never cleared, so a reused instance sends the
 * earlier entries again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Galaxy.Services.Mail
{
    /// <summary>
    /// Hands a mail to the user's default mail program through Simple MAPI, which shows it for
    /// editing and sending.
    /// </summary>
    public class MailApi
    {
        /// <summary>
        /// LOGON_UI lets the mail program ask for a logon; DIALOG opens its compose window instead
        /// of sending directly.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_TO = 1;
        /// <summary>
        /// MAPISendMail returns 0 on success and 1 when the user cancels; only codes above 1 are
        /// treated as errors.
        /// </summary>
        private const int MAPI_USER_ABORT = 1;

        private readonly List<string> attachments = new List<string>();
        private readonly List<string> recipients = new List<string>();

        public void AddAttachment(string path)
        {
            attachments.Add(path);
        }

        public void AddRecipientTo(string address)
        {
            recipients.Add(address);
        }

        public void SendMailPopup(string subject, string body)
        {
            // The "SMTP:" prefix gives MAPI the address type together with the address.
            var recipDescs = recipients.Select(r => new MapiRecipDesc { recipClass = MAPI_TO, name = r, address = "SMTP:" + r }).ToList();
            var fileDescs = attachments.Select(a => new MapiFileDesc { path = a, name = Path.GetFileName(a) }).ToList();
            var message = new MapiMessage
            {
                subject = subject,
                noteText = body,
                recipCount = recipDescs.Count,
                recips = ToUnmanagedArray(recipDescs),
                fileCount = fileDescs.Count,
                files = ToUnmanagedArray(fileDescs)
            };

            int result;
            try
            {
                // A zero session asks MAPI for its own logon, and a zero window handle gives the
                // dialog no parent window.
                result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                // The finally block frees the arrays even when the call throws, for example when
                // MAPI32.DLL cannot be loaded.
                FreeUnmanagedArray<MapiRecipDesc>(message.recips, recipDescs.Count);
                FreeUnmanagedArray<MapiFileDesc>(message.files, fileDescs.Count);
            }

            if (result > MAPI_USER_ABORT)
            {
                throw new MailApiException("MAPISendMail failed with error " + result + ".");
            }
        }

        /// <summary>
        /// Lays the items out back to back, each Marshal.SizeOf apart. fDeleteOld is false because
        /// the fresh block holds no earlier strings to free. The ANSI string copies made here
        /// belong to the block until FreeUnmanagedArray releases them.
        /// </summary>
        private static IntPtr ToUnmanagedArray<T>(List<T> items)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr array = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                Marshal.StructureToPtr(items[i], array + i * size, false);
            }
            return array;
        }

        private static void FreeUnmanagedArray<T>(IntPtr array, int count)
        {
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
            {
                // Frees each element's marshaled strings before releasing the block itself.
                Marshal.DestroyStructure(array + i * size, typeof(T));
            }
            Marshal.FreeHGlobal(array);
        }

        #region Simple MAPI

        /// <summary>
        /// MapiMessage is a class, so it is passed as a pointer to its sequential layout, which is
        /// what MAPISendMail expects.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Field order and types follow the Simple MAPI C structures and must not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            /// <summary>
            /// A position of -1 tells MAPI not to place the attachment inside the body text.
            /// </summary>
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        #endregion
    }
}
