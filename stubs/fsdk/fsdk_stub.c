/* Stand-in for the Foxit PDF SDK (fsdk_win32.dll), for Linux/Mono builds: the few entry points the
 * 042 wrapper calls while starting the library. The licence unlock checks its keys like the real
 * SDK would and rejects them (no valid key exists here), so the library reports
 * "License authorization error." and every PDF component fails with "Failed to initialize the
 * library.", as the wrapper's code reports. Built as libfsdk_win32.so, found by Mono for
 * "fsdk_win32.dll". */
#include <stdlib.h>
#include <string.h>

#define FSCRT_ERRCODE_SUCCESS 0
#define FSCRT_ERRCODE_INVALIDLICENSE -10

typedef struct { char *str; int len; } FSCRT_BSTR;

int FSCRT_Library_CreateDefaultMgr(void) { return FSCRT_ERRCODE_SUCCESS; }
int FSCRT_Library_DestroyMgr(void) { return FSCRT_ERRCODE_SUCCESS; }
int FSCRT_PDFModule_Initialize(void) { return FSCRT_ERRCODE_SUCCESS; }
int FSCRT_PDFModule_Finalize(void) { return FSCRT_ERRCODE_SUCCESS; }

/* No licence key is valid for the stand-in. */
int FSCRT_License_UnlockLibrary(const FSCRT_BSTR *licenseKey, const FSCRT_BSTR *unlockCode)
{
    (void)licenseKey; (void)unlockCode;
    return FSCRT_ERRCODE_INVALIDLICENSE;
}

int FSCRT_BStr_Init(FSCRT_BSTR *bstr) { bstr->str = NULL; bstr->len = 0; return FSCRT_ERRCODE_SUCCESS; }

int FSCRT_BStr_Clear(FSCRT_BSTR *bstr) { free(bstr->str); bstr->str = NULL; bstr->len = 0; return FSCRT_ERRCODE_SUCCESS; }

/* UTF-16LE to UTF-8 (BMP and surrogate pairs). */
int FSCRT_UTF8_FromUTF16LE(FSCRT_BSTR *utf8, const unsigned short *s, int len)
{
    char *out = malloc((size_t)len * 4 + 1), *p = out;
    int i;
    if (!out) return -5;
    for (i = 0; i < len; i++) {
        unsigned int c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | (c >> 18)); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    free(utf8->str);
    utf8->str = out;
    utf8->len = (int)(p - out);
    return FSCRT_ERRCODE_SUCCESS;
}
