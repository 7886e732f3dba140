/* Stand-in for the user's mail client as Simple MAPI reaches it (MAPI32.DLL): a small native library
 * written from this program's call. MAPISendMail keeps each message in a numbered folder,
 * $PRIRENOR_MAIL_DIR/<n>/ (default ~/.local/share/PrireNor/MailClient/<n>/): message.txt holds the
 * subject, the recipients, the attachment names and the body; the attached files are copied beside it.
 * It shows no compose window and returns SUCCESS_SUCCESS. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_DISK_FULL 4
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_E_ATTACHMENT_WRITE_FAILURE 13

typedef struct
{
    uint32_t ulReserved;
    uint32_t ulRecipClass;
    char *lpszName;
    char *lpszAddress;
    uint32_t ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct
{
    uint32_t ulReserved;
    uint32_t flFlags;
    uint32_t nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct
{
    uint32_t ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    uint32_t flFlags;
    MapiRecipDesc *lpOriginator;
    uint32_t nRecipCount;
    MapiRecipDesc *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

static int make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++)
    {
        if (*p == '/')
        {
            *p = '\0';
            mkdir(path, 0755);
            *p = '/';
        }
    }
    return mkdir(path, 0755) == 0 || errno == EEXIST ? 0 : -1;
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb");
    if (!in)
        return MAPI_E_ATTACHMENT_NOT_FOUND;
    FILE *out = fopen(to, "wb");
    int result = out ? SUCCESS_SUCCESS : MAPI_E_ATTACHMENT_WRITE_FAILURE;
    char buffer[65536];
    size_t n;
    while (out && (n = fread(buffer, 1, sizeof buffer, in)) > 0)
        if (fwrite(buffer, 1, n, out) != n)
            result = MAPI_E_DISK_FULL;
    fclose(in);
    if (out && fclose(out) != 0)
        result = MAPI_E_DISK_FULL;
    return result;
}

uint32_t MAPISendMail(uintptr_t lhSession, uintptr_t ulUIParam, MapiMessage *lpMessage, uint32_t flFlags, uint32_t ulReserved)
{
    char root[4096], folder[4200], path[4500];
    const char *dir = getenv("PRIRENOR_MAIL_DIR");
    if (dir && *dir)
        snprintf(root, sizeof root, "%s", dir);
    else
        snprintf(root, sizeof root, "%s/.local/share/PrireNor/MailClient", getenv("HOME") ? getenv("HOME") : "/tmp");
    if (!lpMessage || make_dirs(root) != 0)
        return MAPI_E_FAILURE;

    for (int n = 1;; n++)
    {
        snprintf(folder, sizeof folder, "%s/%d", root, n);
        if (mkdir(folder, 0755) == 0)
            break;
        if (errno != EEXIST)
            return MAPI_E_FAILURE;
    }

    for (uint32_t i = 0; i < lpMessage->nFileCount; i++)
    {
        MapiFileDesc *file = &lpMessage->lpFiles[i];
        const char *name = file->lpszFileName && *file->lpszFileName ? file->lpszFileName : file->lpszPathName;
        snprintf(path, sizeof path, "%s/%s", folder, base_name(name));
        int result = copy_file(file->lpszPathName, path);
        if (result != SUCCESS_SUCCESS)
            return result;
    }

    snprintf(path, sizeof path, "%s/message.txt", folder);
    FILE *text = fopen(path, "w");
    if (!text)
        return MAPI_E_FAILURE;
    fprintf(text, "Subject: %s\n", lpMessage->lpszSubject ? lpMessage->lpszSubject : "");
    for (uint32_t i = 0; i < lpMessage->nRecipCount; i++)
        fprintf(text, "To: %s <%s>\n", lpMessage->lpRecips[i].lpszName ? lpMessage->lpRecips[i].lpszName : "",
                lpMessage->lpRecips[i].lpszAddress ? lpMessage->lpRecips[i].lpszAddress : "");
    for (uint32_t i = 0; i < lpMessage->nFileCount; i++)
    {
        MapiFileDesc *file = &lpMessage->lpFiles[i];
        fprintf(text, "Attachment: %s\n", base_name(file->lpszFileName && *file->lpszFileName ? file->lpszFileName : file->lpszPathName));
    }
    fprintf(text, "\n%s\n", lpMessage->lpszNoteText ? lpMessage->lpszNoteText : "");
    return fclose(text) == 0 ? SUCCESS_SUCCESS : MAPI_E_DISK_FULL;
}
