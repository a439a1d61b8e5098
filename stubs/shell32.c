/*
 * stubs/shell32.c: Windows の shell32.dll の代役 (Mono 用)。
 * Mono には shell32.dll が無いため、MyFont の静的コンストラクタが呼ぶ
 * SHGetFolderPath だけを実装する。ビルドが gcc で出力フォルダに
 * libshell32.so として作り、Mono の DllImport("shell32.dll") がそれを見つける。
 * CSIDL_FONTS にはシステムのフォントフォルダを返す。
 */
#include <stdint.h>
#include <string.h>

#define CSIDL_FONTS 0x14
#define S_OK 0
#define E_FAIL ((int32_t)0x80004005)
#define MAX_PATH 260

/* Mono は StringBuilder を UTF-16 (Windows と同じ) ではなく既定の UTF-8 で渡す */
int32_t SHGetFolderPath(void *hwndOwner, int32_t nFolder, void *hToken, uint32_t dwFlags, char *pszPath)
{
    (void)hwndOwner; (void)hToken; (void)dwFlags;
    if (pszPath == NULL)
        return E_FAIL;
    if ((nFolder & 0xff) != CSIDL_FONTS) {
        pszPath[0] = '\0';
        return E_FAIL;
    }
    strncpy(pszPath, "/usr/share/fonts", MAX_PATH - 1);
    pszPath[MAX_PATH - 1] = '\0';
    return S_OK;
}
