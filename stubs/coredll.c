/* Stand-in for coredll.dll, Windows CE's system library: only SHGetFileInfo and DestroyIcon, which
   Form1.Win32 imports. The device's icons can't be had here, so every file and folder that can be
   found gets a blank icon, made by libgdiplus as an image handle (what Mono's Icon.FromHandle reads
   on Linux). */
#include <stdint.h>
#include <stddef.h>
#include <sys/stat.h>

#define SHGFI_SMALLICON 0x1
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0,
                              void **bitmap);
int GdipDisposeImage(void *image);

/* Same layout as Form1.SHFILEINFO, as Mono marshals it (its strings as char). */
typedef struct
{
   void *hIcon;
   intptr_t iIcon;
   uint32_t dwAttributes;
   char szDisplayName[260];
   char szTypeName[80];
} SHFILEINFO;

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size,
                       uint32_t flags)
{
   int side = (flags & SHGFI_SMALLICON) ? 16 : 32;
   char name[4096];
   size_t i;
   struct stat st;
   info->hIcon = NULL;
   /* As on the device, a path that can't be found (a link whose target is gone) gives no icon. Mono
      hands the path in as UTF-8, and the device's backslashes are "/" here. */
   for (i = 0; i < sizeof name - 1 && path[i] != 0; i++)
   {
      name[i] = path[i] == '\\' ? '/' : path[i];
   }
   name[i] = 0;
   if (stat(name, &st) != 0)
   {
      return 0;
   }
   if (GdipCreateBitmapFromScan0(side, side, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &info->hIcon) != 0)
   {
      return 0;
   }
   return 1;
}

int DestroyIcon(void *icon)
{
   return GdipDisposeImage(icon) == 0;
}
