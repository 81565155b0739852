/* Stand-in for coredll.dll, Windows CE's system library: only SHGetFileInfo and DestroyIcon, which
   Form1.Win32 imports. The device's icons can't be had here, so every file and folder gets a blank
   icon, made by libgdiplus as an image handle (what Mono's Icon.FromHandle reads on Linux). */
#include <stdint.h>
#include <stddef.h>

#define SHGFI_SMALLICON 0x1
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0,
                              void **bitmap);
int GdipDisposeImage(void *image);

/* Same layout as Form1.SHFILEINFO. */
typedef struct
{
   void *hIcon;
   intptr_t iIcon;
   uint32_t dwAttributes;
   uint16_t szDisplayName[260];
   uint16_t szTypeName[80];
} SHFILEINFO;

intptr_t SHGetFileInfo(const uint16_t *path, uint32_t attributes, SHFILEINFO *info, uint32_t size,
                       uint32_t flags)
{
   int side = (flags & SHGFI_SMALLICON) ? 16 : 32;
   info->hIcon = NULL;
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
