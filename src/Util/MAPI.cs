using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace PrireNor.PM.Util
{
    /// <summary>
    /// Hands a new message with its attachments to the user's mail client through Simple MAPI
    /// (MAPISendMail of MAPI32.DLL): the client's compose window opens for the user to finish and send it.
    /// </summary>
    public class MAPI
    {
        #region Constants

        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        #endregion

        #region Native Methods

        /// <summary>
        /// This is a class, not a struct, so the call receives a pointer to it. The fields follow
        /// the native MapiMessage order, with ANSI strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int ulReserved;
            public string lpszSubject;
            public string lpszNoteText;
            public string lpszMessageType;
            public string lpszDateReceived;
            public string lpszConversationID;
            public int flFlags;
            public IntPtr lpOriginator;
            public int nRecipCount;
            public IntPtr lpRecips;
            public int nFileCount;
            public IntPtr lpFiles;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int ulReserved;
            public int flFlags;
            public int nPosition;
            public string lpszPathName;
            public string lpszFileName;
            public IntPtr lpFileType;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage, int flFlags, int ulReserved);

        #endregion

        #region Fields

        /// <summary>
        /// Attachments are never cleared, so every later send carries all files added so far.
        /// </summary>
        private List<string> attachments = new List<string>();

        #endregion

        #region Methods

        /// <summary>
        /// Adds a file to attach to the message. The code's backslash paths (read through MONO_IOMAP by
        /// managed calls) are handed to a Unix mail client with '/' separators.
        /// </summary>
        public void AddAttachment(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
            }
            // Paths are stored in full form, resolved against the current directory when added.
            attachments.Add(Path.GetFullPath(path));
        }

        /// <summary>
        /// Opens the mail client's compose window with a new message holding the subject, the body and
        /// the attachments, no recipient. A cancelled message is no error; a refusal throws.
        /// </summary>
        public void SendMailPopup(string subject, string body)
        {
            MapiMessage message = new MapiMessage();
            message.lpszSubject = subject;
            message.lpszNoteText = body;
            message.nFileCount = attachments.Count;

            int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
            // With no attachments, no buffer is made and lpFiles stays zero alongside a file count
            // of 0.
            IntPtr files = attachments.Count > 0 ? Marshal.AllocHGlobal(fileSize * attachments.Count) : IntPtr.Zero;
            int result;
            try
            {
                for (int i = 0; i < attachments.Count; i++)
                {
                    MapiFileDesc file = new MapiFileDesc();
                    // A value of -1 leaves the attachment's place in the body text to the client.
                    file.nPosition = -1;
                    file.lpszPathName = attachments[i];
                    file.lpszFileName = Path.GetFileName(attachments[i]);
                    // StructureToPtr makes native copies of the strings. The buffer is freshly
                    // allocated, so there is nothing old to free.
                    Marshal.StructureToPtr(file, new IntPtr(files.ToInt64() + i * fileSize), false);
                }
                message.lpFiles = files;

                try
                {
                    // A zero session lets the client log on for this call, prompting through
                    // MAPI_LOGON_UI if needed.
                    result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
                }
                catch (DllNotFoundException)
                {
                    throw new InvalidOperationException("No Simple MAPI mail client is installed (MAPI32.DLL).");
                }
                catch (EntryPointNotFoundException)
                {
                    throw new InvalidOperationException("The mail client does not offer Simple MAPI (MAPISendMail).");
                }
            }
            finally
            {
                if (files != IntPtr.Zero)
                {
                    for (int i = 0; i < attachments.Count; i++)
                    {
                        // DestroyStructure frees the string copies made by StructureToPtr, before
                        // the buffer itself is released.
                        Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * fileSize), typeof(MapiFileDesc));
                    }
                    Marshal.FreeHGlobal(files);
                }
            }

            // MAPI_USER_ABORT means the user closed the compose window, which is not an error.
            if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
            {
                throw new InvalidOperationException(GetErrorText(result));
            }
        }

        private static string GetErrorText(int error)
        {
            switch (error)
            {
                case 3:
                    return "The mail client could not log on (MAPI error 3).";
                case 11:
                    return "An attachment was not found (MAPI error 11).";
                case 12:
                    return "An attachment could not be opened (MAPI error 12).";
                default:
                    return string.Format("The mail client refused the message (MAPI error {0}).", error);
            }
        }

        #endregion
    }
}
